using System;
using System.Linq;
using Xunit;

// The new player's guide from the program's start (stubs/Player/examples/guide.server, guide.play).
[Collection("engine")]
public class GuideTests
{
    // A new player goes from the lobby to scene guide: fire, lock and freeze lessons (ct_guide), then a real room.
    [Fact]
    public void NewPlayerTutorialLeadsToARealRoom()
    {
        // The wait for the fire hint becomes waits for the player's property panel and gold text.
        using (var p = new Play(Play.Example("guide.server")).Run(Play.Example("guide.play").Replace("until ui_yindao_kaipao_tishi", "until player_property 60\nuntil Text_Gold")))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            var dumps = p.Dumps();
            Assert.Contains("text Text \"欢迎来到捕鱼世界", dumps[0]);
            var end = dumps[1];
            Assert.Contains("恭喜你学会了捕鱼", end);
            // A fill on the skill mask shows a skill cooled down after use.
            Assert.Contains("maskImage Image fill=", end); // the lock and freeze skills ran
            Assert.Contains("e_ui_bingdong", end);
            // Five commits for the guide's steps, then one finish and one quick_start into a real
            // room.
            Assert.Equal(5, p.Received("commit_user_guide_mission")); // steps 20001..20040
            Assert.Equal(1, p.Received("new_user_guide_finish"));
            Assert.Equal(1, p.Received("quick_start"));
            Assert.Contains("scene_game", dumps[2]);
        }
    }

    // In room 1 the fire hint shows and goes after the first shot, which unlocks the auto-fire dock with a fly-in.
    [Fact]
    public void FireHintGoesAfterTheFirstShotWhichUnlocksAutoFire()
    {
        // The guide.server player, with 120 exp instead of 0.
        var script = Play.Example("guide.server").Replace("\"exp\":0,", "\"exp\":120,");
        // The touch at 640, 500 fires the first shot.
        using (var p = new Play(script).Run("until btnQuickStart 90\nwait 4\nclick lobby_mode_new/room1\nuntil ui_yindao_kaipao_tishi 60\ndump\ntouch 640 500 touch\nwait 1\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            var before = p.Dumps()[0];
            var after = p.Dumps()[1];
            Assert.Contains("ui_yindao_click", before);
            // Auto-fire is not in the dock before the first shot.
            Assert.DoesNotContain("skill_auto", before);
            Assert.DoesNotContain("ui_yindao", after);
            Assert.Contains("ui_unlock_zidong00", after);
            Assert.Contains("free_guide_mask", after);
            // At least one shot reached the server for verification.
            Assert.True(p.Received("fire_verify") > 0, p.Log);
        }
    }
}

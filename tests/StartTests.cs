using System.IO;
using Xunit;

// Boot, loading, login and the privacy prompt from the program's start: the player in its own process, the stand-in server and CDN (data/).
public class StartTests
{
    // Boot -> loading (status.txt, manifest and the login group's bundles from the CDN) -> login with LoginUI.
    // The boot and login BI reports are posted to cj_public.json's BIReportUrl (this server's HTTP port).
    [Fact]
    public void BootSyncsFromTheCdnAndShowsTheLoginView()
    {
        // The steps wait for the version text "v1.0.0" (up to 60), give the loading 6 more, then
        // dump the scene into Output.
        using (var p = new Play(Play.Example("login.server")).Run("until v1.0.0 60\nwait 6\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            Assert.True(p.Received("/cdn/1.0.0/windows/status.txt") > 0, p.Log);
            Assert.True(p.Received("/cdn/1.0.0/windows/manifest.txt") > 0);
            Assert.True(p.Received("/cdn/1.0.0/windows/ui_login") > 0);
            // The bundle must also land in the run's persistent/1.0.0 cache, not only be fetched.
            Assert.True(File.Exists(Path.Combine(p.RunDir, "persistent", "1.0.0", "ui_login")));
            Assert.Contains("leftLoginBtn", p.Output); // settings.json: left tyAccount, auto tyGuest
            // Exactly one of each: a repeated boot or login report would count 2.
            Assert.Equal(1, p.Received("POST /bi/report {\"eventId\":120001,"));
            Assert.Equal(1, p.Received("POST /bi/report {\"eventId\":120002,"));
        }
    }

    // The privacy prompt on first start; agreeing stores it and restores the last login type (the guest login).
    [Fact]
    public void PrivacyPromptThenLastLoginTypeRestored()
    {
        using (var p = new Play(Play.Example("login.server")).Run("until privacytipView 60\nclick login/privacytipView/agreeBtn\nwait 2\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output);
            // Only the text after the last dump counts, since the prompt was shown before the
            // click.
            var after = p.Output.Substring(p.Output.LastIndexOf("> dump"));
            Assert.DoesNotContain("privacytipView", after);
            var prefs = File.ReadAllText(Path.Combine(p.RunDir, "prefs.txt"));
            Assert.Contains("userAgreePrivacy\t1", prefs);
            Assert.Contains("last_login_type\ttyGuest", prefs);
            // The restored guest login reaches the server as creategt.
            Assert.True(p.Received("creategt") > 0, p.Log);
        }
    }
}

using Xunit;

// The login's main path from the start: the login screen's auto login (guest: creategt, lbtoken) -> fish3d/getconn ->
// NetMonitor.Connect -> bind_user -> the server's user_info, game_data, item_list, room_list -> login_finish -> lobby
// (stubs/Player/examples/lobby.server).
public class LoginTests
{
    // The guest sign-in, the connection and the bind reach the lobby showing what the server sent.
    [Fact]
    public void GuestLoginReachesTheLobby()
    {
        // The name appears before the dock is built, so the job waits for both before dumping.
        using (var p = new Play(Play.Example("lobby.server")).Run("until Guest10001 90\nuntil dock_lobby 10\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.True(p.Received("creategt") > 0 && p.Received("lbtoken") > 0 && p.Received("fish3d/getconn") > 0);
            Assert.Equal(1, p.Received("{\"cmd\":\"bind_user\""));
            Assert.Contains("textGold Text \"52000\"", p.Output);
            Assert.Contains("lobby_mode_new", p.Output);
        }
    }

    // heart_beat every 5 s keeps the connection; a later user_info updates the lobby's VIP level.
    [Fact]
    public void HeartbeatKeepsTheConnectionAndUserInfoUpdatesTheLobby()
    {
        var script = Play.Example("lobby.server") + "\non heart_beat: send {\"cmd\":\"user_info\",\"result\":{\"gameId\":9999,\"userId\":10001,\"udata\":{\"name\":\"Renamed\",\"chip\":52000,\"vipInfo\":{\"level\":3},\"memberInfo\":{},\"weekMemberInfo\":{}}}}\n";
        // Every heart_beat is answered with a user_info carrying VIP 3. Waiting 12 s at 5 s per
        // beat allows for at least two beats.
        using (var p = new Play(script).Run("until dock_lobby 90\nwait 12\nuntil textVIP Text \"3\" 10\ndump\n"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.True(p.Received("{\"cmd\":\"heart_beat\"") >= 2);
            // A second bind_user would mean the heart beats failed to keep the connection and it
            // reconnected.
            Assert.Equal(1, p.Received("{\"cmd\":\"bind_user\"")); // no reconnect
        }
    }
}

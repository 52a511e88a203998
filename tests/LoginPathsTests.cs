using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The login paths from the program's start: the player in its own process plays
// stubs/Player/examples/login/<job>.play against the stand-in server with <job>.server.
public class LoginPathsTests
{
    /// <summary>
    /// Paths after "send @" get the login/ prefix, because Play resolves script file names under
    /// stubs/Player/examples.
    /// </summary>
    static Play Run(string job) =>
        new Play(Play.Example($"login/{job}.server").Replace("send @", "send @login/")).Run(Play.Example($"login/{job}.play"));

    /// <summary>
    /// Counts the server's "http " log lines holding every part as a plain substring. That is why a
    /// trailing "&amp;" is needed to pin a whole parameter value.
    /// </summary>
    static int Http(Play p, params string[] parts) => p.Log.Split('\n').Count(l => l.StartsWith("http ") && parts.All(l.Contains));


    // The account button before agreeing is refused; a wrong phone is told at the end of its editing (the login
    // button does not check it); phone + password -> checkpd -> lbtoken -> bind_user.
    [Fact]
    public void PasswordLogin()
    {
        using (var p = Run("password"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Equal(1, Http(p, "checkpd?", "mobile=13800138000", "password=abc123"));
            Assert.Equal(1, p.Received("\"bind_user\",\"params\":{\"userId\":10002"));
            Assert.Contains("dock_lobby", p.Dumps().Last());
            Assert.Contains("Player10002", p.Dumps().Last());
            // prefs.txt in the run directory holds one tab-separated key and value per line.
            Assert.Contains("last_login_type\ttyAccount", File.ReadAllText(Path.Combine(p.RunDir, "prefs.txt")));
        }
    }

    // The panel's guest button asks for a guest sign-in (creategt, refused here); a 5-digit phone is refused before
    // any request; the code is sent once, the button counts down, the code logs in.
    [Fact]
    public void CodeLoginWithCountdown()
    {
        using (var p = Run("vcode"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Equal(3, Http(p, "creategt?")); // the start's auto login and the agreement's, then the button's
            Assert.Equal(1, Http(p, "ssvc?"));
            // The "&" makes this match only a mobile parameter that is exactly 13900, not
            // 13900139000.
            Assert.Equal(0, Http(p, "mobile=13900&"));
            var countdown = p.Dumps()[0];
            // "5\d" accepts 50 to 59 seconds, leaving room for the time between sending the code
            // and the dump.
            Assert.Matches(new Regex("sendDisableTxt Text \"5\\d秒\""), countdown);
            // While counting down, the send button is absent from the dump.
            Assert.DoesNotContain("sendBtn", countdown);
            Assert.Equal(1, Http(p, "csvc?", "mobile=13900139000", "vcode=123456"));
            Assert.Equal(1, p.Received("\"bind_user\",\"params\":{\"userId\":10003"));
            Assert.Contains("Player10003", p.Dumps().Last());
            Assert.Contains("last_login_type\ttyAccount.vcode", File.ReadAllText(Path.Combine(p.RunDir, "prefs.txt")));
        }
    }

    // A password without digits is refused; the new one is set with the code and then used to log in.
    [Fact]
    public void ResetPasswordThenLogin()
    {
        using (var p = Run("reset"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Equal(1, Http(p, "ssvc?"));
            Assert.Equal(0, Http(p, "password=abcdefg"));
            Assert.Equal(1, Http(p, "changepd?", "mobile=13700137000", "password=abc1234", "vcode=654321"));
            Assert.Equal(1, Http(p, "checkpd?", "mobile=13700137000", "password=abc1234"));
            Assert.Contains("Player10004", p.Dumps().Last());
        }
    }

    // The socket drops; getUserInfo answers, the prompt's OK reconnects to the same server and binds again.
    [Fact]
    public void DroppedSocketReconnects()
    {
        using (var p = Run("reconnect"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("网络连接已断开", p.Dumps()[0]);
            Assert.Equal(1, Http(p, "getUserInfo"));
            // Each "] connect" log line is one socket connection: the first one plus the
            // reconnect.
            Assert.Equal(2, p.Log.Split('\n').Count(l => l.Contains("] connect")));
            Assert.Equal(2, p.Received("\"bind_user\""));
            Assert.Contains("dock_lobby", p.Dumps().Last());
            Assert.DoesNotContain("message_box", p.Dumps().Last());
        }
    }

    // Maintenance: getUserInfo 503 gives -2; the notice's OK closes and goes back to login (no reconnect).
    [Fact]
    public void MaintenanceGoesBackToLogin()
    {
        using (var p = Run("maintenance"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Contains("-> 503", p.Log);
            // Only the first connection: the maintenance path never reconnects.
            Assert.Equal(1, p.Log.Split('\n').Count(l => l.Contains("] connect")));
            Assert.Contains("loginButtons", p.Dumps().Last());
            Assert.DoesNotContain("dock_lobby", p.Dumps().Last());
        }
    }

    // The server's logout signs the player out, shows its reason and goes back to login.
    [Fact]
    public void ServerLogoutSignsOut()
    {
        using (var p = Run("logout"))
        {
            Assert.True(p.ExitCode == 0, p.Output + p.Log);
            Assert.Equal(1, p.Log.Split('\n').Count(l => l.Contains("] send {\"cmd\":\"logout\"")));
            Assert.Contains("loginButtons", p.Dumps().Last());
            Assert.DoesNotContain("dock_lobby", p.Dumps().Last());
            // signed out: no stored token; the login screen's Start (in the frame it is made) starts the settings' auto
            // login type again (LoginUI.CheckAutoLogin -> SaveLoginType), which clears disable_auto_login
            var prefs = File.ReadAllText(Path.Combine(p.RunDir, "prefs.txt"));
            Assert.DoesNotContain("login_token", prefs);
            // The two lines must be adjacent and in this order once carriage returns are removed.
            Assert.Contains("disable_auto_login\t0\nlast_login_type\ttyGuest", prefs.Replace("\r", ""));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;

// Runs the program from its start as a player would: the player (stubs/Player) in its own process, with a play script,
// against a stand-in server in this process whose log shows what the client sent.
public class Play : IDisposable
{
    /// <summary>
    /// Walks up from the test binary's directory to the first one holding data/prefabs.txt. If none
    /// exists, the walk reaches a null path and Path.Combine throws.
    /// </summary>
    public static readonly string Root = FindRoot();
    public static readonly string Data = Path.Combine(Root, "data");
    public readonly StandInServer server;
    readonly List<string> log = new List<string>();
    public string Output = "", RunDir;
    public int ExitCode;

    static string FindRoot()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "data", "prefabs.txt"))) root = Path.GetDirectoryName(root);
        return root;
    }

    // script: the server script's text (file names in it are relative to stubs/Player/examples).
    public Play(string script)
    {
        server = new StandInServer(Script.Parse(script, Path.Combine(Root, "stubs", "Player", "examples")), 0, 0, Data);
        // The server logs from its own threads, so log is only touched under its lock.
        server.Log = l => { lock (log) log.Add(l); };
        server.Start();
    }

    public static string Example(string name) => File.ReadAllText(Path.Combine(Root, "stubs", "Player", "examples", name));

    // Runs the steps (play script lines) from the program's start; Output holds what the player printed.
    public Play Run(string steps, int timeoutSeconds = 180)
    {
        // Each run gets a new directory, so prefs and files from one run never reach another.
        // Tests read prefs.txt under RunDir.
        var dir = Path.Combine(Path.GetTempPath(), "fish-play-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var file = Path.Combine(dir, "steps.play");
        RunDir = Path.Combine(dir, "run");
        File.WriteAllText(file, steps);
        var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe");
        var psi = new ProcessStartInfo("mono", $"\"{exe}\" \"{file}\" --data \"{Data}\" --run \"{RunDir}\" --http-port {server.HttpPort}")
        {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        using (var p = Process.Start(psi))
        {
            // stderr is drained asynchronously while stdout is read, so neither pipe can fill up
            // and stall the player.
            var err = p.StandardError.ReadToEndAsync();
            Output = p.StandardOutput.ReadToEnd();
            // ReadToEnd returns once the player closes stdout. The wait then bounds its exit,
            // killing it after the timeout.
            if (!p.WaitForExit(timeoutSeconds * 1000)) p.Kill();
            ExitCode = p.ExitCode;
            Output += err.Result;
        }
        return this;
    }

    // The requests the server received whose log line holds text.
    public int Received(string text) { lock (log) return log.Count(l => l.Contains(text) && (l.Contains("] recv ") || l.StartsWith("http "))); }

    // The screen dumps the player printed, in order.
    public string[] Dumps() => Output.Split(new[] { "> dump" }, StringSplitOptions.None).Skip(1)
        .Select(d => d.Split(new[] { "\n> " }, 2, StringSplitOptions.None)[0]).ToArray();

    // The n-th screen dump the player printed (from 0).
    public string Dump(int n)
    {
        var dumps = Dumps();
        // Fails with the whole output when the player printed fewer dumps than asked for.
        Assert.True(dumps.Length > n, Output);
        return dumps[n];
    }

    public string Log { get { lock (log) return string.Join("\n", log); } }

    public void Dispose() => server.Stop();
}

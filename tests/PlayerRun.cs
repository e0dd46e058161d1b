using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the built Player as a user would: a fresh working directory, commands on standard input.</summary>
public static class PlayerRun {

    public static string NewDir(string prefs = null) {
        string dir = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (prefs != null) {
            File.WriteAllText(Path.Combine(dir, "PlayerPrefs.json"), prefs);
        }
        return dir;
    }

    /// <summary>What the Player printed; it fails the test on any exception the Player logged.</summary>
    public static string Run(string dir, string commands, int seed = 1) {
        ProcessStartInfo info = new ProcessStartInfo("dotnet") {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Player.dll"));
        info.ArgumentList.Add("--seed");
        info.ArgumentList.Add(seed.ToString());
        using (Process p = Process.Start(info)) {
            p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
            p.StandardInput.Close();
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(120000), "the Player did not end");
            Assert.DoesNotContain("Exception", err.Result);
            return output;
        }
    }

    public static string Run(string commands, int seed = 1) {
        return Run(NewDir(), commands, seed);
    }

    /// <summary>The output after the last echo of the given command.</summary>
    public static string After(string output, string command) {
        int i = output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
        Assert.True(i >= 0, "no command " + command);
        return output.Substring(i);
    }
}

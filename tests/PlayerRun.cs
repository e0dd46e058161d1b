using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LitJson;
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
            string dump = Environment.GetEnvironmentVariable("PLAYER_DUMP");
            if (dump != null) {
                File.AppendAllText(dump, commands + "\n" + output + err.Result + "\n");
            }
            Assert.DoesNotContain("Exception", err.Result);
            return output;
        }
    }

    /// <summary>A working directory whose PlayerPrefs hold a saved team at chapter, made by the game's own classes.</summary>
    public static string SavedGame(int chapter, Action<Team> change) {
        Team team = TeamManager.GetInstance().GetTeam("尚武堂");
        change(team);
        team.Save();
        return NewDir("{\"CurrentChapter\": " + chapter + ", \"allChapter\": " + chapter + ", \"Save" + chapter + "\": \""
            + DES.Encode(JsonMapper.ToJson(team), "dln$") + "\"}");
    }

    /// <summary>A hero strong enough to win every fight at once.</summary>
    public static void Strong(Team team) {
        Unit hero = team.units[0];
        hero.hp = hero.maxHp = 5000;
        hero.atk = 500;
        hero.spd = 100;
    }

    public static string Taps(int n) {
        return string.Join(";", Enumerable.Repeat("tap", n));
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

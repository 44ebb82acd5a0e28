using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>Runs the built example in a process of its own, as a user types into it.</summary>
static class Example
{
    public static string Fresh()
    {
        return Directory.CreateTempSubdirectory("drivingschool").FullName;
    }

    /// <summary>Types the commands (strings or arrays of them), then returns all that the example printed.</summary>
    public static string Play(string data, params object[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        start.ArgumentList.Add(data);
        using Process process = Process.Start(start);
        Task<string> errors = process.StandardError.ReadToEndAsync();
        foreach (string command in commands.SelectMany(c => c as string[] ?? new[] { (string)c }))
        {
            process.StandardInput.WriteLine(command);
        }
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, errors.Result);
        return output;
    }

    /// <summary>What was printed from the first echo of a command to that of the next one, or of the command named.</summary>
    public static string Between(string output, string from, string to = null)
    {
        int start = output.IndexOf("> " + from + "\n", StringComparison.Ordinal);
        Assert.True(start >= 0, "no command " + from);
        int end = output.IndexOf(to == null ? "\n> " : "> " + to + "\n", start + 1, StringComparison.Ordinal);
        return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
    }

    public static string Prefs(string data)
    {
        return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
    }

    /// <summary>Total stars, then each level's stars, as playerProgress.dat lays them out.</summary>
    public static int[] Progress(string data)
    {
        byte[] bytes = File.ReadAllBytes(Path.Combine(data, "playerProgress.dat"));
        return Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToInt32(bytes, i * 4)).ToArray();
    }

    public static void WriteProgress(string data, int playerStars, params (int level, int stars)[] levels)
    {
        using BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(data, "playerProgress.dat")));
        writer.Write(playerStars);
        writer.Write(levels.Length);
        foreach ((int level, int stars) in levels)
        {
            writer.Write(level);
            writer.Write(stars);
        }
    }

    /// <summary>From a fresh start, through the menu and its daily bonus, into the first level.</summary>
    public static readonly string[] ToLevelOne = { "wait 5", "tap Play", "wait 0.1", "tap Level1", "wait 0.2" };

    /// <summary>Closes the mission brief and waits for Go.</summary>
    public static readonly string[] ToGo = { "tap OK", "wait 3.1" };

    /// <summary>Every check point with the right part, in under three seconds.</summary>
    public static readonly string[] Drive = { "hit CheckPoint1 Front", "hit CheckPoint2 Rare", "hit CheckPoint3 Side", "stay CheckPoint4 Front 2.5", "hit CheckPoint5 Front" };
}

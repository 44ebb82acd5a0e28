using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

/// <summary>Runs the built example in a process of its own, as a user types into it.</summary>
static class Example
{
    public static string Fresh()
    {
        return Directory.CreateTempSubdirectory("drivingschool").FullName;
    }

    /// <summary>Types the commands, then returns all that the example printed.</summary>
    public static string Play(string data, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        start.ArgumentList.Add(data);
        using Process process = Process.Start(start);
        Task<string> errors = process.StandardError.ReadToEndAsync();
        foreach (string command in commands)
        {
            process.StandardInput.WriteLine(command);
        }
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.True(process.ExitCode == 0, errors.Result);
        return output;
    }

    /// <summary>What the command printed: from its echo to the next command's.</summary>
    public static string After(string output, string command)
    {
        int start = output.IndexOf("> " + command + "\n", StringComparison.Ordinal);
        Assert.True(start >= 0, "no command " + command);
        int end = output.IndexOf("\n> ", start + 1, StringComparison.Ordinal);
        return end < 0 ? output.Substring(start) : output.Substring(start, end - start + 1);
    }

    public static string Prefs(string data)
    {
        return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
    }
}

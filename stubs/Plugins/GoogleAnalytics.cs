// Stand-in for the analytics service plug-in: nothing is sent, each call prints one line.
using System;

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance { get; } = new GoogleAnalytics();

    public void LogScreen(string title) { Console.WriteLine("GoogleAnalytics: screen " + title); }

    public void LogEvent(string category, string action, string label, long value)
    {
        Console.WriteLine("GoogleAnalytics: event " + category + " " + action + " " + label + " " + value);
    }
}

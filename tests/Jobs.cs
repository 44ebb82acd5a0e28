using System.IO;
using Xunit;

/// <summary>One test a job of the started example.</summary>
public class Jobs
{
    [Fact]
    public void StartUpMeasuresTheDeviceSavesTheSettingsAndOpensTheMenu()
    {
        string data = Example.Fresh();
        string output = Example.Play(data, "wait 1", "wait 3");
        string filling = Example.After(output, "wait 1");
        Assert.Contains("ProgressBar slider 0.33", filling);
        Assert.Contains("ConfigMessage", filling);
        Assert.Contains("PerformanceConfig=15", Example.Prefs(data));
        Assert.Contains("  Play", Example.After(output, "wait 3"));
    }
}

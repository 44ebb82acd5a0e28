// Stand-in for the in-app cross-promotion banner plug-in: each call prints one line.
using System;

public class IAS_Manager
{
    public static IAS_Manager Instance { get; } = new IAS_Manager();

    public void ResetMainBanners() { Console.WriteLine("IAS: reset main banners"); }
}

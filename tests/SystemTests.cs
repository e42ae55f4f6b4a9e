/*
 * Runs the SystemUtil process, culture and version helpers and the RegistryUtil reads and writes
 * against the live machine. Launched processes run asynchronously, so WaitFor polls for the file
 * each creates; the test registry key is created first because writes to a missing key fail.
 */
using Microsoft.Win32;
using Retail.Util;
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

public class SystemTests
{
    private static void WaitFor(string path)
    {
        // Polls up to 100 times at 50 ms, about five seconds, then fails with the path in the
        // message.
        for (int i = 0; i < 100 && !File.Exists(path); i++)
            Thread.Sleep(50);
        Assert.True(File.Exists(path), path);
    }

    [Fact]
    public void ProcessesCultureAndVersion()
    {
        SystemUtil util = SystemUtil.Instance;
        string self = Process.GetCurrentProcess().ProcessName;
        Assert.True(util.CheckProcessCount(self) >= 1);
        // With at least one process of this name running, CheckProcess with a limit of 1 returns
        // false, while an unknown name returns true.
        Assert.False(util.CheckProcess(self, 1));
        Assert.True(util.CheckProcess("no-such-process-here"));

        // NewGuid yields a different value on each read, giving two distinct file names.
        string first = Path.Combine(Path.GetTempPath(), util.NewGuid);
        string second = Path.Combine(Path.GetTempPath(), util.NewGuid);
        util.ExcuteProcess("touch", first);
        util.ExcuteRunasProcess("touch", second);
        WaitFor(first);
        WaitFor(second);

        try
        {
            util.SetDomainCulture("en-GB");
            Assert.Equal("en-GB", CultureInfo.DefaultThreadCurrentCulture.Name);
            Assert.Equal("en-GB", CultureInfo.DefaultThreadCurrentUICulture.Name);
        }
        finally
        {
            // Restoring null keeps the process-wide culture from leaking into other tests.
            CultureInfo.DefaultThreadCurrentCulture = null;
            CultureInfo.DefaultThreadCurrentUICulture = null;
        }

        // The string form is dotted and the int form joins the same digits; other types throw
        // NotSupportedException.
        Assert.Equal("1.2.3.4", util.GetPOPsVersion<string>());
        Assert.Equal(1234, util.GetPOPsVersion<int>());
        Assert.Throws<NotSupportedException>(() => util.GetPOPsVersion<double>());
    }

    [Fact]
    public void RegistryWritesReadBack()
    {
        RegistryUtil util = RegistryUtil.Instance;
        string subKey = @"SOFTWARE\RetailUtilTests";
        Registry.LocalMachine.CreateSubKey(subKey).Close();

        Assert.True(util.WriteValue(Registry.LocalMachine, subKey, new Hashtable { { "STORECODE", "S01" }, { "POS", "2" } }));
        Assert.True(util.WriteKey(Registry.LocalMachine, subKey, new[] { "Printers", "Drawers" }));

        Hashtable values = util.ReadValues(Registry.LocalMachine, subKey);
        Assert.Equal("S01", values["STORECODE"]);
        Assert.Equal("2", values["POS"]);
        // Subkey names are compared ignoring case.
        Assert.Contains("printers", util.ReadKeys(Registry.LocalMachine, subKey), StringComparer.OrdinalIgnoreCase);
        // Read finds the value written under the SOFTWARE key of LocalMachine whatever the case of
        // the value name; for a missing key it returns null without creating the key.
        Assert.Equal("S01", util.Read("RetailUtilTests", "storecode"));
        string missing = "RetailUtilTests" + Guid.NewGuid().ToString("N");
        Assert.Null(util.Read(missing, "storecode"));
        Assert.Null(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\" + missing));

        // A missing key makes WriteValue return false and ReadValues return null, and an empty
        // subkey path makes ReadKeys return null.
        Assert.False(util.WriteValue(Registry.LocalMachine, @"SOFTWARE\NoSuchKeyHere", new Hashtable()));
        Assert.Null(util.ReadValues(Registry.LocalMachine, @"SOFTWARE\NoSuchKeyHere"));
        Assert.Null(util.ReadKeys(Registry.LocalMachine, ""));
    }
}

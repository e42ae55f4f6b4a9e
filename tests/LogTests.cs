/*
 * Writes one line through each Log entry point, tagged with a fresh GUID marker, then reads the
 * files back to check which file each call lands in and how its line is laid out. The marker lets
 * the Contains checks find this run's lines among whatever else the files hold.
 */
using Retail.util;
using System;
using System.IO;
using System.Text;
using Xunit;

public class LogTests
{
    [Fact]
    public void EachLogGoesToItsFile()
    {
        string marker = Guid.NewGuid().ToString("N");
        Log.ErrorLog("error " + marker);
        Log.DebugLog("debug " + marker);
        // Byte overloads are written as text, so the bytes are encoded the same way the files are
        // read below.
        Log.DebugLog(Encoding.Default.GetBytes("bytes " + marker));
        Log.InputLog("input " + marker);
        // The three names are joined with dots inside brackets ahead of the message.
        Log.TraceLog("Retail", "Till", "Pay", "trace " + marker);
        Log.TraceLog("short " + marker);
        Log.SendLog("10.0.0.1", 9100, "send " + marker);
        Log.SendLog("10.0.0.1", 9100, Encoding.Default.GetBytes("sendbytes " + marker));
        Log.ReceiveLog("10.0.0.1", 9100, "recv " + marker);
        Log.ReceiveLog("10.0.0.1", 9100, Encoding.Default.GetBytes("recvbytes " + marker));
        Log.logWriter("CUSTOM", "custom " + marker);
        Log.ComLogWriter("Com.txt", "com " + marker);

        // Log puts its folder at BaseDirectory + "JalvaniaLog\log"; the test's AppDomain under Mono
        // has no separator at the end of BaseDirectory, where a program's own domain has one.
        string folder = AppDomain.CurrentDomain.BaseDirectory + "JalvaniaLog/log";
        Func<string, string> read = name => File.ReadAllText(Path.Combine(folder, name), Encoding.Default);
        Assert.Contains("error " + marker, read("ERROR.log"));
        Assert.Contains("] debug " + marker, read("DEBUG.log"));
        Assert.Contains("] bytes " + marker, read("DEBUG.log"));
        Assert.Contains("] input " + marker, read("INPUT.log"));
        Assert.Contains("[Retail.Till.Pay]  [trace " + marker + "]", read("TRACE.log"));
        Assert.Contains("short " + marker, read("TRACE.log"));
        string sendReceive = read("SendReceiveLog.log");
        // Send and receive lines share one file; host and port are padded into fixed-width
        // bracketed columns, eleven and six characters here, followed by the direction tag.
        Assert.Contains("][10.0.0.1   ][9100  ][SEND][send " + marker + "]", sendReceive);
        Assert.Contains("[SEND][sendbytes " + marker + "]", sendReceive);
        Assert.Contains("[RECV][recv " + marker + "]", sendReceive);
        Assert.Contains("[RECV][recvbytes " + marker + "]", sendReceive);
        Assert.Contains("custom " + marker, read("CUSTOM.log"));
        Assert.Contains("com " + marker, read("Com.txt"));

        string binary = Path.Combine(Path.GetTempPath(), marker + ".bin");
        // fileBinWriter writes count bytes from the given offset: offset 1 and count 3 of the
        // bytes 1 to 5 give 2, 3, 4.
        Log.fileBinWriter(binary, new byte[] { 1, 2, 3, 4, 5 }, 1, 3);
        Assert.Equal(new byte[] { 2, 3, 4 }, File.ReadAllBytes(binary));
    }
}

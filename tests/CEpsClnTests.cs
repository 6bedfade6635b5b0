using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using csharp.activex.epscln;
using Xunit;

public class CEpsClnTests
{
    [Fact]
    public void IsSafeForScripting()
    {
        IObjectSafety safety = new CEpsCln();
        Guid iid = typeof(IEpsCln).GUID;
        int supported, enabled;
        Assert.Equal(0, safety.GetInterfaceSafetyOptions(ref iid, out supported, out enabled));
        // 3 sets both IObjectSafety bits: safe for untrusted callers and for untrusted data.
        Assert.Equal(3, supported);
        Assert.Equal(3, enabled);
        Assert.Equal(0, safety.SetInterfaceSafetyOptions(ref iid, 3, 3));
        iid = Guid.NewGuid();
        // 0x80004002 is E_NOINTERFACE, expected for any interface id the control doesn't expose.
        Assert.Equal(0x80004002, safety.GetInterfaceSafetyOptions(ref iid, out supported, out enabled));
        Assert.Equal(0x80004002, safety.SetInterfaceSafetyOptions(ref iid, 3, 3));
    }

    [Fact]
    public void ShowDialogAnswersZeroOnceClosed()
    {
        bool shown = false;
        // The WinForms timer ticks on this thread's message loop while the modal dialog blocks, so
        // it can close the form.
        Timer timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            if (Application.OpenForms.Count > 0)
            {
                shown = true;
                Application.OpenForms[0].Close();
            }
        };
        timer.Start();
        Assert.Equal(0, new CEpsCln().ShowDialog("hello"));
        timer.Stop();
        Assert.True(shown);
    }

    [Fact]
    public void SetUserSendsTheUserToTheClientWindow()
    {
        CEpsCln control = new CEpsCln();
        Assert.Equal("Unable to find active EPS Clint. Unable to continue.", control.SetUser("alice"));

        ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/client"));
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        Process client = Process.Start(start);
        try
        {
            // Wait until the stub reports ready so its window exists before sending.
            Assert.Equal("ready", client.StandardOutput.ReadLine());
            Assert.Equal("SendMessage complete with code 1", control.SetUser("alice"));
            Assert.Equal("message 0x4A wParam 0x1002 alice", client.StandardOutput.ReadLine());
        }
        finally
        {
            // Killed even on failure so a leftover stub window isn't found by later runs.
            client.Kill();
        }
    }
}

// Stands in for the web page and its host, which create the control by ProgId csharpAx.CEpsCln,
// ask it through IObjectSafety whether it is safe for scripting, then call it from script.
using System;
using csharp.activex.epscln;

class Host
{
    static void Main(string[] args)
    {
        CEpsCln control = new CEpsCln();
        IObjectSafety safety = control;
        Guid iid = typeof(IEpsCln).GUID;
        int supported, enabled;
        safety.GetInterfaceSafetyOptions(ref iid, out supported, out enabled);
        Console.WriteLine("Safe for scripting, options enabled: {0}", enabled);
        safety.SetInterfaceSafetyOptions(ref iid, enabled, enabled);

        string answer = control.SetUser(args[0]);
        Console.WriteLine(answer);
        control.ShowDialog(answer);
    }
}

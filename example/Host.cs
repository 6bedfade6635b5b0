// Stands in for the web page and its host: asks the control through IObjectSafety whether
// it is safe for scripting, then calls it as the page's script does.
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

using System;
using System.Runtime.InteropServices;

namespace csharp.activex.epscln
{
    [Guid("4AC7A81C-0B48-4123-8755-6C3CCFE02557")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IEpsCln
    {
        /// <summary>
        /// Scripts call through these DispIds, so keep 1 and 2 fixed.
        /// </summary>
        [DispId(1)]
        string SetUser(string user);

        [DispId(2)]
        int ShowDialog(string msg);
    }
}

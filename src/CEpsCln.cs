using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace csharp.activex.epscln
{
    [ComImport]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    // IObjectSafety deriving from IUnknown
    public interface IObjectSafety
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        long GetInterfaceSafetyOptions(
        ref Guid iid,
        out int pdwSupportedOptions,
        out int pdwEnabledOptions);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        long SetInterfaceSafetyOptions(
        ref Guid iid,
        int dwOptionSetMask,
        int dwEnabledOptions);
    }

    [ComVisible(true)]
    [Serializable]
    public enum ObjectSafetyOptions
    {
        INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001,
        INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002,
        INTERFACE_USES_DISPEX = 0x00000004,
        INTERFACE_USES_SECURITY_MANAGER = 0x00000008
    }

    public class IObjectSafetyImpl : IObjectSafety
    {
        private ObjectSafetyOptions m_options = ObjectSafetyOptions.INTERFACESAFE_FOR_UNTRUSTED_CALLER | ObjectSafetyOptions.INTERFACESAFE_FOR_UNTRUSTED_DATA;
        private static bool IsScriptable(Guid iid) // IDispatch or IEpsCln
        {
            // The first GUID is IID_IDispatch, so only late-bound script access and IEpsCln report
            // options; any other interface gets E_NOINTERFACE.
            return iid == new Guid("00020400-0000-0000-C000-000000000046") || iid == typeof(IEpsCln).GUID;
        }

        public long GetInterfaceSafetyOptions(ref Guid iid,
        out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            bool safe = IsScriptable(iid);
            // Supported and enabled get the same two flags, untrusted caller and untrusted data,
            // or zero for unlisted interfaces.
            pdwSupportedOptions = safe ? (int)m_options : 0;
            pdwEnabledOptions = safe ? (int)m_options : 0;


            // Fill in flags indicating that Object is safe for scripting
            return safe ? 0 : 0x80004002; // S_OK or E_NOINTERFACE
        }

        public long SetInterfaceSafetyOptions(ref Guid iid,
        int dwOptionSetMask, int dwEnabledOptions)
        {
            // The safety level requested by the calling program is ignored.
            return IsScriptable(iid) ? 0 : 0x80004002; // S_OK or E_NOINTERFACE
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("csharpAx.CEpsCln")]
    [Guid("A5297D98-4DC5-44ea-B48B-9FA18334778E")]
    [ComDefaultInterface(typeof(IEpsCln))]
    public class CEpsCln : IObjectSafetyImpl, IEpsCln
    {
        public string SetUser(string user)
        {
            string retVal;
            try
            {
                retVal = EpsSendMessage(user);
            }
            catch (Exception e)
            {
                // Every failure is turned into returned text, so script callers get a string
                // instead of a COM error.
                retVal = string.Format("Exception {0} at {1}, {2}", e.Message, e.StackTrace, e.InnerException);
            }

            return retVal;
        }

        private string EpsSendMessage(string user)
        {
            int handle;
            string result;

            MessageHelper msgHelp = new MessageHelper();
            // 0x1000 + 2 = 0x1002; the receiving window must treat this message id as the user
            // change.
            int WM_SET_USER = 0x1000 + 2;

            try
            {
                // The window is found by its title text; a handle of zero or less counts as not
                // found.
                handle = msgHelp.getWindowId("E-PAPER Client", null);
                // Now send the message

                if (handle > 0)
                {
                    int returnCode = msgHelp.sendWindowsStringMessage(handle, WM_SET_USER, user);
                    result = string.Format("SendMessage complete with code {0}", returnCode);
                }
                else
                {
                    return "Unable to find active EPS Clint. Unable to continue.";
                }
            }
            catch (Exception e)
            {
                result = string.Format("Exception {0} at {1}, {2}", e.Message, e.StackTrace, e.InnerException);
            }
            return result;
        }

        /// <summary>
        /// The dialog has an empty title, and the result is always 0.
        /// </summary>
        public int ShowDialog(string msg)
        {
            System.Windows.Forms.MessageBox.Show(msg, "");
            return 0;
        }
    }
}

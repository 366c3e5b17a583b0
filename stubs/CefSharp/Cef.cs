// Stand-in for CefSharp's Cef class (the Chromium Embedded Framework), which cannot run under
// mono: only the member that this program calls, and it does nothing here.
namespace CefSharp
{
    public static class Cef
    {
        public static void EnableHighDPISupport()
        {
        }
    }
}

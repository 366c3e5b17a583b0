// Stand-in for cspModCommon's CsChromiumWebBrowser, which fetches the files that the Chromium
// runtime needs. The stand-in browser (stubs/CefSharp) needs none, so this does nothing.
namespace cspModCommon
{
    public static class CsChromiumWebBrowser
    {
        public static void FileDownload()
        {
        }
    }
}

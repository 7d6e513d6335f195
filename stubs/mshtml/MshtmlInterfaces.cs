// Stand-in for the two interfaces of the browser's COM interop assembly (mshtml) that
// WebBrowserMonitor uses. The interop assembly is outside code that no package registry serves;
// these declare only the members the code calls, so the project compiles. Under Mono the
// WebBrowser has no such COM document, so nothing implements IMarkupContainer2 here.
namespace mshtml
{
    public interface IHTMLChangeSink
    {
        void Notify();
    }

    public interface IMarkupContainer2
    {
        void RegisterForDirtyRange(IHTMLChangeSink pChangeSink, out uint pdwCookie);

        void UnRegisterForDirtyRange(uint dwCookie);
    }
}

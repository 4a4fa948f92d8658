/// <summary>
/// Entry point. The first argument that matches /regserver or /unregserver, with '/' or '-' and in
/// any case, returns the registration HRESULT. Otherwise the app starts, and a failed InitInstance
/// exits with -1 before Run.
/// </summary>
unsafe class Program
{
    static int Main(string[] args)
    {
        foreach (string arg in args)
        {
            // As ATL reads them: '/' or '-', then the switch in any case.
            switch (arg.ToLowerInvariant().Replace('-', '/'))
            {
                case "/regserver":
                    return CTzMfcDotNetPrimerDebugModule.AtlModule.RegisterServer(1);
                case "/unregserver":
                    return CTzMfcDotNetPrimerDebugModule.AtlModule.UnregisterServer(1);
            }
        }
        CTzMfcDotNetPrimerDebugApp theApp = new CTzMfcDotNetPrimerDebugApp();
        if (theApp.InitInstance() == 0)
        {
            return -1;
        }
        return theApp.Run();
    }
}

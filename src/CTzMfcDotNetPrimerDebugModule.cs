/// <summary>
/// ATL executable module held in one static AtlModule instance, which CMFCDotNet uses for registry
/// updates.
/// </summary>
unsafe class CTzMfcDotNetPrimerDebugModule : CAtlExeModuleT
{
    public static readonly CTzMfcDotNetPrimerDebugModule AtlModule = new CTzMfcDotNetPrimerDebugModule();

    /// <summary>
    /// Registers the app ID first and the server only if that succeeds (HRESULT &gt;= 0).
    /// </summary>
    public virtual int RegisterServer(int bRegTypeLib)
    {
        int hr = RegisterAppId();
        if (hr >= 0)
        {
            hr = RegisterServer(bRegTypeLib, null);
        }
        return hr;
    }
    /// <summary>
    /// Unregistering runs in reverse order: server entries first, then the app ID, each step only
    /// after a success.
    /// </summary>
    public virtual int UnregisterServer(int bUnRegTypeLib)
    {
        int hr = UnregisterServer(bUnRegTypeLib, null);
        if (hr >= 0)
        {
            hr = UnregisterAppId();
        }
        return hr;
    }
    public override int GetClassObject(_GUID* rclsid, _GUID* riid, void** ppv)
    {
        return base.GetClassObject(rclsid, riid, ppv);
    }
}

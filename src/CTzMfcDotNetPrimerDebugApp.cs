/// <summary>
/// Application object whose message pre-translation and startup defer wholly to CWinApp.
/// </summary>
unsafe class CTzMfcDotNetPrimerDebugApp : CWinApp
{
    public override int PreTranslateMessage(tagMSG* pMsg)
    {
        return base.PreTranslateMessage(pMsg);
    }
    public override int InitInstance()
    {
        return base.InitInstance();
    }
}

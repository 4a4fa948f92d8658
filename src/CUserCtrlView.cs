/// <summary>
/// View with the same class and style setup as CDotNetFormBKView. Its nested CWFControlWrapper
/// exposes a control's IUnknown and receives a control site from CWFControlSite.SetWndCtrl.
/// </summary>
unsafe class CUserCtrlView : CView
{
    public override void OnDraw(CDC* pDC)
    {
    }
    public override void OnInitialUpdate()
    {
        base.OnInitialUpdate();
    }
    public override void Dump(CDumpContext* dc)
    {
        base.Dump(dc);
    }
    public override int PreCreateWindow(tagCREATESTRUCTA* cs)
    {
        cs->lpszClass = AfxRegisterWndClass(0u, null, null, null);
        cs->dwExStyle = cs->dwExStyle & ~0x200;
        cs->style = cs->style | 0x04000000;
        return base.PreCreateWindow(cs);
    }

    public unsafe class CWFControlWrapper : CWnd
    {
        private IUnknown* m_pControlUnknown;

        public override IUnknown* GetControlUnknown()
        {
            return m_pControlUnknown;
        }
        /// <summary>
        /// Stores the site in the inherited m_pCtrlSite field; CWFControlSite.SetWndCtrl calls this
        /// to link wrapper and site.
        /// </summary>
        public void SetControlSite(COleControlSite* pSite)
        {
            m_pCtrlSite = pSite;
        }
    }
}

/// <summary>
/// View whose creation setup registers its own window class and adjusts styles; OnDraw draws
/// nothing, and its other overrides defer to the base view.
/// </summary>
unsafe class CDotNetFormBKView : CUserCtrlView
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
    public virtual void WindowPosChanged(tagWINDOWPOS* lpwndpos)
    {
        base.OnWindowPosChanged(lpwndpos);
    }
    public override int PreCreateWindow(tagCREATESTRUCTA* cs)
    {
        // Registers a window class with no class style, cursor, background brush or icon, and
        // creates this view with it.
        cs->lpszClass = AfxRegisterWndClass(0u, null, null, null);
        // Clears the 0x200 extended style bit and sets the 0x04000000 style bit before base
        // creation runs.
        cs->dwExStyle = cs->dwExStyle & ~0x200;
        cs->style = cs->style | 0x04000000;
        return base.PreCreateWindow(cs);
    }
}

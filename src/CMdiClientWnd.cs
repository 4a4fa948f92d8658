/// <summary>
/// Client window whose background-erase handler returns 0, reporting nothing erased.
/// </summary>
unsafe class CMdiClientWnd : CWnd
{
    public int OnEraseBkgnd(CDC* pDC)
    {
        return 0;
    }
}

/// <summary>
/// Control site that records the control window and passes itself to the wrapper's SetControlSite.
/// </summary>
unsafe class CWFControlSite : COleControlSite
{
    public void SetWndCtrl(CWnd* pWndCtrl)
    {
        CUserCtrlView.CWFControlWrapper* pWrapper = (CUserCtrlView.CWFControlWrapper*)pWndCtrl;
        m_pWndCtrl = pWndCtrl;
        pWrapper->SetControlSite((COleControlSite*)this);
    }
}

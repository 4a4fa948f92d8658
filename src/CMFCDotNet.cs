/*
 * Singleton-threaded COM object whose registry updates go through the module's shared AtlModule
 * with resource 130. Its directory-creation method calls the shell's SHCreateDirectory.
 */
using System;
using System.Runtime.InteropServices;

unsafe class CMFCDotNet : CComObjectRootEx<CComSingleThreadModel>
{
    private CMdiClientWnd m_wndMdiClient = new CMdiClientWnd();

    [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
    private static extern int SHCreateDirectory(IntPtr hwnd, ushort* pszPath);

    public static int UpdateRegistry(int bRegister)
    {
        return CTzMfcDotNetPrimerDebugModule.AtlModule.UpdateRegistryFromResource(130u, bRegister, null);
    }
    public int FinalConstruct()
    {
        return 0;
    }
    public int ShowWnd(ulong pWnd, int WndID, short bShow)
    {
        return 0;
    }
    public int SetView(ulong m_pView)
    {
        return 0;
    }
    public int SetClientWnd(ulong pClientWnd)
    {
        return 0;
    }
    public int put_Object(IDispatch* newVal)
    {
        return 0;
    }
    /// <summary>
    /// Always returns 0 as the COM result; the shell's own result code comes back through nRetCode.
    /// </summary>
    public int CreateDirectory(ushort* bstrDirName, int* nRetCode)
    {
        *nRetCode = SHCreateDirectory(IntPtr.Zero, bstrDirName);
        return 0;
    }
}

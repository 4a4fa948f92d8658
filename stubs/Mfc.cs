// Stand-in for the parts of MFC, ATL and COM that src/ calls, with no window system; the registry
// is a text file, one key a line.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

struct CDC { }
struct CDumpContext { }
struct tagMSG { }
struct tagWINDOWPOS { }
struct IUnknown { }
struct IDispatch { }

unsafe struct _GUID { public uint Data1; public ushort Data2, Data3; public fixed byte Data4[8]; }
unsafe struct tagCREATESTRUCTA { public sbyte* lpszClass; public int style, dwExStyle; }

class CComSingleThreadModel { }
class CComObjectRootEx<T> { }

unsafe class CWnd
{
    public COleControlSite* m_pCtrlSite;

    public virtual IUnknown* GetControlUnknown() { return null; }
    public virtual int PreCreateWindow(tagCREATESTRUCTA* cs) { return 1; }
    public virtual void Dump(CDumpContext* dc) { }
    public void OnWindowPosChanged(tagWINDOWPOS* lpwndpos) { }

    public static sbyte* AfxRegisterWndClass(uint nClassStyle, void* hCursor, void* hbrBackground, void* hIcon)
    {
        // Never freed, so the name stays valid for the program's life.
        return (sbyte*)Marshal.StringToHGlobalAnsi($"Afx:{nClassStyle:x}:{(ulong)hCursor:x}:{(ulong)hbrBackground:x}:{(ulong)hIcon:x}");
    }
}

unsafe class CView : CWnd
{
    public virtual void OnDraw(CDC* pDC) { }
    public virtual void OnInitialUpdate() { }
}

unsafe class COleControlSite
{
    public CWnd* m_pWndCtrl;

    // The address of a GCHandle that holds the site: *p gives the site back, also after a collection.
    public static explicit operator COleControlSite*(COleControlSite site)
    {
        return (COleControlSite*)GCHandle.ToIntPtr(GCHandle.Alloc(site));
    }
}

unsafe class CWinApp
{
    public virtual int InitInstance() { return 1; }
    public virtual int PreTranslateMessage(tagMSG* pMsg) { return 0; }
    // The message loop: with no window system, no message comes, so it ends at once.
    public virtual int Run() { return 0; }
}

unsafe class CAtlExeModuleT
{
    public static string RegistryFile = Path.Combine(AppContext.BaseDirectory, "registry.txt");

    public int RegisterAppId() { return SetKey("AppID", 1); }
    public int UnregisterAppId() { return SetKey("AppID", 0); }
    // The key stands for the resource's registry script.
    public int UpdateRegistryFromResource(uint nResID, int bRegister, void* pMapEntries) { return SetKey("Resource " + nResID, bRegister); }
    public int RegisterServer(int bRegTypeLib, _GUID* pCLSID) { return UpdateServer(1, bRegTypeLib); }
    public int UnregisterServer(int bUnRegTypeLib, _GUID* pCLSID) { return UpdateServer(0, bUnRegTypeLib); }

    public virtual int GetClassObject(_GUID* rclsid, _GUID* riid, void** ppv)
    {
        Guid clsid = *(Guid*)rclsid;
        Type type = ObjectMap().FirstOrDefault(t => t.GUID == clsid);
        if (type == null)
        {
            return -2147221231; // CLASS_E_CLASSNOTAVAILABLE (0x80040111)
        }
        object obj = Activator.CreateInstance(type);
        int hr = (int)type.GetMethod("FinalConstruct").Invoke(obj, null);
        *ppv = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(obj));
        return hr;
    }

    // As ATL's object map: the classes of the module's assembly that derive from CComObjectRootEx<>.
    private Type[] ObjectMap()
    {
        return GetType().Assembly.GetTypes().Where(t => t.BaseType is { IsGenericType: true } && t.BaseType.GetGenericTypeDefinition() == typeof(CComObjectRootEx<>)).ToArray();
    }

    private int UpdateServer(int bRegister, int bTypeLib)
    {
        foreach (Type type in ObjectMap())
        {
            int hr = (int)type.GetMethod("UpdateRegistry").Invoke(null, new object[] { bRegister });
            if (hr < 0)
            {
                return hr;
            }
        }
        return bTypeLib != 0 ? SetKey("TypeLib", bRegister) : 0;
    }

    private static int SetKey(string key, int bRegister)
    {
        try
        {
            string[] keys = File.Exists(RegistryFile) ? File.ReadAllLines(RegistryFile) : new string[0], one = { key };
            File.WriteAllLines(RegistryFile, bRegister == 0 ? keys.Except(one) : keys.Union(one));
            return 0;
        }
        catch (Exception)
        {
            return -2147024891; // E_ACCESSDENIED (0x80070005)
        }
    }
}

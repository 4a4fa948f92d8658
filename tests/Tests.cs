/*
 * Drives the program through its real entry point and through the module's class factory. Checks
 * registration against the text-file registry, the views' window setup, the link between site and
 * wrapper, and CMFCDotNet's directory creation. Objects come back as GCHandle addresses and are
 * unwrapped with GCHandle.FromIntPtr.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class Tests
{
    static int Start(params string[] args)
    {
        // Invokes Main through the assembly's entry point, so the switches are parsed as they
        // would be from the command line.
        return (int)typeof(CWinApp).Assembly.EntryPoint.Invoke(null, new object[] { args });
    }

    static object GetClassObject(Guid clsid, int expected)
    {
        void* ppv = null;
        Assert.Equal(expected, CTzMfcDotNetPrimerDebugModule.AtlModule.GetClassObject((_GUID*)&clsid, null, &ppv));
        // A null ppv means no object was made, as on the CLASS_E_CLASSNOTAVAILABLE path.
        return ppv == null ? null : GCHandle.FromIntPtr((IntPtr)ppv).Target;
    }

    [Fact]
    public void StartsAndRuns()
    {
        Assert.Equal(0, Start());
    }

    [Fact]
    public void ViewsPrepareTheirWindow()
    {
        foreach (CView view in new CView[] { new CUserCtrlView(), new CDotNetFormBKView() })
        {
            var cs = new tagCREATESTRUCTA { style = 1, dwExStyle = 0x201 };
            Assert.Equal(1, view.PreCreateWindow(&cs));
            Assert.NotEmpty(new string(cs.lpszClass));
            // Style 1 gains bit 0x04000000, and ex-style 0x201 loses 0x200, which leaves 1.
            Assert.Equal(0x04000001, cs.style);
            Assert.Equal(1, cs.dwExStyle);
        }
    }

    [Fact]
    public void SiteAndWrapperPointAtEachOther()
    {
        var wrapper = new CUserCtrlView.CWFControlWrapper();
        var site = new CWFControlSite();
        var pWnd = (CWnd*)GCHandle.ToIntPtr(GCHandle.Alloc(wrapper));
        site.SetWndCtrl(pWnd);
        // Collecting here checks that both links survive a GC, since each pointer is a GCHandle
        // address rather than an object address.
        GC.Collect();
        Assert.True(site.m_pWndCtrl == pWnd);
        Assert.Same(site, *wrapper.m_pCtrlSite);
        Assert.True(wrapper.GetControlUnknown() == null);
    }

    [Fact]
    public void RegistersAndUnregisters()
    {
        // Points the registry at an empty temp file; the keys come out in the order that
        // registration writes them.
        string file = CAtlExeModuleT.RegistryFile = Path.GetTempFileName();
        Assert.Equal(0, Start("/RegServer"));
        Assert.Equal(new[] { "AppID", "Resource 130", "TypeLib" }, File.ReadAllLines(file));
        Assert.Equal(0, Start("-unregserver"));
        Assert.Empty(File.ReadAllLines(file));
        // The directory of this path does not exist, so writing throws and SetKey's catch returns
        // E_ACCESSDENIED.
        CAtlExeModuleT.RegistryFile = "/nonexistent/registry.txt";
        Assert.Equal(-2147024891, Start("/RegServer")); // E_ACCESSDENIED
    }

    [Fact]
    public void ServesOnlyItsClasses()
    {
        Assert.IsType<CMFCDotNet>(GetClassObject(typeof(CMFCDotNet).GUID, 0));
        GetClassObject(Guid.NewGuid(), -2147221231); // CLASS_E_CLASSNOTAVAILABLE
    }

    [Fact]
    public void CreatesDirectories()
    {
        var obj = (CMFCDotNet)GetClassObject(typeof(CMFCDotNet).GUID, 0);
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Ünïcode", "leaf");
        int rc;
        // 183 is ERROR_ALREADY_EXISTS for the repeat, and 161 is ERROR_BAD_PATHNAME for the
        // relative path. The HRESULT stays 0 in every case, and the Win32 code comes back through
        // rc.
        foreach ((string path, int expected) in new[] { (dir, 0), (dir, 183), ("relative", 161) })
        {
            fixed (char* p = path)
            {
                Assert.Equal(0, obj.CreateDirectory((ushort*)p, &rc));
            }
            Assert.Equal(expected, rc);
            Assert.True(Directory.Exists(dir));
        }
    }
}

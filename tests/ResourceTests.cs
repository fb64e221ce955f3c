using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// Resources, packages and hot update on a folder of their own: Data (persistent), App (the bundled
// package under App/assets) and Cdn (the update server's files, which WWW reads for its address).
// The folder's name has capitals, as a device's data path may.
[Collection("Engine")]
public class ResourceTests : IDisposable
{
    readonly string m_Dir = Path.Combine(Path.GetTempPath(), "ResTests_" + Guid.NewGuid().ToString("N"));
    readonly CResources m_OldRes = CResources.s_Instance;
    readonly GameObject m_Go;
    readonly CPackage m_Pack;
    readonly CResources m_Res;

    public ResourceTests()
    {
        Host.Init(Path.Combine(m_Dir, "Data"), Path.Combine(m_Dir, "App"), AppDomain.CurrentDomain.BaseDirectory);
        Host.RealTime = false;
        WWW.s_Redirect = "file://" + Path.Combine(m_Dir, "Cdn");
        m_Go = new GameObject("Package");
        m_Pack = m_Go.AddComponent<CPackage>();
        m_Res = m_Go.AddComponent<CResources>();
    }

    public void Dispose()
    {
        WWW.s_Redirect = null;
        Object.Destroy(m_Go);
        Host.Step();
        CResources.s_Instance = m_OldRes;
        Directory.Delete(m_Dir, true);
    }

    [Fact]
    public void HotUpdate_InstallsBundledThenServerPacks_FailuresEndInError()
    {
        Write("App/assets/pakverinfo.info", "0\n0\n1");
        Pak("App/assets/Assets_0_0_1.pak", "a.txt");
        Write("Cdn/br/hot/cfg_login.json", "{}");
        Write("Cdn/br/hot/netverinfo.info", "0\n0\n1");
        Directory.CreateDirectory(Path.Combine(m_Dir, "Data/Assets"));

        // The first update takes the bundled package's version and installs it from the pack root.
        Assert.Equal(HotUpdateManager.UpdateResult.Success, RunUpdate().CurUpdateResult);
        Assert.True(File.Exists(Path.Combine(m_Dir, "Data/Assets/a.txt")));
        Assert.Equal("0 0 1", Read("Data/nowverinfo.info"));

        // An app with a newer bundled package: its version is read from the saved package version file.
        Write("Data/pakverinfo.info", "0\n0\n2");
        Pak("App/assets/Assets_0_0_2.pak", "b.txt");
        Write("Cdn/br/hot/netverinfo.info", "0\n0\n2");
        Assert.Equal(HotUpdateManager.UpdateResult.Success, RunUpdate().CurUpdateResult);
        Assert.True(File.Exists(Path.Combine(m_Dir, "Data/Assets/b.txt")));

        // The bundled package missing: the failed read is not installed.
        Write("Data/pakverinfo.info", "0\n0\n3");
        Write("Cdn/br/hot/netverinfo.info", "0\n0\n3");
        Assert.Equal(HotUpdateManager.UpdateResult.Error, RunUpdate().CurUpdateResult);
        Assert.False(File.Exists(Path.Combine(m_Dir, "Data/Assets_0_0_3.pak")));

        // The server's file list missing, then one of its two packages missing: no success, no new version.
        Write("Data/pakverinfo.info", "0\n0\n2");
        Assert.Equal(HotUpdateManager.UpdateResult.Error, RunUpdate().CurUpdateResult);
        Write("Cdn/br/hot/Update_0_0_3.info", "Assets_0_0_3.pak\nMore_0_0_3.pak");
        Pak("Cdn/br/hot/Assets_0_0_3.pak", "c.txt");
        Assert.Equal(HotUpdateManager.UpdateResult.Error, RunUpdate().CurUpdateResult);
        Assert.Equal("0 0 2", Read("Data/nowverinfo.info"));

        // The login config missing: the update ends there.
        File.Delete(Path.Combine(m_Dir, "Cdn/br/hot/cfg_login.json"));
        HotUpdateManager hot = RunUpdate();
        Assert.Equal(HotUpdateManager.UpdateResult.Error, hot.CurUpdateResult);
        Assert.Equal(HotUpdateManager.UpdateStep.FINISH, hot.CurUpdateStep);
    }

    [Fact]
    public void TwoAssetPacksAtOnce_EachUnpackedIntoItsRoot()
    {
        Pak("Data/A_1.pak", "a.txt");
        Pak("Data/B_1.pak", "b.txt");
        Assert.True(m_Pack.AddNewAssetPack("A_1.pak"));
        Assert.True(m_Pack.AddNewAssetPack("B_1.pak"));
        for (int i = 0; i < 5000 && !m_Pack.IsInitDone(); i++)
        {
            Thread.Sleep(1);
        }
        Assert.True(File.Exists(Path.Combine(m_Dir, "Data/A/a.txt")));
        Assert.True(File.Exists(Path.Combine(m_Dir, "Data/B/b.txt")));
        Assert.Equal(1f, m_Pack.GetWWWProgress("A_1.pak"));
    }

    [Fact]
    public void Bundles_LoadByManifest_ReleaseWithTheirDependencies()
    {
        Write("Data/Assets/shadre", "{\"manifest\": {\"resources/pack/thing.assetbundle\": [\"resources/pack/dep.assetbundle\"]}}");
        Write("Data/Assets/Resources/pack/thing.assetbundle", "{\"name\": \"Thing\"}");
        Write("Data/Assets/resources/pack/dep.assetbundle", "{\"name\": \"Dep\"}");
        m_Res.InitABManifestDep();
        Assert.Equal("Thing", m_Res.GetPackGameObject("pack", "thing").name);
        IDictionary loaded = (IDictionary)typeof(CResources).GetField("m_AssetDict", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Res);
        Assert.Equal(2, loaded.Count);
        m_Res.IncAssetBundle("assets/resources/pack/thing");
        m_Res.DecAssetBundle("assets/resources/pack/thing");
        Assert.Empty(loaded);

        // A bundle that did not load is released, and loads again once the file is good.
        Write("Data/Assets/Resources/pack/bad.assetbundle", "not a bundle");
        Assert.Null(m_Res.GetPackGameObject("pack", "bad"));
        m_Res.DecAssetBundle("assets/resources/pack/bad");
        Write("Data/Assets/Resources/pack/bad.assetbundle", "{\"name\": \"Bad\"}");
        Assert.Equal("Bad", m_Res.GetPackGameObject("pack", "bad").name);
    }

    [Fact]
    public void AsyncCreate_FallsBackToThePackagesBasePrefab()
    {
        Write("Data/Assets/shadre", "{\"manifest\": {}}");
        m_Res.InitABManifestDep();
        CAsyncLoad loader = m_Go.AddComponent<CAsyncLoad>();
        Assert.Null(Last(loader.CreateMapThingAsync(m_Go, "Nowhere", "Pkg")));

        Write("Data/Assets/Resources/BasePrefab/Pkg.assetbundle", "{\"name\": \"PkgBase\", \"components\": [{\"type\": \"CMapThingBase\"}]}");
        Assert.Equal("BasePrefab/Pkg", ((CMapThingBase)Last(loader.CreateMapThingAsync(m_Go, "Nowhere", "Pkg"))).m_PrefabFilename);
        Assert.Equal("BasePrefab/Pkg", CGObjManager<CMapThingBase>.CreateAsync(m_Go, "Nowhere", "Pkg").m_PrefabFilename);
    }

    [Fact]
    public void ZipNamedWithoutFolder_WrittenInTheCurrentFolder()
    {
        Write("Data/a.txt", "a");
        string cwd = Environment.CurrentDirectory;
        Environment.CurrentDirectory = Path.Combine(m_Dir, "Data");
        try
        {
            ZipUtil.Zip("plain.zip", "a.txt");
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
        }
        Assert.True(File.Exists(Path.Combine(m_Dir, "Data/plain.zip")));
    }

    // Runs an update as a new start does (fresh version slots), taking each step as CGame.Update
    // does, until it finishes, then a little longer (CGame takes nothing after FINISH).
    HotUpdateManager RunUpdate()
    {
        m_Pack.m_NetVerInfo = new CPackage.CVerInfo();
        m_Pack.m_NowVerInfo = new CPackage.CVerInfo();
        m_Pack.m_PakVerInfo = new CPackage.CVerInfo();
        HotUpdateManager hot = m_Go.AddComponent<HotUpdateManager>();
        HotUpdateManager.UpdateStep last = HotUpdateManager.UpdateStep.NONE;
        hot.StartUpdateRes();
        for (int i = 0; i < 3000 && last != HotUpdateManager.UpdateStep.FINISH; i++)
        {
            if (hot.CurUpdateStep != last)
            {
                last = hot.CurUpdateStep;
                if (last == HotUpdateManager.UpdateStep.GetFileList) hot.StartParseFiles();
                if (last == HotUpdateManager.UpdateStep.CompareRes) hot.StartCompareVerInfo();
                if (last == HotUpdateManager.UpdateStep.AskIsDonwload) hot.BeginUpdateRes();
            }
            Host.Step();
            Thread.Sleep(1);
        }
        for (int i = 0; i < 90; i++)
        {
            Host.Step();
            Thread.Sleep(1);
        }
        Object.Destroy(hot);
        return hot;
    }

    static object Last(IEnumerator e)
    {
        object last = null;
        while (e.MoveNext()) last = e.Current;
        return last;
    }

    void Write(string file, string text)
    {
        string path = Path.Combine(m_Dir, file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    string Read(string file)
    {
        return File.ReadAllText(Path.Combine(m_Dir, file)).Replace("\r", "").Trim().Replace("\n", " ");
    }

    // A package: a zip holding one small file of that name.
    void Pak(string file, string entry)
    {
        string src = Path.Combine(m_Dir, "src", entry);
        Directory.CreateDirectory(Path.GetDirectoryName(src));
        File.WriteAllText(src, entry);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(m_Dir, file)));
        ZipUtil.Zip(Path.Combine(m_Dir, file), src);
    }
}

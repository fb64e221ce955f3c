/*
 * Zip helpers built on Ionic.Zip. Unzip overwrites existing files without asking, and Zip stores
 * every file at the archive root.
 */
using UnityEngine;
using System.IO;
using Ionic.Zip;

public class ZipUtil
{
    public static void Unzip(string zipFilePath, string location)
    {
        Directory.CreateDirectory(location);
        using (ZipFile zp = ZipFile.Read(zipFilePath))
        {
            zp.ExtractAll(location, ExtractExistingFileAction.OverwriteSilently);
        }
    }

    public static void Zip(string zipFileName, params string[] files)
    {
        string zipPath = Path.GetDirectoryName(zipFileName);
        // For "out.zip", GetDirectoryName returns an empty string, so no directory is created.
        if (zipPath != string.Empty) Directory.CreateDirectory(zipPath);
        using (ZipFile zip = new ZipFile())
        {
            foreach (string file in files)
            {
                zip.AddFile(file, string.Empty);
            }
            zip.Save(zipFileName);
        }
    }
}

/*
 * Patches a Unity game's files with translated asset data embedded in this executable, reporting
 * through a progress bar and message boxes. InstallPatch checks the install and may rewrite the
 * addressables catalog. It then loads the embedded class package into one AssetsManager and walks
 * the AssetReplaceInfo list grouped by target file. Each group opens a bundle entry or a loose
 * assets file, points every matching asset at its replacement bytes, writes a temporary copy and
 * copies it over the original. Decoded payloads and class databases are cached across groups, and
 * up to three fetched web links are opened at the end.
 */
using AssetsTools.NET;
using AssetsTools.NET.Extra;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using AssetsManager = AssetsTools.NET.Extra.AssetsManager;


namespace DaldaDor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Most failures show a message box, hide the progress bar and return. Files from groups
        /// that already finished stay replaced, because each file is overwritten as soon as its own
        /// group completes. exeIsmi and exeBoyut are used only by oyunKontrol, and isBase64Encoded
        /// applies to every embedded payload alike.
        /// </summary>
        public async Task InstallPatch(string exeIsmi, int exeBoyut, bool hasCatalog, string gameRootDir, string dataDirName, AssetReplaceInfo[] list, bool isBase64Encoded)
        {
            progressBar1.Visible = true;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            SetProgress(0);

            // This check runs before anything is loaded or written, so a failed check leaves the
            // game files untouched.
            if (!oyunKontrol(dosyakonumu.Text, exeIsmi, exeBoyut))
            {
                MessageBox.Show("Oyun bulunamadı!", "Solmevo Çeviri");
                progressBar1.Visible = false;
                return;
            }

            MessageBox.Show("Türkçe yama, Tamam butonuna tıklandıktan sonra 2 - 5 dakika içerisinde kurulacaktır, lütfen \"Türkçe Yama Kuruldu\" yazısını görene kadar bekleyin. İyi oyunlar.", "Solmevo Çeviri");

            // The catalog at dataDirName/StreamingAssets/aa/catalog.json is updated before any
            // asset is touched, and a later failure does not undo it.
            if (hasCatalog)
            {
                string dataRoot = Path.Combine(gameRootDir, dataDirName);

                string aaDir = Path.Combine(dataRoot, "StreamingAssets", "aa");
                string catalogPath = Path.Combine(aaDir, "catalog.json");
                catalogUpdater(catalogPath);
            }

            var manager = new AssetsManager();
            SetProgress(20);

            // The class package is read from this embedded resource. Without it no class database
            // can be loaded, so the install stops before any game file is opened.
            using (var cdStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DaldaDor.classdata.tpk"))
            {
                if (cdStream == null)
                {
                    MessageBox.Show("classdata.tpk bulunamadı!", "Solmevo Çeviri");
                    progressBar1.Visible = false;
                    return;
                }
                manager.LoadClassPackage(cdStream);
            }
            SetProgress(40);

            // Grouping by the (ResourcesFile, Unity3DBundle) pair opens, rewrites and replaces
            // each target file once, however many assets it receives. An empty Unity3DBundle
            // selects the loose-file branch.
            var grouped = list.GroupBy(x => new { x.ResourcesFile, x.Unity3DBundle }).ToArray();
            string dataDir = Path.Combine(gameRootDir, dataDirName);

            BuildFileIndex(dataDir);

            // Keyed case-insensitively by RawDatFile, so a payload shared by several items is read
            // and decoded once. loadedUnity records the Unity version strings whose class database
            // is already loaded.
            var datCache = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
            var loadedUnity = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            try
            {
                // Math.Max keeps the division below away from zero. With an empty list the loop
                // never runs and the bar goes straight to 100.
                int total = Math.Max(1, grouped.Length);
                int processed = 0;

                foreach (var group in grouped)
                {
                    try
                    {
                        // Example with 4 groups: processed 0 gives 40 and 1 gives 55, while 2
                        // gives 70, which Min shows as 60. The later steps then add 10, 20 and 25,
                        // each under its own cap.
                        int uiPct = 40 + (int)Math.Round((processed / (double)total) * 60.0);
                        SetProgress(Math.Min(uiPct, 60));

                        if (!string.IsNullOrEmpty(group.Key.Unity3DBundle))
                        {
                            string bundlePath = FindFileFromIndex(group.Key.Unity3DBundle);
                            if (bundlePath == null)
                            {
                                MessageBox.Show(".bundle bulunamadı => " + group.Key.Unity3DBundle, "Solmevo Çeviri");
                                progressBar1.Visible = false;
                                return;
                            }

                            // The true argument makes AssetsTools.NET unpack a compressed bundle
                            // in memory. The rewritten bundle is therefore written uncompressed.
                            BundleFileInstance bundleInst = manager.LoadBundleFile(bundlePath, true);
                            AssetBundleFile bundle = bundleInst.file;

                            try
                            {
                                var names = bundle.GetAllFileNames().ToArray();
                                // An entry matches if its full name or only its file-name part
                                // equals ResourcesFile, ignoring case, and the first match wins.
                                // The same index is used both to load the entry and to set its new
                                // data.
                                int entryIndex = Array.FindIndex(names, n =>
                                    string.Equals(n, group.Key.ResourcesFile, StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(Path.GetFileName(n), group.Key.ResourcesFile, StringComparison.OrdinalIgnoreCase)
                                );
                                // A missing entry skips only this group. processed is counted here
                                // because continue jumps past the increment at the end of the loop
                                // body.
                                if (entryIndex < 0)
                                {
                                    MessageBox.Show("Bundle içinde '" + group.Key.ResourcesFile + "' bulunamadı (Bundle: " + group.Key.Unity3DBundle + ").", "Solmevo Çeviri");
                                    bundleInst.file.Close();
                                    processed++;
                                    continue;
                                }

                                AssetsFileInstance afi = manager.LoadAssetsFileFromBundle(bundleInst, entryIndex, true);
                                try
                                {
                                    // A class database is loaded at most once per Unity version
                                    // string. Metadata without a version is keyed by the empty
                                    // string.
                                    string uver = afi.file.Metadata.UnityVersion ?? "";
                                    if (!loadedUnity.Contains(uver))
                                    {
                                        manager.LoadClassDatabaseFromPackage(uver);
                                        loadedUnity.Add(uver);
                                    }
                                    SetProgress(Math.Min(uiPct + 10, 85));

                                    foreach (var item in group)
                                    {
                                        string pid = "";
                                        // Only items that need it fetch pid through GetLinks at
                                        // their pathIdLineNum, and a null result becomes an empty
                                        // string. These items then pass pid and the asset name to
                                        // FindByNameScan; all other items pass two empty strings.
                                        if (item.isReqPathID)
                                        {
                                            pid = await GetLinks(linkUrl, item.pathIdLineNum) ?? "";
                                        }
                                        // On a cache miss the payload is read from the embedded
                                        // resource named DaldaDor. plus RawDatFile. When
                                        // isBase64Encoded is set, the bytes are read as UTF-8
                                        // text, trimmed and Base64-decoded, so a malformed payload
                                        // throws into the group's catch.
                                        if (!datCache.TryGetValue(item.RawDatFile, out byte[] bytes))
                                        {
                                            using (var rs = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DaldaDor." + item.RawDatFile))
                                            {
                                                // A missing resource ends the whole install, not
                                                // just this item.
                                                if (rs == null)
                                                {
                                                    MessageBox.Show("Embedded Resource bulunamadı. EName => " + item.AssetName, "Solmevo Çeviri");
                                                    progressBar1.Visible = false;
                                                    return;
                                                }
                                                using (var ms = new MemoryStream())
                                                {
                                                    rs.CopyTo(ms);
                                                    byte[] rawBytes = ms.ToArray();

                                                    if (isBase64Encoded)
                                                    {
                                                        string txt = Encoding.UTF8.GetString(rawBytes);
                                                        bytes = Convert.FromBase64String(txt.Trim());
                                                    }
                                                    else
                                                    {
                                                        bytes = rawBytes;
                                                    }
                                                }
                                            }
                                            datCache[item.RawDatFile] = bytes;
                                        }

                                        AssetFileInfo info = null;
                                        if (item.isReqPathID)
                                        {
                                            info = FindByNameScan(manager, afi, new[] { item.AssetName }, pid, item.AssetName);
                                        }
                                        else
                                        {
                                            info = FindByNameScan(manager, afi, new[] { item.AssetName }, "", "");
                                        }

                                        // A missing asset is reported and skipped, but the file is
                                        // still rewritten with whatever other replacements in the
                                        // group did match.
                                        if (info == null)
                                        {
                                            MessageBox.Show(item.AssetName + " bulunamadı (Bundle: " + item.Unity3DBundle + " -> " + item.ResourcesFile + ").", "Solmevo Çeviri");
                                            continue;
                                        }

                                        // The replacer only marks the asset; the new bytes reach
                                        // disk when the file or bundle is written below. Cached
                                        // arrays are shared, so several assets may point at one
                                        // array.
                                        info.Replacer = new ContentReplacerFromBuffer(bytes);
                                    }

                                    SetProgress(Math.Min(uiPct + 20, 90));

                                    // SetNewData attaches the modified assets file as this entry's
                                    // contents, so bundle.Write serializes the replacement rather
                                    // than the original entry bytes.
                                    bundle.BlockAndDirInfo.DirectoryInfos[entryIndex].SetNewData(afi.file);
                                    // The bundle is written to a separate file inside dataDir,
                                    // named after Unity3DBundle, because the loaded original is
                                    // still being read while Write runs.
                                    string tmpBundle = Path.Combine(dataDir, group.Key.Unity3DBundle + "_Solmevo.uncompressed");
                                    using (var bw = new AssetsFileWriter(tmpBundle))
                                    {
                                        bundle.Write(bw, 0);
                                    }

                                    // Both files are closed before the copy so the original is no
                                    // longer held open when File.Copy overwrites it. The finally
                                    // blocks close them again and swallow any error from that
                                    // second close.
                                    afi.file.Close();
                                    bundleInst.file.Close();
                                    SetProgress(Math.Min(uiPct + 25, 95));
                                    System.IO.File.Copy(tmpBundle, bundlePath, overwrite: true);
                                    System.IO.File.Delete(tmpBundle);
                                }
                                finally
                                {
                                    // Runs when an exception or the return inside this block
                                    // leaves early, so the entry file is closed on those paths
                                    // too.
                                    try { afi?.file?.Close(); } catch { }
                                }
                            }
                            finally
                            {
                                try { bundleInst?.file?.Close(); } catch { }
                                // The manager hands a cached instance to a later load of the same
                                // path, so the closed bundle is unloaded and another group of this
                                // bundle reads the rewritten file.
                                manager.UnloadBundleFile(bundleInst);
                            }
                        }
                        else
                        {
                            string filePath = FindFileFromIndex(group.Key.ResourcesFile);
                            if (filePath == null)
                            {
                                MessageBox.Show(group.Key.ResourcesFile + " bulunamadı.", "Solmevo Çeviri");
                                progressBar1.Visible = false;
                                return;
                            }

                            // The true argument also loads dependencies. The loaded file keeps
                            // filePath open until it is closed, so the output goes to a separate
                            // file first.
                            var afi = manager.LoadAssetsFile(filePath, true);
                            try
                            {
                                string uver = afi.file.Metadata.UnityVersion ?? "";
                                if (!loadedUnity.Contains(uver))
                                {
                                    manager.LoadClassDatabaseFromPackage(uver);
                                    loadedUnity.Add(uver);
                                }
                                SetProgress(Math.Min(uiPct + 10, 85));

                                foreach (var item in group)
                                {
                                    string pid = "";
                                    if (item.isReqPathID)
                                    {
                                        pid = await GetLinks(linkUrl, item.pathIdLineNum) ?? "";
                                    }

                                    if (!datCache.TryGetValue(item.RawDatFile, out byte[] bytes))
                                    {
                                        using (var rs = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DaldaDor." + item.RawDatFile))
                                        {
                                            if (rs == null)
                                            {
                                                MessageBox.Show("Embedded Resource bulunamadı. E_Name => " + item.AssetName, "Solmevo Çeviri");
                                                progressBar1.Visible = false;
                                                return;
                                            }
                                            using (var ms = new MemoryStream())
                                            {
                                                rs.CopyTo(ms);
                                                byte[] rawBytes = ms.ToArray();

                                                if (isBase64Encoded)
                                                {
                                                    string txt = Encoding.UTF8.GetString(rawBytes);
                                                    bytes = Convert.FromBase64String(txt.Trim());
                                                }
                                                else
                                                {
                                                    bytes = rawBytes;
                                                }
                                            }
                                        }
                                        datCache[item.RawDatFile] = bytes;
                                    }

                                    AssetFileInfo info = null;
                                    if (item.isReqPathID)
                                    {
                                        info = FindByNameScan(manager, afi, new[] { item.AssetName }, pid, item.AssetName);
                                    }
                                    else
                                    {
                                        info = FindByNameScan(manager, afi, new[] { item.AssetName }, "", "");
                                    }

                                    if (info == null) { MessageBox.Show(item.AssetName + " bulunamadı (Resource => " + item.ResourcesFile + ")", "Solmevo Çeviri"); continue; }

                                    info.Replacer = new ContentReplacerFromBuffer(bytes);
                                }
                                SetProgress(Math.Min(uiPct + 20, 90));

                                // Written beside the original under an added extension, copied
                                // over it once the source is closed, then deleted.
                                string outFile = filePath + ".Solmevo";
                                using (var aw = new AssetsFileWriter(outFile))
                                {
                                    afi.file.Write(aw, 0);
                                }

                                afi.file.Close();
                                SetProgress(Math.Min(uiPct + 25, 95));
                                System.IO.File.Copy(outFile, filePath, overwrite: true);
                                System.IO.File.Delete(outFile);
                            }
                            finally
                            {
                                try { afi?.file?.Close(); } catch { }
                            }
                        }

                        // Example with 4 groups: after the first group prog is 20 + 15 = 35, and
                        // after the last it is 20 + 60 = 80.
                        processed++;
                        int prog = 20 + (int)Math.Round((processed / (double)total) * 60.0);
                        SetProgress(Math.Min(prog, 95));
                    }
                    catch (Exception ex)
                    {
                        // Any exception in a group, such as a Base64 or file I/O error, stops all
                        // remaining groups. The message names the group's ResourcesFile even when
                        // the failure was in a bundle.
                        MessageBox.Show("Hata: " + group.Key.ResourcesFile + "\r\n" + ex.Message, "Solmevo Çeviri");
                        progressBar1.Visible = false;
                        return;
                    }
                }
            }
            finally
            {
                // Runs on every exit from the loop, including the early returns inside it, so
                // everything the manager loaded is unloaded before the method goes on.
                manager.UnloadAll(false);
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            SetProgress(100);
            MessageBox.Show("Türkçe yama kuruldu!", "Solmevo Çeviri");
            System.Threading.Thread.Sleep(750);

            string link1 = await GetLinks(linkUrl, 5);
            if (IsWebLink(link1))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = link1, UseShellExecute = true });
            }

            string link2 = await GetLinks(linkUrl, 6);
            if (IsWebLink(link2))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = link2, UseShellExecute = true });
            }

            string link3 = await GetLinks(linkUrl, 7);
            if (IsWebLink(link3))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = link3, UseShellExecute = true });
            }

            progressBar1.Visible = false;
        }

        /// <summary>
        /// Accepts only absolute http or https URIs after trimming. A padded absolute https URI
        /// passes, while an ftp URI, a relative path or null returns false.
        /// </summary>
        private static bool IsWebLink(string value)
        {
            if (string.IsNullOrEmpty(value))
                return false;
            return Uri.TryCreate(value.Trim(), UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

    }
    /// <summary>
    /// Describes one replacement: AssetName is looked up inside ResourcesFile, which sits in bundle
    /// Unity3DBundle when that is non-empty and is a loose file otherwise. RawDatFile follows the
    /// DaldaDor. prefix to name the embedded payload, and pathIdLineNum is read only when
    /// isReqPathID is true.
    /// </summary>
    public class AssetReplaceInfo
    {
        public string AssetName, ResourcesFile, RawDatFile, Unity3DBundle;
        public int pathIdLineNum;
        public bool isReqPathID;
    }
}

/*
 * Drives Form1 end to end against a test game folder. A test either types a folder and presses a
 * platform button or calls InstallPatch directly, then pumps the UI until the expected message
 * boxes have been shown. Afterwards it compares the game's catalog and bundle contents with their
 * earlier state. The UI tests assert the exact sequence of message texts, so they pin both wording
 * and order. Private members of Form1 are reached by name through Ui (ReplaceList, catalogUpdater,
 * FindByNameScan and the named controls), so renaming any of them breaks these tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AssetsTools.NET;
using AssetsTools.NET.Extra;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DaldaDor.Tests
{
    public class InstallTests
    {
        /// <summary>
        /// Message texts are compared whole and in order, so any change to the wording in Form1
        /// must be made here too.
        /// </summary>
        private const string Kuruldu = "Türkçe yama kuruldu!";
        private const string Bekleyin = "Türkçe yama, Tamam butonuna tıklandıktan sonra 2 - 5 dakika içerisinde kurulacaktır, lütfen \"Türkçe Yama Kuruldu\" yazısını görene kadar bekleyin. İyi oyunlar.";

        /// <summary>
        /// Reads Form1's private static field by name, with no instance because the field is
        /// static.
        /// </summary>
        private static AssetReplaceInfo[] ReplaceList => Ui.Get<AssetReplaceInfo[]>(null, "ReplaceList");

        /// <summary>
        /// Resource names are the default namespace plus the file name. For a name with no
        /// resource, GetManifestResourceStream returns null, and CopyTo then throws
        /// NullReferenceException.
        /// </summary>
        private static byte[] Payload(string rawDatFile)
        {
            using (Stream stream = typeof(Form1).Assembly.GetManifestResourceStream("DaldaDor." + rawDatFile))
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// m_ExtraDataString holds base64 of UTF-16 text (Encoding.Unicode). A catalog without it
        /// makes the cast null, and FromBase64String then throws.
        /// </summary>
        private static string ExtraData(string catalogPath)
        {
            var catalog = JObject.Parse(File.ReadAllText(catalogPath));
            return Encoding.Unicode.GetString(Convert.FromBase64String((string)catalog["m_ExtraDataString"]));
        }

        /// <summary>Types the folder into the box and presses a platform button, as a user does.</summary>
        private static Form1 Press(Ui ui, string button, string folder, LinkList links)
        {
            Form1 form = ui.ShowForm(links.Url);
            Ui.Get<TextBox>(form, "dosyakonumu").Text = folder;
            Ui.Get<Button>(form, button).PerformClick();
            return form;
        }

        /// <summary>
        /// Both buttons must give the same result: the wait message, then an install that runs
        /// until Kuruldu is shown and the progress bar is hidden, with no other message in between.
        /// </summary>
        [Theory]
        [InlineData("epicButton")]
        [InlineData("steamButton")]
        public void PlatformButtonInstallsThePatch(string button)
        {
            using (var game = new Game())
            using (var links = new LinkList("yok"))
            {
                string catalogPath = Path.Combine(game.Aa, "catalog.json");
                string extra = ExtraData(catalogPath);
                var before = game.BundleAssets();

                Ui.Run(ui =>
                {
                    Form1 form = Press(ui, button, game.Dir, links);
                    ui.Pump(() => ui.Messages.Contains(Kuruldu) && !Ui.Get<ProgressBar>(form, "progressBar1").Visible);
                    Assert.Equal(new[] { Bekleyin, Kuruldu }, ui.Messages);
                });

                // Every one of the 865 .bundle resources must be copied into
                // aa/StandaloneWindows64 under its name without the DaldaDor. prefix.
                var bundles = typeof(Form1).Assembly.GetManifestResourceNames().Where(n => n.EndsWith(".bundle")).ToArray();
                Assert.Equal(865, bundles.Length);
                Assert.All(bundles, n => Assert.True(File.Exists(Path.Combine(game.Aa, "StandaloneWindows64", n.Substring("DaldaDor.".Length)))));

                // Each numeric m_Crc becomes 0, padded with spaces to the same width. For example,
                // "m_Crc": 4096 becomes "m_Crc": 0 followed by three spaces, so the text keeps its
                // length. NotEqual makes sure the catalog had at least one numeric CRC; otherwise
                // the check below would pass with nothing changed.
                string zeroed = Regex.Replace(extra, "(\"m_Crc\": *)(\\d+)", m => m.Groups[1].Value + "0" + new string(' ', m.Groups[2].Length - 1));
                Assert.NotEqual(extra, zeroed);
                Assert.Equal(zeroed, ExtraData(catalogPath));

                var after = game.BundleAssets();
                Assert.Equal(before.Keys, after.Keys);
                foreach (var pair in before)
                {
                    // Only a TextAsset (class 49) whose name is in ReplaceList must hold the
                    // payload; every other asset keeps its data, including assets of other classes
                    // that share such a name.
                    var item = ReplaceList.FirstOrDefault(r => r.AssetName == (string)pair.Value["Name"] && (int)pair.Value["ClassId"] == 49);
                    string expected = item == null ? (string)pair.Value["Data"] : Convert.ToBase64String(Payload(item.RawDatFile));
                    Assert.Equal(expected, (string)after[pair.Key]["Data"]);
                }
                // Pins the game's bundle to 27 such TextAssets, so the loop above covers 27
                // replaced assets.
                Assert.Equal(27, before.Values.Count(a => ReplaceList.Any(r => r.AssetName == (string)a["Name"] && (int)a["ClassId"] == 49)));
            }
        }

        /// <summary>
        /// The Game Pass button is refused with one message and writes nothing: the catalog keeps
        /// every byte, and StandaloneWindows64 still holds a single file.
        /// </summary>
        [Fact]
        public void GamePassIsNotSupported()
        {
            using (var game = new Game())
            using (var links = new LinkList("yok"))
            {
                byte[] catalog = File.ReadAllBytes(Path.Combine(game.Aa, "catalog.json"));
                Ui.Run(ui =>
                {
                    Press(ui, "gamepassButton", game.Dir, links);
                    ui.Pump(() => ui.Messages.Count == 1);
                    Assert.Equal(new[] { "Türkçe yama bu platform için uyumlu değil veya oyun bu platformda bulunmuyor." }, ui.Messages);
                });
                Assert.Equal(catalog, File.ReadAllBytes(Path.Combine(game.Aa, "catalog.json")));
                Assert.Single(Directory.GetFiles(Path.Combine(game.Aa, "StandaloneWindows64")));
            }
        }

        /// <summary>
        /// A missing FHUOR2.exe gives the first message. An exe of 409599 bytes, one below the
        /// 409600 that Install passes to InstallPatch, gives the second. Either is followed by the
        /// generic message, the progress bar is not visible afterwards, and no file changes.
        /// </summary>
        [Theory]
        [InlineData(-1, "1: Oyun bulunamadı!")]
        [InlineData(409599, "2: Oyun bulunamadı!")]
        public void WrongFolderIsRefusedAndNothingIsWritten(int exeSize, string first)
        {
            using (var game = new Game())
            using (var links = new LinkList("yok"))
            {
                string exe = Path.Combine(game.Dir, "FHUOR2.exe");
                if (exeSize < 0)
                    File.Delete(exe);
                else
                    File.WriteAllBytes(exe, new byte[exeSize]);
                byte[] catalog = File.ReadAllBytes(Path.Combine(game.Aa, "catalog.json"));
                byte[] bundle = File.ReadAllBytes(game.BundlePath);

                Ui.Run(ui =>
                {
                    Form1 form = Press(ui, "epicButton", game.Dir, links);
                    ui.Pump(() => ui.Messages.Count == 2);
                    Assert.Equal(new[] { first, "Oyun bulunamadı!" }, ui.Messages);
                    Assert.False(Ui.Get<ProgressBar>(form, "progressBar1").Visible);
                });
                Assert.Equal(catalog, File.ReadAllBytes(Path.Combine(game.Aa, "catalog.json")));
                Assert.Equal(bundle, File.ReadAllBytes(game.BundlePath));
                Assert.Single(Directory.GetFiles(Path.Combine(game.Aa, "StandaloneWindows64")));
            }
        }

        /// <summary>
        /// Traced through the blob: "m_Crc":  4096 keeps its two spaces and becomes 0 plus three
        /// spaces. The string "yok" is not a number and stays. 12 becomes 0 plus one space, so the
        /// decoded text keeps its length.
        /// </summary>
        [Fact]
        public void CatalogUpdaterZeroesEachCrcInPlace()
        {
            string path = Path.GetTempFileName();
            try
            {
                string blob = "{\"m_Crc\":  4096,\"m_Size\":77}{\"m_Crc\":\"yok\"}{\"m_Crc\":12}";
                File.WriteAllText(path, new JObject { ["m_ExtraDataString"] = Convert.ToBase64String(Encoding.Unicode.GetBytes(blob)) }.ToString());
                Ui.Call(null, "catalogUpdater", path);
                Assert.Equal("{\"m_Crc\":  0   ,\"m_Size\":77}{\"m_Crc\":\"yok\"}{\"m_Crc\":0 }", ExtraData(path));

                // Without m_ExtraDataString the file is left as it was, formatting and all.
                string plain = "{\n  \"m_LocatorId\": \"AddressablesMainContentCatalog\"\n}";
                File.WriteAllText(path, plain);
                Ui.Call(null, "catalogUpdater", path);
                Assert.Equal(plain, File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Only classes 49, 114, 128 and 28 are searched, so the class-1 asset Obj is not found.
        /// Names with a folder path before them or an extension after them still find asset 1.
        /// </summary>
        [Fact]
        public void FindByNameScanMatchesNamesOfTheFourClassesOnly()
        {
            string path = Path.GetTempFileName();
            try
            {
                var assets = new[] { (1, 49, "Text"), (2, 114, "Mono"), (3, 128, "Font"), (4, 28, "Tex"), (5, 1, "Obj"), (6, 128, "Dup"), (7, 49, "Dup") };
                File.WriteAllText(path, new JObject
                {
                    ["UnityVersion"] = "2022.3.0f1",
                    ["Assets"] = new JArray(assets.Select(a => new JObject { ["PathId"] = a.Item1, ["ClassId"] = a.Item2, ["Name"] = a.Item3, ["Data"] = "" }))
                }.ToString());
                var manager = new AssetsManager();
                AssetsFileInstance inst = manager.LoadAssetsFile(path, true);
                long? Find(string name) => ((AssetFileInfo)Ui.Call(null, "FindByNameScan", manager, inst, new[] { name }, "", ""))?.PathId;

                Assert.Equal(1, Find("Text"));
                Assert.Equal(2, Find("Mono"));
                Assert.Equal(3, Find("Font"));
                Assert.Equal(4, Find("Tex"));
                Assert.Null(Find("Obj"));
                Assert.Null(Find("Yok"));
                Assert.Equal(1, Find("Assets\\Resources\\Text"));
                Assert.Equal(1, Find("Text.asset"));
                // Dup exists as a Font (6) and a TextAsset (7), and the TextAsset is expected, so
                // a change in scan order or precedence shows up here.
                Assert.Equal(7, Find("Dup"));
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>Runs InstallPatch on a stand-in game with the given list, as Downloader does.</summary>
        private static void Install(Game game, LinkList links, Ui ui, AssetReplaceInfo[] list, bool isBase64Encoded = false)
        {
            Form1 form = ui.ShowForm(links.Url);
            Ui.Get<TextBox>(form, "dosyakonumu").Text = game.Dir;
            ui.Await(form.InstallPatch("FHUOR2.exe", 409600, false, game.Dir, "FHUOR2_Data", list, isBase64Encoded));
        }

        /// <summary>
        /// Points the item at the test bundle and entry, and borrows the payload of the last
        /// ReplaceList entry, which is STRING's.
        /// </summary>
        private static AssetReplaceInfo Item(string assetName)
        {
            return new AssetReplaceInfo
            {
                AssetName = assetName,
                ResourcesFile = Game.Entry,
                RawDatFile = ReplaceList.Last().RawDatFile,
                Unity3DBundle = Game.Bundle
            };
        }

        /// <summary>
        /// The link list holds "0", "1" and the path ID, and pathIdLineNum 2 picks the third line,
        /// counting from zero. 1004 is replaced, while 999999 is reported as not found, yet the
        /// install still ends with Kuruldu.
        /// </summary>
        [Theory]
        [InlineData("1004", true)]
        [InlineData("999999", false)]
        public void PathIdFromTheLinkListPicksTheAsset(string pathId, bool found)
        {
            using (var game = new Game())
            using (var links = new LinkList("0", "1", pathId))
            {
                AssetReplaceInfo item = Item("STRING");
                item.isReqPathID = true;
                item.pathIdLineNum = 2;
                var before = game.BundleAssets();

                Ui.Run(ui =>
                {
                    Install(game, links, ui, new[] { item });
                    string missing = "STRING bulunamadı (Bundle: " + Game.Bundle + " -> " + Game.Entry + ").";
                    Assert.Equal(found ? new[] { Bekleyin, Kuruldu } : new[] { Bekleyin, missing, Kuruldu }, ui.Messages);
                });

                // 1004 is a GameObject named STRING: a name scan never reaches it, its path ID does.
                var after = game.BundleAssets();
                Assert.Equal(found ? Convert.ToBase64String(Payload(item.RawDatFile)) : (string)before[1004]["Data"], (string)after[1004]["Data"]);
                // Asset 27 keeps its data in both cases: with isReqPathID set, only the path ID
                // selects the asset.
                Assert.Equal((string)before[27]["Data"], (string)after[27]["Data"]);
            }
        }

        /// <summary>
        /// Adds a second entry, CAB-iki, to the same bundle. Both items use STRING's payload, and
        /// each entry must hold it afterwards, so writing one entry must not undo the other.
        /// </summary>
        [Fact]
        public void TwoEntriesOfOneBundleAreBothReplaced()
        {
            using (var game = new Game())
            using (var links = new LinkList("yok"))
            {
                using (var zip = new System.IO.Compression.ZipArchive(File.Open(game.BundlePath, FileMode.Open), System.IO.Compression.ZipArchiveMode.Update))
                using (var writer = new StreamWriter(zip.CreateEntry("CAB-iki").Open()))
                    writer.Write("{\"UnityVersion\":\"2022.3.0f1\",\"Assets\":[{\"PathId\":5,\"ClassId\":49,\"Name\":\"ITEM\",\"Data\":\"b3JpZ2luYWw=\"}]}");
                AssetReplaceInfo second = Item("ITEM");
                second.ResourcesFile = "CAB-iki";

                Ui.Run(ui =>
                {
                    Install(game, links, ui, new[] { Item("STRING"), second });
                    Assert.Equal(new[] { Bekleyin, Kuruldu }, ui.Messages);
                });

                string payload = Convert.ToBase64String(Payload(second.RawDatFile));
                Assert.Equal(payload, (string)game.BundleAssets()[27]["Data"]);
                Assert.Equal(payload, (string)game.BundleAssets("CAB-iki")[5]["Data"]);
            }
        }

        /// <summary>
        /// With an empty Unity3DBundle, ResourcesFile is a loose file in FHUOR2_Data. With
        /// isBase64Encoded, the payload is read as UTF-8 base64 text, trimmed and decoded. Only
        /// ITEM takes the decoded bytes, OTHER keeps its data, and no .Solmevo file is left beside
        /// the file.
        /// </summary>
        [Fact]
        public void LooseAssetsFileIsRewrittenWithTheDecodedPayload()
        {
            using (var game = new Game())
            using (var links = new LinkList("yok"))
            {
                string loose = Path.Combine(game.Dir, "FHUOR2_Data", "resources.assets");
                File.WriteAllText(loose, "{\"UnityVersion\":\"2022.3.0f1\",\"Assets\":[{\"PathId\":5,\"ClassId\":49,\"Name\":\"ITEM\",\"Data\":\"b3JpZ2luYWw=\"},{\"PathId\":6,\"ClassId\":49,\"Name\":\"OTHER\",\"Data\":\"b3JpZ2luYWw=\"}]}");
                AssetReplaceInfo item = ReplaceList.Single(r => r.AssetName == "ITEM");
                item = new AssetReplaceInfo { AssetName = "ITEM", ResourcesFile = "resources.assets", RawDatFile = item.RawDatFile, Unity3DBundle = "" };

                Ui.Run(ui =>
                {
                    Install(game, links, ui, new[] { item }, isBase64Encoded: true);
                    Assert.Equal(new[] { Bekleyin, Kuruldu }, ui.Messages);
                });

                var assets = JObject.Parse(File.ReadAllText(loose))["Assets"];
                byte[] decoded = Convert.FromBase64String(Encoding.UTF8.GetString(Payload(item.RawDatFile)).Trim());
                Assert.Equal(Convert.ToBase64String(decoded), (string)assets[0]["Data"]);
                Assert.Equal("b3JpZ2luYWw=", (string)assets[1]["Data"]);
                Assert.False(File.Exists(loose + ".Solmevo"));
            }
        }

        /// <summary>
        /// A missing bundle or payload ends the install after its message, with no Kuruldu. A
        /// missing entry or asset is reported and the install still finishes. In all four cases
        /// every asset keeps its data.
        /// </summary>
        [Theory]
        [InlineData("bundle", ".bundle bulunamadı => yok.bundle", false)]
        [InlineData("entry", "Bundle içinde 'CAB-yok' bulunamadı (Bundle: " + Game.Bundle + ").", true)]
        [InlineData("asset", "YOK bulunamadı (Bundle: " + Game.Bundle + " -> " + Game.Entry + ").", true)]
        [InlineData("payload", "Embedded Resource bulunamadı. EName => STRING", false)]
        public void InstallReportsWhatIsMissingAndChangesNoAsset(string missing, string message, bool goesOn)
        {
            using (var game = new Game())
            using (var links = new LinkList("yok"))
            {
                AssetReplaceInfo item = Item(missing == "asset" ? "YOK" : "STRING");
                if (missing == "bundle") item.Unity3DBundle = "yok.bundle";
                if (missing == "entry") item.ResourcesFile = "CAB-yok";
                if (missing == "payload") item.RawDatFile = "yok.dat";
                var before = game.BundleAssets();

                Ui.Run(ui =>
                {
                    Install(game, links, ui, new[] { item });
                    Assert.Equal(goesOn ? new[] { Bekleyin, message, Kuruldu } : new[] { Bekleyin, message }, ui.Messages);
                });

                var after = game.BundleAssets();
                Assert.All(before, pair => Assert.Equal((string)pair.Value["Data"], (string)after[pair.Key]["Data"]));
            }
        }
    }
}

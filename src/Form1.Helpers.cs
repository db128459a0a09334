/*
 * Installs translated game files and adjusts the game's data so they load. Downloader2 first
 * checks the chosen folder with oyunKontrol, then copies each manifest resource embedded in this
 * assembly under that folder, renaming the target when a pair in the collection list matches.
 * catalogUpdater rewrites one catalog JSON in place so every checksum value inside its base64 blob
 * reads as zero. FindByNameScan locates a game asset by path ID or name, and fills a per-instance
 * name cache on first use that later calls reuse. Link buttons fetch one line of an online text
 * list by index and open it only if it is an http or https address, and the hover handlers resize
 * icons and button borders.
 */
using AssetsTools.NET;
using AssetsTools.NET.Extra;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DaldaDor
{
    public partial class Form1 : Form
    {
        private void gamepassButton_Click(object sender, EventArgs e)//ikinci sezonu bu üç şekilde indirebiliyorsunuz steam epic games ve xbox game pass
        {
            // Every click gives the same not-supported message, with no check of the folder or
            // files.
            MessageBox.Show("Türkçe yama bu platform için uyumlu değil veya oyun bu platformda bulunmuyor.", "Solmevo Çeviri");
        }
        /// <summary>
        /// Reads the text list at rawUrl line by line and returns the line with zero-based index
        /// lineNumber. For example, lineNumber 2 reads three lines and returns the third. It
        /// returns null when the list has fewer lines or when the download fails, and a failure
        /// also shows a message box.
        /// </summary>
        private async Task<string> GetLinks(string rawUrl, int lineNumber)
        {
            try
            {
                using (var stream = await _httpClient.GetStreamAsync(rawUrl))//linki aldığı alan
                using (var reader = new StreamReader(stream))
                {
                    // The loop runs through lineNumber inclusive, so it stops at the wanted line
                    // without reading the rest of the stream.
                    for (int i = 0; i <= lineNumber; i++)
                    {
                        var line = await reader.ReadLineAsync();
                        if (line == null)
                        {
                            return null;
                        }
                        if (i == lineNumber)
                        {
                            return line;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Link çekme hatası: {ex.Message}");
            }
            return null;
        }

        /// <summary>
        /// Maps bare file names to their full paths across the whole tree, ignoring case. When two
        /// folders hold the same name, the first path enumerated wins and later ones are skipped,
        /// so lookups by name return only one of the duplicates.
        /// </summary>
        private void BuildFileIndex(string rootDir)
        {
            fileIndex = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var path in Directory.EnumerateFiles(rootDir, "*", SearchOption.AllDirectories))
            {
                var name = Path.GetFileName(path);
                if (!fileIndex.ContainsKey(name))
                    fileIndex[name] = path;
            }
        }
        /// <summary>
        /// Returns null both when the name is absent and when BuildFileIndex has not been called
        /// yet.
        /// </summary>
        private string FindFileFromIndex(string fileName)
        {
            if (fileIndex != null && fileIndex.TryGetValue(fileName, out var path))
                return path;
            return null;
        }

        /// <summary>
        /// Zeros every "m_Crc": number inside the base64 m_ExtraDataString of a catalog JSON and
        /// writes the file back. The number is overwritten in place: the first digit becomes 0 and
        /// the other digits become spaces, so the decoded blob keeps its exact byte length.
        /// </summary>
        private static void catalogUpdater(string path)
        {
            // 1) JSON dosyasını oku ve ParseJson
            string jsonText = File.ReadAllText(path);

            JObject root = JObject.Parse(jsonText);

            // 2) m_ExtraDataString alanını al
            string ExtraDataString = root["m_ExtraDataString"]?.ToString();
            // A missing or empty field leaves the file untouched. Nothing is written in that case.
            if (String.IsNullOrEmpty(ExtraDataString))
            {
                return;
            }

            // Base64 -> Byte[] dönüşümü (Decode)
            byte[] binaryData = Convert.FromBase64String(ExtraDataString);

            // 3) Ham veri içinde "m_Crc": alanlarını UTF-16 byte dizisi olarak arıyoruz.
            ReadOnlySpan<byte> pattern = Encoding.Unicode.GetBytes("\"m_Crc\":");
            // Encoding.Unicode is little-endian UTF-16, so each of these is two bytes: the ASCII
            // code followed by a zero byte.
            ReadOnlySpan<byte> sifir = Encoding.Unicode.GetBytes("0");
            ReadOnlySpan<byte> bosluk = Encoding.Unicode.GetBytes(" ");

            

            // 4) o anki binary verinin üzeriinde gezmek ve dizi gibi üzerinden indekslemek için span isimli c# bir tipi ile veriyi span işlenebilir hale getirdik.
            Span<byte> arama = binaryData;
            // arama is a slice of binaryData, and offset is the position of that slice's start in
            // binaryData. It turns slice indexes back into absolute indexes.
            int offset = 0;     // şu anki konum

            while (true)
            {
                // Example: the pattern is 8 characters, or 16 bytes. A first match at slice index
                // 40 moves the slice by 56 bytes and sets offset to 56. A next match at slice
                // index 10 therefore sits at absolute index 66.
                int idx = arama.IndexOf(pattern);
                if (idx == -1) break;

                int veri0 = idx + pattern.Length; // "m_Crc": sonrasındaki değerin başladığı konum
                // Skips UTF-16 spaces two bytes at a time, so a value written as ": 123" is found
                // after its padding.
                for (; veri0 + 1 < arama.Length && arama.Slice(veri0, 2).SequenceEqual(bosluk); veri0 += 2) { }// boşlukları atla
               

                
                int end = veri0;
                // A digit counts only when its high byte is zero, so only ASCII digits encoded as
                // UTF-16 are consumed. The bound end + 1 < arama.Length keeps both bytes in range.
                for (; end + 1 < arama.Length && arama[end] >= '0' && arama[end] <= '9' && (arama[end + 1] == 0); end += 2)
                {
            
                }// UTF-16 rakamların sonuna kadar ilerle

               
                // When no digits follow the key, nothing is written. For example, "m_Crc":12345
                // becomes "m_Crc":0 followed by four spaces.
                if (end > veri0)
                {
                    int outStart = offset + veri0;
                    // ilk karakter
                    binaryData[outStart] = sifir[0];
                    binaryData[outStart + 1] = sifir[1];
                    // kalan sayı karakterleri boşlukla kapla
                    for (int i = outStart + 2; i < (offset + end); i += 2)
                    {
                        binaryData[i] = bosluk[0];
                        binaryData[i + 1] = bosluk[1];
                    }
                }

                // on idx kadar kaydır ve Span'ı sabit tut.
                int move = idx + pattern.Length;
                // Moving past the whole pattern on every match guarantees progress, so the loop
                // ends once no further match exists.
                offset += move;
                arama = arama.Slice(move);
            }

            // 5) Değiştirilmiş dizinin tekrardan encode ile Base64 belgelerine dönüşümü
            string newBase64 = Convert.ToBase64String(binaryData);

            // 6) JSON içindeki m_ExtraDataString yerine yeni Base64 string'imizi yazar.
            root["m_ExtraDataString"] = newBase64;

            // Formatting.None writes the JSON compactly, so the file's original indentation is not
            // kept.
            File.WriteAllText(path, root.ToString(Newtonsoft.Json.Formatting.None));

        }

        /// <summary>
        /// Copies each named manifest resource into the folder in dosyakonumu only after
        /// oyunKontrol accepts the folder, executable name and size. A missing resource or a failed
        /// write shows a message, and the loop moves on to the next resource.
        /// </summary>
        private async void Downloader2(string[] resourceNames, string exeIsmi, int exeboyut, List<(string turkce, string orijinal)> renamePairs)//indirme-unite unpacker ksımı için kodlar
        {//oyun yolunu kontrol ediyor
            if (oyunKontrol(dosyakonumu.Text, exeIsmi, exeboyut))
            {
                Assembly currentAssembly = Assembly.GetExecutingAssembly();

                foreach (string resourceName in resourceNames)
                {
                    string manifestName = "";
                    string cleanedName = "";

                    // For a name with a slash, the whole name minus "DaldaDor." becomes the
                    // relative target path, and the part after the last slash is the manifest
                    // resource name. For example, "DaldaDor.Data/a/b.bundle" gives target
                    // "Data/a/b.bundle" and resource "b.bundle".
                    var lastSlashIndex = resourceName.LastIndexOf('/');
                    if (lastSlashIndex >= 0)
                    {
                        cleanedName = resourceName.Replace("DaldaDor.", "");  // ara yolu temizle
                        manifestName = resourceName.Substring(lastSlashIndex + 1);
                    }
                    else
                    {
                        manifestName = resourceName;
                    }
                    //giden yolu düzenliyor
                    using (Stream stream = currentAssembly.GetManifestResourceStream(manifestName))
                    {
                        if (stream == null) //Dosya kodun içine gömülü mü diye baakıyor bulamazssa uyarı verip devam ediyor tüm mapagerlar vb için yapıyor 
                        {
                            MessageBox.Show("Kaynak bulunamadı: " + manifestName, "Solmevo Çeviri");
                            continue; // Null referans hatası önlemek için 
                        }

                        try
                        {
                            string yeniDosyaYol = "";

                            string cleanedResourceName = manifestName.Replace("DaldaDor.", "");

                            // Nested targets get their folder created first, because FileStream
                            // cannot create missing directories.
                            if (lastSlashIndex >= 0)
                            {
                                yeniDosyaYol = System.IO.Path.Combine(dosyakonumu.Text, cleanedName);

                                string dizin = System.IO.Path.GetDirectoryName(yeniDosyaYol);
                                if (!System.IO.Directory.Exists(dizin))
                                {
                                    System.IO.Directory.CreateDirectory(dizin);
                                }

                            }
                            else
                            {
                                yeniDosyaYol = System.IO.Path.Combine(dosyakonumu.Text, cleanedResourceName);
                            }

                            (string turkce, string orj) line = renamePairs
                            .FirstOrDefault(s => s.orijinal == cleanedResourceName);

                            // A collection pair whose orijinal equals the resource name renames
                            // the target: the orijinal text in the path is replaced with the
                            // turkce text. A default tuple from FirstOrDefault has null fields, so
                            // an unmatched name skips this step.
                            if (!string.IsNullOrEmpty(line.turkce) && !string.IsNullOrEmpty(line.orj) && yeniDosyaYol.Contains(line.orj))
                            {
                                yeniDosyaYol = yeniDosyaYol.Replace(line.orj, line.turkce);
                            }

                            if (System.IO.File.Exists(yeniDosyaYol))
                            {
                                System.IO.File.Delete(yeniDosyaYol);
                            }

                            // The resource stream is copied from its current position, so each
                            // resource is read exactly once.
                            using (var fileStream = new FileStream(yeniDosyaYol, FileMode.Create, FileAccess.Write))
                            {
                                stream.CopyTo(fileStream);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception during path building or writing lands here and is
                            // shown with the access-denied text.
                            System.Windows.Forms.MessageBox.Show(
                                "Erişim reddedildi. Bu hatayı almaya devam ediyorsanız discorddan ulaşın. Hata: " + ex.Message, "Solmevo Çeviri"
                            );
                        }



                    }
                }
            }
            else
            {
                // The 1 or 2 prefix depends on the oyunYok field.
                string s = oyunYok ? "1: Oyun bulunamadı!" : "2: Oyun bulunamadı!";
                MessageBox.Show(s, "Solmevo Çeviri");
            }
        }

        /// <summary>
        /// With a numeric pathId, it looks up that one asset and returns it, or returns null
        /// when the ID is unknown or reading its fields throws. Even when m_Name does not match
        /// assetName, it still reaches the final return info. Without an ID, it matches the
        /// normalized names against a cache keyed by m_Name and by m_Name plus ".asset".
        /// </summary>
        private static AssetFileInfo FindByNameScan(
            AssetsManager am,
            AssetsFileInstance inst,
            IEnumerable<string> names, string pathId, string assetName)
        {
            // 1) Hash girilmişse: direkt AssetInfo'yu çek, kimlik için m_Name'i doğrula
            if (!string.IsNullOrEmpty(pathId) && long.TryParse(pathId, out var idHash))
            {
                var info = inst.file.GetAssetInfo(idHash); // AssetFileInfo veya null döner
                if (info == null) return null;

                try
                {
                    var baseField = am.GetBaseField(inst, info);
                    if (HasField(baseField, "m_Name"))
                    {
                        var nm = Normalize(baseField["m_Name"].AsString);
                        var nmText = Normalize(assetName);
                        if (string.Equals(nm, nmText, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(nm + ".asset", nmText, StringComparison.OrdinalIgnoreCase))
                            return info;
                    }
                }
                catch
                {
                    return null;

                } // m_Name olmayabilir; ID ile kesin olduğu için yine info dönüyoruz
                return info;
            }

            // 2) Hash yoksa: isim eşleşmesi taraması (Normalize ile 'Assets/Resources/' prefix'ini kırp)
            var cache = _nameCache.GetOrCreateValue(inst);
            if (cache.Count == 0)
            {
                var classIds = new[]
                {
                    AssetClassID.TextAsset, AssetClassID.MonoBehaviour, AssetClassID.Font, AssetClassID.Texture2D
                };

                // Only text, script, font and texture assets are scanned. Names from other classes
                // never match.
                foreach (var classId in classIds)
                {
                    foreach (var info in inst.file.GetAssetsOfType(classId)) // enum ile filtreli taraıma 
                    {
                        try
                        {
                            var baseField = am.GetBaseField(inst, info); // hızlı m_Name için 
                            if (!HasField(baseField, "m_Name"))
                                continue;
                            var nm = Normalize(baseField["m_Name"].AsString);
                            // With duplicate names across assets, the first one scanned, in this
                            // class order, keeps the key.
                            if (!string.IsNullOrEmpty(nm) && !cache.ContainsKey(nm))
                                cache[nm] = info;
                            var nmWithExt = nm + ".asset";
                            if (!string.IsNullOrEmpty(nm) && !cache.ContainsKey(nmWithExt))
                                cache[nmWithExt] = info;
                        }
                        catch
                        {
                        } // tek assetin bozuk okunması genel arama yaparken tüm aramayı düşürmesin diye
                    }
                }
            }

            // 3) Aranan isimleri normalize edip önbellekte ara
            var set = new HashSet<string>(names.Select(Normalize), StringComparer.OrdinalIgnoreCase);
            // The set drops duplicates and ignores case. Its iteration order is not fixed, so when
            // several names hit different assets, the one returned is not defined.
            if (set.Count == 0) return null;

            foreach (var key in set)
            {
                if (cache.TryGetValue(key, out var info))
                    return info;
            }

            return null;
        }

        /// <summary>
        /// Reports a field as absent whenever the indexer throws, so callers can read m_Name
        /// without a try of their own.
        /// </summary>
        private static bool HasField(AssetTypeValueField root, string name)
        {
            try
            {
                var _ = root[name]; // AsString/AsByteArray vs için önce key var mı diye kontrol 
                return true;
            }
            catch
            {
                return false;
            }
        }


        private static string Normalize(string s)
        {
            if (s == null)
                return string.Empty;
            s = s.Replace('\\', '/').Trim();
            if (s.StartsWith("Assets/Resources/", StringComparison.OrdinalIgnoreCase))
                s = s.Substring("Assets/Resources/".Length);
            return s;
        }

        private void discordlogo_MouseEnter(object sender, EventArgs e)
        {
            // Hovered icons grow from 48 to 50 pixels.
            discordlogo.Size = new Size(50, 50);
        }

        private void youtubelogo_MouseEnter(object sender, EventArgs e)
        {
            youtubelogo.Size = new Size(50, 50);
        }

        private void youtubelogo_MouseLeave(object sender, EventArgs e)
        {
            youtubelogo.Size = new Size(48, 48);
        }

        private void sitelogo_MouseEnter(object sender, EventArgs e)
        {
            sitelogo.Size = new Size(50, 50);
        }

        /// <summary>
        /// This icon and the site icon have no leave handler. Entering this background area is what
        /// shrinks them back to 48.
        /// </summary>
        private void altkaplama_MouseEnter(object sender, EventArgs e)
        {
            this.discordlogo.Size = new Size(48, 48);
            this.sitelogo.Size = new Size(48, 48);
        }

        private void steamButton_MouseEnter(object sender, EventArgs e)
        {
            this.steamButton.FlatAppearance.BorderSize = 1;
            // A transparent fore color on hover hides the caption text and leaves the border
            // visible. Leaving restores the gray text and removes the border.
            this.steamButton.ForeColor = Color.Transparent;
        }

        private void steamButton_MouseLeave(object sender, EventArgs e)
        {
            this.steamButton.FlatAppearance.BorderSize = 0;
            this.steamButton.ForeColor = Color.Gray;
        }

        private void epicButton_MouseEnter(object sender, EventArgs e)
        {
            this.epicButton.FlatAppearance.BorderSize = 1;
            this.epicButton.ForeColor = Color.Transparent;
        }

        private void epicButton_MouseLeave(object sender, EventArgs e)
        {
            this.epicButton.FlatAppearance.BorderSize = 0;
            this.epicButton.ForeColor = Color.Gray;
        }

        private void gamepassButton_MouseEnter(object sender, EventArgs e)
        {
            this.gamepassButton.FlatAppearance.BorderSize = 1;
            this.gamepassButton.ForeColor = Color.Transparent;
        }

        private void gamepassButton_MouseLeave(object sender, EventArgs e)
        {
            this.gamepassButton.FlatAppearance.BorderSize = 0;
            this.gamepassButton.ForeColor = Color.Gray;
        }

        private async void discordlogo_Click(object sender, EventArgs e)
        {
            // Index 0 of the online list holds this icon's link. The other icons use 1, 2 and 4,
            // so list order must match these indexes.
            string link = await GetLinks(linkUrl, 0);
            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                // UseShellExecute lets the system's default handler open the web address.
                Process.Start(new ProcessStartInfo { FileName = link, UseShellExecute = true });
            }

        }

        private async void youtubelogo_Click(object sender, EventArgs e)
        {
            string link = await GetLinks(linkUrl, 1);
            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                Process.Start(new ProcessStartInfo { FileName = link, UseShellExecute = true });
            }

        }

        private async void sitelogo_Click(object sender, EventArgs e)
        {
            string link = await GetLinks(linkUrl, 2);
            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                Process.Start(new ProcessStartInfo { FileName = link, UseShellExecute = true });
            }
        }
        private async void sponsorPictureBox_Click(object sender, EventArgs e)
        {
            // Index 3 of the list is the sponsor image that Form1_Load shows; a click opens 4.
            string link = await GetLinks(linkUrl, 4);
            if (!string.IsNullOrEmpty(link) && IsWebLink(link))
            {
                Process.Start(new ProcessStartInfo { FileName = link, UseShellExecute = true });
            }

        }
    }
}

/*
 * Stand-in for the AssetsTools.NET library (not served by NuGet here), with only the members that
 * Form1 calls. It reads and writes a plain stand-in of Unity's files, not Unity's real format:
 * an assets file is JSON, {"UnityVersion":"...","Assets":[{"PathId":1,"ClassId":49,"Name":"...",
 * "Data":"<base64>"}]}, and a bundle is a ZIP archive whose entries are assets files under their
 * names. A ContentReplacerFromBuffer set on an asset becomes its Data when the file is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AssetsTools.NET
{
    /// <summary>Unity's class numbers of the asset types that are looked up.</summary>
    public enum AssetClassID
    {
        Texture2D = 28,
        TextAsset = 49,
        MonoBehaviour = 114,
        Font = 128
    }

    public class AssetFileInfo
    {
        public long PathId { get; set; }
        public int ClassId { get; set; }
        public string Name { get; set; }
        public byte[] Data { get; set; }

        [JsonIgnore]
        public ContentReplacerFromBuffer Replacer { get; set; }
    }

    public class ContentReplacerFromBuffer
    {
        internal readonly byte[] Buffer;

        public ContentReplacerFromBuffer(byte[] buffer)
        {
            Buffer = buffer;
        }
    }

    public class AssetsFileMetadata
    {
        public string UnityVersion;
    }

    public class AssetsFile
    {
        public AssetsFileMetadata Metadata { get; }
        private readonly List<AssetFileInfo> assets;

        internal AssetsFile(byte[] bytes)
        {
            JObject json = JObject.Parse(Encoding.UTF8.GetString(bytes));
            Metadata = new AssetsFileMetadata { UnityVersion = (string)json["UnityVersion"] };
            assets = json["Assets"].ToObject<List<AssetFileInfo>>();
        }

        public AssetFileInfo GetAssetInfo(long pathId)
        {
            return assets.FirstOrDefault(a => a.PathId == pathId);
        }

        public IEnumerable<AssetFileInfo> GetAssetsOfType(AssetClassID classId)
        {
            return assets.Where(a => a.ClassId == (int)classId);
        }

        /// <summary>The file's bytes with every replacer applied.</summary>
        internal byte[] ToBytes()
        {
            foreach (AssetFileInfo asset in assets.Where(a => a.Replacer != null))
                asset.Data = asset.Replacer.Buffer;
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Metadata.UnityVersion, Assets = assets }));
        }

        public void Write(AssetsFileWriter writer, long filePos)
        {
            writer.Write(ToBytes());
        }

        /// <summary>
        /// Empty in this stub, whereas the library's Close closes the reader stream the file was
        /// loaded from.
        /// </summary>
        public void Close()
        {
        }
    }

    public class AssetBundleDirectoryInfo
    {
        public string Name;
        internal byte[] Data;
        private AssetsFile newData;

        public void SetNewData(AssetsFile assetsFile)
        {
            newData = assetsFile;
        }

        internal byte[] CurrentData => newData != null ? newData.ToBytes() : Data;
    }

    public class AssetBundleBlockAndDirInfo
    {
        public AssetBundleDirectoryInfo[] DirectoryInfos;
    }

    public class AssetBundleFile
    {
        private readonly AssetBundleBlockAndDirInfo blockAndDirInfo = new AssetBundleBlockAndDirInfo();
        private bool closed;

        /// <summary>Like the library's reader, a closed bundle can no longer be read.</summary>
        public AssetBundleBlockAndDirInfo BlockAndDirInfo => closed ? throw new ObjectDisposedException("AssetBundleFile") : blockAndDirInfo;

        internal AssetBundleFile(string path)
        {
            using (var zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read))
            {
                blockAndDirInfo.DirectoryInfos = zip.Entries.Select(entry =>
                {
                    using (Stream stream = entry.Open())
                    using (var ms = new MemoryStream())
                    {
                        stream.CopyTo(ms);
                        return new AssetBundleDirectoryInfo { Name = entry.FullName, Data = ms.ToArray() };
                    }
                }).ToArray();
            }
        }

        public List<string> GetAllFileNames()
        {
            return BlockAndDirInfo.DirectoryInfos.Select(d => d.Name).ToList();
        }

        public void Write(AssetsFileWriter writer, long filePos)
        {
            using (var zip = new ZipArchive(writer.BaseStream, ZipArchiveMode.Create, true))
            {
                foreach (AssetBundleDirectoryInfo dir in BlockAndDirInfo.DirectoryInfos)
                {
                    byte[] data = dir.CurrentData;
                    using (Stream stream = zip.CreateEntry(dir.Name).Open())
                        stream.Write(data, 0, data.Length);
                }
            }
        }

        public void Close()
        {
            closed = true;
        }
    }

    public class AssetsFileWriter : BinaryWriter
    {
        public AssetsFileWriter(string path) : base(File.Create(path))
        {
        }
    }

    /// <summary>An asset's field tree: here the base field holds m_Name when the asset has one.</summary>
    public class AssetTypeValueField
    {
        private readonly Dictionary<string, AssetTypeValueField> children = new Dictionary<string, AssetTypeValueField>();

        public string AsString { get; }

        internal AssetTypeValueField(string value)
        {
            AsString = value;
        }

        internal void Add(string name, AssetTypeValueField field)
        {
            children[name] = field;
        }

        /// <summary>
        /// A name that is not a child throws KeyNotFoundException in this stub; the library's
        /// indexer instead returns a dummy field whose IsDummy is true.
        /// </summary>
        public AssetTypeValueField this[string name]
        {
            get
            {
                if (!children.TryGetValue(name, out AssetTypeValueField field))
                    throw new KeyNotFoundException("No field named " + name);
                return field;
            }
        }
    }
}

namespace AssetsTools.NET.Extra
{
    public class AssetsFileInstance
    {
        public AssetsFile file;
    }

    public class BundleFileInstance
    {
        public AssetBundleFile file;
    }

    public class AssetsManager
    {
        private byte[] classPackage;
        /// <summary>As in the library, a bundle loaded again by the same path gets the loaded instance.</summary>
        private readonly Dictionary<string, BundleFileInstance> bundles = new Dictionary<string, BundleFileInstance>(StringComparer.OrdinalIgnoreCase);

        public void LoadClassPackage(Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                classPackage = ms.ToArray();
            }
        }

        /// <summary>
        /// Only checks that a package was loaded and returns nothing; the library picks the class
        /// database for the version from the package and returns it.
        /// </summary>
        public void LoadClassDatabaseFromPackage(string unityVersion)
        {
            if (classPackage == null)
                throw new InvalidOperationException("No class package is loaded for " + unityVersion);
        }

        public BundleFileInstance LoadBundleFile(string path, bool unpackIfPacked)
        {
            path = Path.GetFullPath(path);
            if (!bundles.TryGetValue(path, out BundleFileInstance bundle))
                bundles[path] = bundle = new BundleFileInstance { file = new AssetBundleFile(path) };
            return bundle;
        }

        public void UnloadBundleFile(BundleFileInstance bundle)
        {
            bundle.file.Close();
            foreach (string path in bundles.Where(pair => pair.Value == bundle).Select(pair => pair.Key).ToList())
                bundles.Remove(path);
        }

        /// <summary>
        /// Ignores loadDeps and builds a new instance on every call from the bytes read out of the
        /// ZIP. The library instead caches the loaded instance per bundle entry and loads
        /// dependencies when asked.
        /// </summary>
        public AssetsFileInstance LoadAssetsFileFromBundle(BundleFileInstance bundle, int index, bool loadDeps)
        {
            return new AssetsFileInstance { file = new AssetsFile(bundle.file.BlockAndDirInfo.DirectoryInfos[index].Data) };
        }

        public AssetsFileInstance LoadAssetsFile(string path, bool loadDeps)
        {
            return new AssetsFileInstance { file = new AssetsFile(File.ReadAllBytes(path)) };
        }

        /// <summary>
        /// Gives only m_Name, where the library reads the asset's whole field tree from its type
        /// tree or class database.
        /// </summary>
        public AssetTypeValueField GetBaseField(AssetsFileInstance inst, AssetFileInfo info)
        {
            var baseField = new AssetTypeValueField(null);
            if (info.Name != null)
                baseField.Add("m_Name", new AssetTypeValueField(info.Name));
            return baseField;
        }

        public void UnloadAll(bool unloadClassData)
        {
            foreach (BundleFileInstance bundle in bundles.Values.ToList())
                UnloadBundleFile(bundle);
            if (unloadClassData)
                classPackage = null;
        }
    }
}

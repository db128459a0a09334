/*
 * Holds the fixed table of assets the patch replaces, plus static state shared by every Form1.
 * Each ReplaceList entry names an asset, the bundle file it lives in, the entry inside that bundle
 * (ResourcesFile) and the embedded .dat resource whose bytes replace it. The install tests look
 * that resource up as "DaldaDor." + RawDatFile in Form1's assembly, and they expect each named
 * TextAsset in the bundle to end up holding exactly those bytes. All fields here are static, so
 * their values outlive any one form and are seen by every instance in the process.
 */
using AssetsTools.NET;
using System.Net.Http;
using System.Collections.Generic;
using System.Windows.Forms;
using AssetsTools.NET.Extra;
using System.Runtime.CompilerServices;

namespace DaldaDor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// One client shared by every Form1 in the process and created with the class; it carries
        /// no per-form settings, so anything set on it affects all forms at once.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// Twenty-seven entries, each with the same ResourcesFile and Unity3DBundle, so the whole
        /// patch lands in one entry of one bundle. readonly fixes only the array reference: the
        /// elements and their properties can still be changed, and any change is seen by every
        /// later install in the process. The tests depend on the contents and the order: they
        /// expect exactly 27 matching TextAssets in the game's bundle, and they borrow the last
        /// entry's RawDatFile (STRING) as the payload for items they build, so adding, removing or
        /// reordering entries changes what they check.
        /// </summary>
        private static readonly AssetReplaceInfo[] ReplaceList = new[]
{
    new AssetReplaceInfo
    {
        // AssetName is matched against an asset's name in entry ResourcesFile of bundle
        // Unity3DBundle. RawDatFile is AssetName, a hyphen, ResourcesFile, a hyphen, then a signed
        // number, so entries with a negative number show a double hyphen (ALBUM-CAB-…--1497…). In
        // the install tests, a RawDatFile with no matching embedded resource stops the install
        // with "Embedded Resource bulunamadı", and a missing bundle stops it too. A missing entry
        // or asset is reported, and the install still finishes.
        AssetName = "ACHIEVEMENT",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "ACHIEVEMENT-CAB-1116cdd59321d78a840f0c8e413e96d5--1291143131586694246.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"
    },
    new AssetReplaceInfo
    {
        AssetName = "ALBUM",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "ALBUM-CAB-1116cdd59321d78a840f0c8e413e96d5--1497190050054237162.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER-CAB-1116cdd59321d78a840f0c8e413e96d5-4834672067826540125.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER01_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER01_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5--6158154542406564110.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER02_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER02_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5-8237878039359367102.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER03_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER03_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5--1840220638880577332.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER04_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER04_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5-5947730997898935256.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER05_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER05_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5-853967113085157628.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER06_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER06_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5--6270165239902068849.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER07_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER07_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5-5596103162033900079.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER08_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER08_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5--5554566205356908160.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
new AssetReplaceInfo
    {
        AssetName = "CHAPTER09_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER09_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5-6223771442518567427.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER10_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER10_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5--1223887178230010763.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER11_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER11_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5-6350679622857837127.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER12_SEQ",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER12_SEQ-CAB-1116cdd59321d78a840f0c8e413e96d5-2142124524930657289.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHAPTER_REWARD",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHAPTER_REWARD-CAB-1116cdd59321d78a840f0c8e413e96d5--4670463337648950489.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "CHARACTER",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "CHARACTER-CAB-1116cdd59321d78a840f0c8e413e96d5--807092526363784055.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "ENDING",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "ENDING-CAB-1116cdd59321d78a840f0c8e413e96d5--395278513582213892.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "ENDING_CREDIT",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "ENDING_CREDIT-CAB-1116cdd59321d78a840f0c8e413e96d5--6957653490536846573.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "EPISODE_REWARD",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "EPISODE_REWARD-CAB-1116cdd59321d78a840f0c8e413e96d5--2837920364748325317.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "ITEM",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "ITEM-CAB-1116cdd59321d78a840f0c8e413e96d5-7663125007664782267.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "OBJECT",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "OBJECT-CAB-1116cdd59321d78a840f0c8e413e96d5--4971056890871177363.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "OBJECT41500_POSITION",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "OBJECT41500_POSITION-CAB-1116cdd59321d78a840f0c8e413e96d5-6816239099917565311.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "OBJECT41510_POSITION",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "OBJECT41510_POSITION-CAB-1116cdd59321d78a840f0c8e413e96d5-4774513035270579424.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "RANKING",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "RANKING-CAB-1116cdd59321d78a840f0c8e413e96d5--4304902933037338646.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "SELECT_EPISODE",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "SELECT_EPISODE-CAB-1116cdd59321d78a840f0c8e413e96d5-1121048614539419501.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    },
    new AssetReplaceInfo
    {
        AssetName = "STRING",
        ResourcesFile = "CAB-1116cdd59321d78a840f0c8e413e96d5",
        RawDatFile = "STRING-CAB-1116cdd59321d78a840f0c8e413e96d5-2650705178640312997.dat",
        Unity3DBundle = "scripts__57375c49e701be84ccacead7f68cc534.bundle"

    }
};

        /// <summary>
        /// Maps an AssetsFileInstance to a name-to-asset dictionary. ConditionalWeakTable holds its
        /// keys weakly, so each dictionary lives only as long as the instance it belongs to. Keys
        /// are compared by reference, so a different instance of the same file gets an entry of its
        /// own. The table is thread-safe for its own operations, but the Dictionary inside it is
        /// not.
        /// </summary>
        private static readonly ConditionalWeakTable<AssetsFileInstance, Dictionary<string, AssetFileInfo>> _nameCache
    = new ConditionalWeakTable<AssetsFileInstance, Dictionary<string, AssetFileInfo>>();

        /// <summary>
        /// Starts true and, being static, keeps whatever value a run leaves for any later form in
        /// the same process.
        /// </summary>
        private static bool oyunYok = true;
        /// <summary>
        /// Static like the flag above, so one list is shared by every form and keeps its pairs
        /// across installs in the process.
        /// </summary>
        private static List<(string, string)> renamePairs = new List<(string, string)>();
    }
}

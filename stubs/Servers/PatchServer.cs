// Stand-in for the patch server (asset_bundle_url of common/GetUrl.do, the downloads that
// AssetBundleData and AssetBundleDownload fetch): the file list AssetBundleFiles.dat and, for each
// file in it, its content under patch/ (built into this program) or else a small placeholder in
// place of the bundle, whose MD5 the list gives. Downloads are counted.
using System.Security.Cryptography;
using System.Text;

namespace Servers;

public sealed partial class StandInServer
{
    /// <summary>The patch server's path below BaseUrl (the asset_bundle_url the game server hands out).</summary>
    public const string PatchPath = "/assets/";

    /// <summary>The version line of the file list.</summary>
    public const string PatchVersion = "1.0.0";

    /// <summary>type, file, ext, path, category, tags: the files listed.</summary>
    static readonly string[][] PatchFiles =
    {
        new[] { "rawdata", "define", "txt", "Assets/Download/Tables/", "const", "const" },
        new[] { "assetbundle", "common_ui", "prefab", "Assets/Download/Prefabs/Common/", "common", "common" },
        new[] { "assetbundle", "Localization_AssetBundle", "txt", "Assets/Download/Data/", "common", "common" },
        new[] { "rawdata", "tutorial_text", "txt", "Assets/Download/Tables/", "tutorial", "tutorial_data" },
        new[] { "assetbundle", "map_common", "prefab", "Assets/Download/Prefabs/Map/", "map", "map" },
        new[] { "assetbundle", "map_first", "prefab", "Assets/Download/Prefabs/Map/", "map_first", "map" },
        new[] { "assetbundle", "map_01", "prefab", "Assets/Download/Prefabs/Models/Map/", "map_first", "map" },
        new[] { "assetbundle", "map_second", "prefab", "Assets/Download/Prefabs/Map/", "map_second", "map" },
        new[] { "assetbundle", "map_event_01", "prefab", "Assets/Download/Prefabs/Models/Map/", "map_event", "map" },
        new[] { "assetbundle", "map_travel_01", "prefab", "Assets/Download/Prefabs/Models/Map/", "map_special", "map" },
        new[] { "assetbundle", "_op_data_", "prefab", "Assets/Download/Prefabs/Models/Opening/", "opening", "tutorial_data" },
        new[] { "assetbundle", "UserData_RTS1", "json", "Assets/Download/Data/Tutorial/", "tutorial", "tutorial_data" },
        new[] { "assetbundle", "UserData_Map1", "json", "Assets/Download/Data/Tutorial/", "tutorial", "tutorial_data" },
        new[] { "assetbundle", "UserData_RTS2", "json", "Assets/Download/Data/Tutorial/", "tutorial", "tutorial_data" },
        new[] { "assetbundle", "UserData_Map2", "json", "Assets/Download/Data/Tutorial/", "tutorial", "tutorial_data" },
        new[] { "assetbundle", "UserData_Sim1", "json", "Assets/Download/Data/Tutorial/", "tutorial", "tutorial_data" },
        new[] { "assetbundle", "eff_collect_coin_homeport", "prefab", "Assets/Download/Prefabs/Effects/", "sim", "sim" },
        new[] { "assetbundle", "eff_collect_food_homeport", "prefab", "Assets/Download/Prefabs/Effects/", "sim", "sim" },
        new[] { "assetbundle", "gvg_map_a", "prefab", "Assets/Download/Prefabs/Models/GvG/", "gvg", "gvg" },
        new[] { "assetbundle", "gvg_map_b", "prefab", "Assets/Download/Prefabs/Models/GvG/", "gvg", "gvg" },
    };

    /// <summary>Path (below PatchPath) of each file fetched, in order.</summary>
    public readonly List<string> PatchDownloads = new List<string>();

    void AddPatchRoutes()
    {
        var list = new StringBuilder(PatchVersion + "\n");
        foreach (string[] f in PatchFiles)
        {
            string name = f[3] + f[1] + "." + f[2] + (f[0] == "rawdata" ? "" : ".unity3d");
            using var stream = typeof(StandInServer).Assembly.GetManifestResourceStream("Servers.patch." + (f[3] + f[1] + "." + f[2]).Replace('/', '.'));
            string content = (stream != null) ? new StreamReader(stream).ReadToEnd() : "placeholder " + name;
            string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(content))).ToLowerInvariant();
            list.Append(string.Join("|", f[0], f[1], f[2], f[3], f[4], md5, "0", f[5], Encoding.UTF8.GetByteCount(content))).Append('\n');
            routes[PatchPath + name] = form =>
            {
                PatchDownloads.Add(name);
                return content;
            };
        }
        string text = list.ToString();
        routes[PatchPath + "AssetBundleFiles.dat"] = form => text;
    }
}

/*
 * Resolves asset paths in two ways. A path under "Assets/Resources/" is trimmed to the relative,
 * extension-less name that Resources.Load expects. Any other path goes to AssetBundleData for
 * Load, or is prefixed with the ABD load directory for GetRawFilePath. NeedDownloadData currently
 * returns true, so non-Resources paths always take the download branch. Instantiate builds on Load
 * and returns null when nothing loaded.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// resourceを実行場所によって開く場所を逆転する。
/// Resourcesディレクトリがあるディレクトリに相対パス
/// エディタの場合はresourcesをasertbundle
/// </summary>
public class ResourceLoader
{
    private const string resourcePath_ = "Assets/Resources/";

    public static bool NeedDownloadData
    {
        get
        {
            //Force使わないときはUnityしか必要ないのでUnity固定
            return true;
        }
    }
    /// <summary>
    /// True only for paths outside Assets/Resources/, because NeedDownloadData is true.
    /// </summary>
    public static bool IsAssetBundle(string file)
    {
        if (!file.StartsWith(resourcePath_) && NeedDownloadData)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// アセットをロードする
    /// </summary>
    /// <returns>ロードしたアセット</returns>
    /// <param name="file">ロードするファイルのパス</param>
    public static Object Load(string file)
    {
        if (file.StartsWith(resourcePath_))
        {
            //ここに来るということはResourcesからのロードなので、Resources.Loadでロードする
            string folderName = Path.GetDirectoryName(file);
            // The directory name has no trailing slash, so a file directly in Resources gives
            // "Assets/Resources", one character shorter than the prefix, and folderPath becomes
            // empty. "Assets/Resources/ui/icon.png" gives folderPath "ui" and loadPath "ui/icon".
            string folderPath = (string.IsNullOrEmpty(folderName) || folderName.Length <= resourcePath_.Length) ? string.Empty : folderName.Substring(resourcePath_.Length);
            string fileName = Path.GetFileNameWithoutExtension(file);
            string loadPath = (0 < folderPath.Length) ? folderPath + "/" + fileName : fileName;
            return Resources.Load(loadPath, typeof(Object));
        }

        if (!NeedDownloadData) return null;

        // AssetBundle 対応の為、AssetBundleData を通すように変更
        return AssetBundleData.Load(file);
    }

    /// <summary>
    /// アセットをインスタンス化する
    /// </summary>
    /// <returns>インスタンス化したアセット</returns>
    /// <param name="file">ロードするファイルのパス</param>
    public static Object Instantiate(string file)
    {
        Object loadedObject = Load(file);
        if (loadedObject == null)
        {
            return null;
        }
        // Returns a clone of the loaded asset rather than the loaded object itself.
        return Object.Instantiate(loadedObject);
    }

    public static string GetRawFilePath(string path)
    {
        string fileName = string.Empty;
        if (path.StartsWith(resourcePath_))
        {
            // 拡張子を取り除いた名前を取得
            fileName = Path.GetFileNameWithoutExtension(path);

            // Resources.Load で使用する名前を取得して返す
            string folderName = Path.GetDirectoryName(path);
            // Uses the same trimming as Load, so the result matches the name Load passes to
            // Resources.Load.
            string folderPath = (string.IsNullOrEmpty(folderName) || folderName.Length <= resourcePath_.Length) ? string.Empty : folderName.Substring(resourcePath_.Length);
            if (0 < folderPath.Length)
            {
                return folderPath + "/" + fileName;
            }
            else
            {
                return fileName;
            }
        }
        if (!NeedDownloadData)
        {
            fileName = Application.dataPath + "/../" + path;
            return fileName;
        }
        else
        {
            // The path is appended unchanged, with no separator added here.
            fileName = ABD.GetFileLoadPath() + path;
            return fileName;
        }
    }
}

/*
 * Downloads a remote file list that describes asset bundles, parses it into the shared ABD
 * catalogues, and then manages loading, reference-counted unloading and caching of those bundles.
 * The download runs as a chain of steps that Update drives through m_Proc. StartSequence arms
 * Init, and each step passes the next one to CheckNextSequece, which ends the chain and calls the
 * error callback as soon as m_Exception is set. The list is fetched with WWW, gunzipped into
 * m_text when needed, and parsed line by line into PackData tables. Local version records are then
 * merged into ABD.FileMD5 and ABD.FileRevision before a coroutine carries on. The static members
 * act on DownloadData entries looked up in ABD's dictionaries: callers load or instantiate assets,
 * then release them either at once with Unload or deferred through AddUnload and UnloadExec, and
 * zero-reference bundles may be parked in a cache list until purged.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using Ionic.Zlib;
using MovementEffect;
using Dict = System.Collections.Generic.Dictionary<string, System.Object>;

public partial class AssetBundleData : MonoBehaviour
{
    public AssetBundleData()
    {
    }

    #region instance
    /// <summary>
    /// Set once by the first Awake; later components of this type leave it unchanged.
    /// </summary>
    static AssetBundleData m_Instance = null;
    public static AssetBundleData Instance { get { return m_Instance; } }
    #endregion

    //----------------------------------------------------------
    #region definition_member
    const float CONNECT_TIME_OUT_TIME = 15f;
    #endregion

    //=======================================================
    #region definition_class
    public class VersionMismatchException : Exception
    {
        public VersionMismatchException(string msg) : base(msg)
        {
        }
    }

    /// <summary>
    /// Pairs a revision string with a file name; filename gets ".txt" appended while org_filename
    /// keeps the name as passed, e.g. ("3", "list") gives filename "list.txt" and org_filename
    /// "list".
    /// </summary>
    public class PackText
    {
        public string revision;
        public string filename;
        public string org_filename;

        public PackText(string revision, string filename)
        {
            this.revision = revision;
            this.org_filename = filename;
            this.filename = filename + ".txt";
        }
    }

    /// <summary>
    /// m_Proc.Func holds the current step of the download sequence, which Update runs through
    /// m_Proc.Execute; within the sequence only CheckNextSequece moves it on or clears it.
    /// </summary>
    private Procedure m_Proc = new Procedure();
    private System.Action m_CompleteDelegate;
    private System.Action<Exception> m_ErrorDelegate;
    /// <summary>
    /// Seconds since the request last reported progress, not since it started; DownloadWait resets
    /// it whenever Progress grows.
    /// </summary>
    private float m_Timer;
    /// <summary>
    /// Set by any step that fails; CheckNextSequece checks it before advancing, so a single failure
    /// ends the whole chain.
    /// </summary>
    private Exception m_Exception;
    private WWW m_WWW;
    /// <summary>
    /// Highest progress value seen from the current request, between 0 and 1; it is reset to 0 when
    /// a new request starts and never goes down during that request.
    /// </summary>
    public float Progress;
    private string m_Version;
    public bool isUseProxy;

    /// <summary>
    /// Holds the raw or decompressed file list from WriteFile until ReadText has parsed it, then is
    /// released.
    /// </summary>
    private byte[] m_text;
    /// <summary>
    /// Stores both callbacks and arms Init as the first step, so the work starts from Update rather
    /// than inside this call; calling it again replaces the callbacks and restarts from Init.
    /// </summary>
    public void StartSequence(System.Action complete_dlgt, System.Action<Exception> error_dlgt)
    {
        m_CompleteDelegate = complete_dlgt;
        m_ErrorDelegate = error_dlgt;

        m_Proc.Func = Init;
    }

    void Start()
    {

    }

    /// <summary>
    /// 更新する
    /// </summary>
    void Update()
    {
        // Runs whichever step m_Proc.Func currently holds, so the sequence advances by one step
        // per call at most.
        m_Proc.Execute();
    }

    /// <summary>
    /// 終了時に行う
    /// </summary>
    void OnDestroy()
    {
        // Releases every bundle tracked in ABD.Data and empties the cache list, because those
        // entries are static and outlive this component.
        UnloadAll();
    }

    void Awake()
    {
        // Keeps the first instance as Instance; a second component still runs but cannot be
        // reached through Instance.
        if (m_Instance != null) return;
        m_Instance = this;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    void Init()
    {
        ClearRequest();
        IsComplete = false;
        m_Timer = 0f;
        m_Exception = null;
        m_Version = BundleInfo.GetBuildVersion();
       
        // A failure to create the download folder is only recorded here; CheckNextSequece at the
        // end of this step then reports it and stops the chain.
        if (!Directory.Exists(ABD.GetAssetDownloadPath()))
        {
            try
            {
                Directory.CreateDirectory(ABD.GetAssetDownloadPath());
            }
            catch (IOException ioe)
            {
                m_Exception = new AssetBundleDownloadException(ioe.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
            }
        }

        // While the UNITY5_READY preference is 0 or missing, previously downloaded data and the
        // DOWNLOAD_CONFIRM_NO_MORE preference are removed and the flag is set to 1, so later
        // starts skip this block.
        if (PlayerPrefs.GetInt("UNITY5_READY", 0) == 0)
        {
            DeleteFolder();
            PlayerPrefs.DeleteKey("DOWNLOAD_CONFIRM_NO_MORE");
            PlayerPrefs.SetInt("UNITY5_READY", 1);
        }

        CheckNextSequece(DownloadInit);
    }

    /// <summary>
    /// ファイルリストのダウンロード開始
    /// </summary>
    private void DownloadInit()
    {
        if (!ABD.PATCH_SERVER_URL.StartsWith("http://"))
        {
            // Not set yet (get_url has not answered): asked again next frame.
            if (ABD.PATCH_SERVER_URL == string.Empty) return;
            m_Exception = new GeneralException("Unsupported server url scheme");
            CheckNextSequece(DownloadWait);
            return;
        }

        try
        {
            // The list address is the server URL, then the list file name, then ".dat"; if the WWW
            // constructor throws, the exception becomes the sequence error.
            string url = ABD.PATCH_SERVER_URL + ABD.DOWNLOAD_TEXT_FILE + ".dat";
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["User-Agent"] = "Example Web Client for App 2015";
            m_WWW = new WWW(url, (byte[])null, headers);
            Progress = 0f;
        }
        catch (Exception e)
        {
            m_Exception = e;
        }

        CheckNextSequece(DownloadWait);
    }

    /// <summary>
    /// ファイルリストのダウンロード待ち
    /// </summary>
    private void DownloadWait()
    {
        // The 15 second limit counts time without progress: a download that advances every few
        // seconds may run for minutes, while one stuck at 0.4 for 15 seconds fails with a
        // TimeoutException.
        if (m_Timer < CONNECT_TIME_OUT_TIME)
        {
            m_Timer += Time.deltaTime;
            float progress = m_WWW.progress;
            if (Progress < progress)
            {
                Progress = progress;
                m_Timer = 0f;
            }
            // Returning keeps DownloadWait as the current step, so it is polled again on the next
            // Update.
            if (!m_WWW.isDone) return;
            // A finished request with an error string fails the sequence; a finished request
            // without one moves on to WriteFile.
            if (m_WWW.error != null)
            {
                m_Exception = new GeneralException(m_WWW.error);
            }
        }
        else
        {
            m_Exception = new TimeoutException("Connection time out");
        }

        CheckNextSequece(WriteFile);
    }

    /// <summary>
    /// ダウンロードしたファイルリストの展開
    /// </summary>
    private void WriteFile()
    {
        // The list arrives either plain or gzipped with its first two bytes zeroed; when both are
        // zero they are overwritten with the gzip signature bytes before decompression, otherwise
        // the bytes are used as they are. Data shorter than two bytes throws and becomes the
        // sequence error.
        try
        {
            byte[] data = m_WWW.bytes;
            if (data[0] == 0 && data[1] == 0)
            {
                data[0] = 0x1f;
                data[1] = 0x8b;
                m_text = GZipStream.UncompressBuffer(data);
            }
            else
            {
                m_text = data;
            }
        }
        catch (Exception e)
        {
            m_Exception = e;
        }

        CheckNextSequece(ReadText);
    }

    /// <summary>
    /// ファイルリストの読み込み
    /// </summary>
    private void ReadText()
    {
        // line_no counts only non-empty lines, because the continue below skips the increment, so
        // the first non-empty line is always read as the version.
        int line_no = 0;
        string line = null;
        PackData pack = ABD.Pack;
        DownloadData pack_data = null;

        // Any exception while handling a line is recorded and ends parsing; the partial tables
        // built so far stay in ABD.
        using (MemoryStream ms = new MemoryStream(m_text))
        {
            using (StreamReader sr = new StreamReader(ms))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(line)) continue;

                        if (line_no == 0)
                        {
                            // 先頭行はバージョン
                            string[] version = line.Split('.');
                            try
                            {
                                ABD.MajorVer = int.Parse(version[0]);
                                ABD.MinorVer = int.Parse(version[1]);
                                ABD.RevisionVer = int.Parse(version[2]);
                            }
                            catch (FormatException fe)
                            {
                                m_Exception = fe;
                            }
                        }
                        else
                        {
                            // Any line containing '[' is a section header; its first and last
                            // characters are stripped, so "[voice]" selects pack "voice".
                            int index = line.IndexOf('[');
                            if (index >= 0)
                            {
                                // パックの切り替え
                                string pack_name = line.Substring(1, line.Length - 2);
                                // The "main" section sends the following entries back to ABD.Pack,
                                // with no owning pack entry.
                                if (string.Compare(pack_name, "main") == 0)
                                {
                                    pack = ABD.Pack;
                                    pack_data = null;
                                }
                                else
                                {
                                    // Any other section gets a fresh PackData under
                                    // "Packs/<name>", which replaces an earlier section of that
                                    // name. Its entries are tied to the DownloadData found for
                                    // that path, so they load from the pack's bundle.
                                    string pack_path = "Packs/" + pack_name;
                                    pack_data = ABD.GetDataFullPath(pack_path);
                                    ABD.PackDictionary[pack_path] = new PackData();
                                    pack = ABD.PackDictionary[pack_path];
                                }
                            }
                            else
                            {
                                // Entry lines go into whichever pack table is current; pack_data
                                // is null in the main section, which makes Load use the entry's
                                // own bundle.
                                DownloadData data = ResistText(line, pack);
                                data.pack = pack_data;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_Exception = e;
                        break;
                    }
                    line_no++;
                }
            }
        }

        // The buffer is dropped even after a parse failure; CheckNextSequece then decides whether
        // to go on.
        m_text = null;
        CheckNextSequece(CheckDataVersion);
    }

    /// <summary>
    /// 既存ファイルのバージョン確認
    /// </summary>
    private void CheckDataVersion()
    {
        // Each local record line is "id:md5:revision". An id already in ABD.FileMD5 is left as it
        // is, and an unparsable revision becomes 0. A line with fewer than three fields records
        // the error and stops reading.
        if (System.IO.File.Exists(ABD.GetAssetDownloadPath() + "VersionAssetBundleFiles.txt"))
        {
            using (System.IO.StreamReader sr = new System.IO.StreamReader(ABD.GetAssetDownloadPath() + "VersionAssetBundleFiles.txt"))
            {
                string line = null;
                while ((line = sr.ReadLine()) != null)
                {
                    try
                    {
                        String[] ele = line.Split(':');
                        if (!ABD.FileMD5.ContainsKey(ele[0]))
                        {
                            ABD.FileMD5[ele[0]] = ele[1];
                            int version = 0;
                            int.TryParse(ele[2], out version);

                            ABD.FileRevision[ele[0]] = version;
                        }
                    }
                    catch (System.Exception e)
                    {
                        m_Exception = e;
                        break;
                    }
                }
            }
        }

        // The sequence continues in the coroutine CheckStreamingDataVersion rather than through
        // CheckNextSequece.
        this.StartCoroutine(CheckStreamingDataVersion());
    }

    /// <summary>
    /// 終了時の処理
    /// </summary>
    private void Complete()
    {
        // The callback fires at most once per StartSequence because it is cleared after the call.
        if (m_CompleteDelegate != null)
        {
            m_CompleteDelegate();
            m_CompleteDelegate = null;
        }

        IsComplete = true;
    }

    /// <summary>
    /// 次のシーケンスに行くかのチェック
    /// </summary>
    /// <param name="proc"></param>
    private void CheckNextSequece(System.Action proc)
    {
        // On failure the request is disposed, the error callback is called once with the recorded
        // exception, and the step is cleared so the chain stops; otherwise proc becomes the step
        // that m_Proc runs next.
        if (m_Exception != null)
        {
            ClearRequest();
            if (m_ErrorDelegate != null)
            {
                m_ErrorDelegate(m_Exception);
                m_ErrorDelegate = null;
            }
            m_Proc.Func = null;
            return;
        }

        m_Proc.Func = proc;
    }

    /// <summary>
    /// ダウンロードのクリア
    /// </summary>
    private void ClearRequest()
    {
        // Disposing releases the request's resources; nulling the field marks that no request is
        // active.
        if (m_WWW != null)
        {
            m_WWW.Dispose();
            m_WWW = null;
        }
    }

    /// <summary>
    /// データクリア
    /// </summary>
    public void Clear()
    {
        // Unloads all bundles, empties ABD's tables and resets the sequence state; StartSequence
        // must be called again to download a new list.
        UnloadAll();
        ABD.Clear();

        IsComplete = false;
        m_CompleteDelegate = null;
        m_ErrorDelegate = null;
        m_Timer = 0f;
        m_Exception = null;
        m_WWW = null;
        m_Version = null;
    }

    public void DeleteFolder()
    {
        // The Assets and Packs folders are removed only when the version record exists, so folders
        // without that record are left untouched.
        if (System.IO.File.Exists(ABD.GetAssetDownloadPath() + "VersionAssetBundleFiles.txt"))
        {
            System.IO.File.Delete(ABD.GetAssetDownloadPath() + "VersionAssetBundleFiles.txt");
            System.IO.DirectoryInfo di = new DirectoryInfo(ABD.GetAssetDownloadPath() + "/Assets");
            if (di.Exists) di.Delete(true);
            DirectoryInfo di2 = new DirectoryInfo(ABD.GetAssetDownloadPath() + "/Packs");
            if (di2.Exists) di2.Delete(true);
        }
    }

    /// <summary>
    /// ダウンロードデータの取得
    /// (文字列の織り込み)
    /// </summary>
    /// <param name="line">文字列</param>
    /// <returns>ダウンロードデータ</returns>
    private static DownloadData GetDownloadData(string line)
    {
        // Fields split on '|' are type, file, ext, path, category, md5, loader, comma-separated
        // tags and an optional file size. With path "Assets/Chara/", file "Hero" and ext "prefab"
        // the key is "Assets/Chara/Hero.prefab", and id is the MD5 of that key. Fewer than eight
        // fields, or a non-numeric loader or size, throws.
        string[] param = line.Split('|');

        DownloadData data = new DownloadData();

        data.type = param[0];
        data.file = param[1];
        data.ext = param[2];
        data.path = param[3];
        data.category = param[4];
        data.revision = 0;
        data.md5 = param[5];
        data.loader = int.Parse(param[6]);
        data.tags = param[7].Split(',');
        // An entry whose path resolves outside the download folder is rejected, and the resulting
        // FormatException aborts ReadText.
        if (!IsInsideDownloadPath(data.path + data.file + "." + data.ext))
        {
            throw new FormatException("Invalid file path: " + data.path + data.file + "." + data.ext);
        }
        data.id = Utility.GetMD5String(data.path + data.file + "." + data.ext);
        
        // file_sizeを設定
        if (param.Length > 8)
        {
            data.file_size = long.Parse(param[8]);
        }

        return data;
    }
    
    /// <summary>
    /// Resolves the root to a full path ending in a separator, appends the relative path and
    /// resolves again so ".." segments collapse, then requires the result to start with the root.
    /// E.g. root "/data/dl/" with "../x.bin" gives "/data/x.bin", which is rejected; the trailing
    /// separator stops "/data/dl2/a" from matching "/data/dl".
    /// </summary>
    private static bool IsInsideDownloadPath(string relative)
    {
        string root = ABD.GetAssetDownloadPath();
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root);
        if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
        {
            basePath += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(basePath + relative);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

    /// <summary>
    /// パック毎のダウンロードデータ格納
    /// </summary>
    /// <param name="line">文字列</param>
    /// <param name="pack"></param>
    /// <returns>ダウンロードデータ</returns>
    private static DownloadData ResistText(string line, PackData pack)
    {
        // Indexes one entry five ways within the pack: a list in file order, a map by full
        // relative name where a later duplicate replaces an earlier one, and lists grouped by
        // path, by category and by each tag.
        DownloadData data = GetDownloadData(line);
        
        // データリストに追加
        pack.data_list.Add(data);
        // データ辞書に追加
        pack.data_dic[data.path + data.file + "." + data.ext] = data;
        // ダイレクトリ辞書に追加
        if (pack.directory_dic.ContainsKey(data.path))
        {
            pack.directory_dic[data.path].Add(data);
        }
        else
        {
            pack.directory_dic[data.path] = new List<DownloadData>();
            pack.directory_dic[data.path].Add(data);
        }
        // カテゴリ辞書に追加
        if (pack.category_dic.ContainsKey(data.category))
        {
            pack.category_dic[data.category].Add(data);
        }
        else
        {
            pack.category_dic[data.category] = new List<DownloadData>();
            pack.category_dic[data.category].Add(data);
        }
        // タグ辞書に追加
        for (int index = 0; index < data.tags.Length; index++)
        {
            if (pack.tag_dic.ContainsKey(data.tags[index]))
            {
                pack.tag_dic[data.tags[index]].Add(data);
            }
            else
            {
                pack.tag_dic[data.tags[index]] = new List<DownloadData>();
                pack.tag_dic[data.tags[index]].Add(data);
            }
        }

        return data;
    }

    /// <summary>
    /// アセットのロード
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static UnityEngine.Object Load(string file)
    {
        // Looks in ABD.DataDictionary first, then in each pack's table in dictionary order, and
        // returns the first match; an unknown or empty name gives null.
        if (file == null || file == string.Empty) return null;

        if (ABD.DataDictionary.ContainsKey(file))
        {
            return Load(ABD.DataDictionary[file]);
        }

        foreach (PackData pack in ABD.PackDictionary.Values)
        {
            if (!pack.data_dic.ContainsKey(file)) continue;
            return Load(pack.data_dic[file]);
        }
        return null;
    }

    /// <summary>
    /// アセットのロード
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static UnityEngine.Object Load(DownloadData data)
    {
        if (data == null) return null;
        // Pack members are read from the pack's bundle by full relative name, and standalone
        // entries from their own bundle by file name. Either returns null until that bundle is
        // loaded, and the reference count is not touched.
        if (data.pack != null)
        {
            if (data.pack.asset == null) return null;
            return data.pack.asset.LoadAsset(data.path + data.file + "." + data.ext);
        }
        if (data.asset == null) return null;
        return data.asset.LoadAsset(data.file);
    }

    /// <summary>
    /// Only ABD.DataDictionary is searched here, not the pack tables; the result is null unless the
    /// entry's bytes are currently held.
    /// </summary>
    public static byte[] LoadBinary(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file)) return null;
        return LoadBinary(ABD.DataDictionary[file]);
    }

    public static byte[] LoadBinary(DownloadData data)
    {
        if (data == null) return null;
        return data.bytes;
    }

    /// <summary>
    /// Uses the same lookup order as Load and clones the loaded asset; null when nothing is found
    /// or the bundle is not loaded.
    /// </summary>
    public static UnityEngine.Object Instantiate(string file)
    {
        if (file == null || file == string.Empty) return null;
        if (ABD.DataDictionary.ContainsKey(file))
        {
            return Instantiate(ABD.DataDictionary[file]);
        }
        foreach (PackData pack in ABD.PackDictionary.Values)
        {
            if (!pack.data_dic.ContainsKey(file)) continue;
            return Instantiate(pack.data_dic[file]);
        }
        return null;
    }

    public static UnityEngine.Object Instantiate(DownloadData data)
    {
        if (data == null) return null;
        UnityEngine.Object obj = Load(data);
        if (obj == null) return null;
        return UnityEngine.Object.Instantiate( obj);

    }

    /// <summary>
    /// ロードレベル
    /// </summary>
    /// <param name="file"></param>
    public static void LoadLevel(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file)) return;
        LoadLevel(ABD.DataDictionary[file]);
    }

    /// <summary>
    /// ロードレベル
    /// </summary>
    /// <param name="data"></param>
    public static void LoadLevel(DownloadData data)
    {
        // Only entries of type "scene" whose bundle is loaded are opened, by file name; anything
        // else is ignored without notice.
        if (data == null) return;
        if (data.asset == null) return;
        if (string.Compare(data.type, "scene") != 0) return;
        Application.LoadLevel(data.file);
    }

    public static AsyncOperation LoadLevelAsync(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file)) return null;
        return LoadLevelAsync(ABD.DataDictionary[file]);
    }
    public static AsyncOperation LoadLevelAsync(DownloadData data)
    {
        if (data == null) return null;
        if (data.asset == null) return null;
        // As with LoadLevel, callers get null instead of an operation when the entry is not a
        // loaded scene.
        if (string.Compare(data.type, "scene") != 0) return null;
        return Application.LoadLevelAsync(data.file);
    }

    public static void LoadLevelAdditive(string file)
    {
        if (!ABD.DataDictionary.ContainsKey(file)) return;
        LoadLevelAdditive(ABD.DataDictionary[file]);
    }

    public static void LoadLevelAdditive(DownloadData data)
    {
        if (data == null) return;
        if (data.asset == null) return;
        if (string.Compare(data.type, "scene") != 0) return;
        Application.LoadLevelAdditive(data.file);
    }

    /// <summary>
    /// Only a cached entry with no remaining references is unloaded, and its loaded objects are
    /// destroyed too; otherwise the call does nothing.
    /// </summary>
    public static void PargeCache(DownloadData data)
    {
        if (m_CachedList.Contains(data) && data.refcount == 0)
        {
            data.asset.Unload(true);
            data.asset = null;
            m_CachedList.Remove(data);
        }
    }

    /// <summary>
    /// Takes an entry off the cached list without unloading its bundle, so the purges no longer
    /// touch it.
    /// </summary>
    public static void CheckCache(DownloadData data)
    {
        if (m_CachedList.Contains(data))
        {
            m_CachedList.Remove(data);
        }
    }

    public static void EmergencyPargeCache()
    {
        // Makes eight attempts, each on the current head of the cached list, and an attempt frees
        // the head only when its refcount is zero; e.g. with five zero-reference entries all five
        // go and the last three attempts find the list empty.
        for (int i = 0; i < 8; i++)
        {
            if (m_CachedList.Count > 0) {
                PargeCache(m_CachedList[0]);
            }
        }
    }

    public static void PargeCacheAll()
    {
        // The count is taken once because each successful purge shrinks the list; every pass works
        // on the current head.
        int maxcount = m_CachedList.Count;
        for (int i = 0; i < maxcount; i++)
        {
            PargeCache(m_CachedList[0]);
        }
    }

    public static Int64 GetCachedSize()
    {
        Int64 size = 0;
        foreach (DownloadData data in m_CachedList)
        {
            // Entries whose list line had no size field count as 0.
            size += data.file_size;
        }

        return size;
    }

    public static int GetCashedCount()
    {
        return m_CachedList.Count;
    }

    /// <summary>
    /// Applies all queued releases at once. Each queued entry loses one reference for each time it
    /// was queued. Entries reaching zero are parked in the cached list when standalone,
    /// expect_cache is set and IsCache is on; otherwise they are unloaded. Their bytes are dropped
    /// and LOADED reverts to EXISTS, and the queue is emptied afterwards.
    /// </summary>
    public static void UnloadExec(bool unloadAllLoadedObjects = true)
    {
        foreach (DownloadData value in m_List)
        {
            value.refcount -= 1;

            if (value.refcount > 0) continue;
            if(value.asset != null){
                if (value.expect_cache && value.pack == null && IsCache)
                {
                    if(!m_CachedList.Contains(value))m_CachedList.Add(value);  
                }else{
                    value.asset.Unload(unloadAllLoadedObjects);
                    value.asset = null;
                }
            }
            if (value.bytes != null)
            {
                value.bytes = null;
            }
            if (value.state == DownloadData.STATE.LOADED)
            {
                value.state = DownloadData.STATE.EXISTS;
            }
        }
        m_List.Clear();
    }

    static public DownloadData AddUnload(DownloadData data)
    {
        if(data == null) return null;
        // Members of a pack are queued through their pack entry, so releasing any member takes one
        // reference from the whole pack bundle.
        if (data.pack != null)
        {
            return AddUnload(data.pack);
        }
        // Entries without a loaded bundle are returned but not queued, so UnloadExec never
        // decrements them.
        if (data.asset == null) return data;
        m_List.Add(data);
        return data;
    }
    static public DownloadData AddUnload(string file)
    {
        // When ResourceLoader.NeedDownloadData is false nothing is queued and null is returned;
        // the array overloads then skip such names.
        if (!ResourceLoader.NeedDownloadData) return null;
        return AddUnload(ABD.GetDataFullPath(file));
    }
    static public DownloadData[] AddUnload(string[] files)
    {
        if (files == null) return null;
        List<DownloadData> list = new List<DownloadData>();
        for (int i = 0; i < files.Length; i++)
        {
            DownloadData data = AddUnload(files[i]);
            if (data != null) list.Add(data);
        }
        return list.ToArray();
    }
    static public DownloadData[] AddUnloadDirectory(string path)
    {
        if (!ResourceLoader.NeedDownloadData) return null;
        List<DownloadData> list = new List<DownloadData>();
        // The indexer throws KeyNotFoundException for an unknown path, and ContainsKeyDirectory
        // can check first; the same holds for the category and tag variants below.
        foreach (DownloadData data in ABD.DirectoryDictionary[path])
        {
            DownloadData item = AddUnload(data);
            if (item != null) list.Add(item);
        }
        return list.ToArray();
    }
    static public DownloadData[] AddUnloadDirectory(string[] paths)
    {
        if (paths == null) return null;
        List<DownloadData> list = new List<DownloadData>();
        for (int i = 0; i < paths.Length; i++)
        {
            DownloadData[] datas = AddUnloadDirectory(paths[i]);
            if (datas != null) list.AddRange(datas);
        }
        return list.ToArray();
    }
    static public DownloadData[] AddUnloadCategory(string category)
    {
        if (!ResourceLoader.NeedDownloadData) return null;
        List<DownloadData> list = new List<DownloadData>();
        foreach (DownloadData data in ABD.CategoryDictionary[category])
        {
            DownloadData item = AddUnload(data);
            if (item != null) list.Add(item);
        }
        return list.ToArray();
    }

    static public DownloadData[] AddUnloadCategory(string[] categories)
    {
        if (categories == null) return null;
        List<DownloadData> list = new List<DownloadData>();
        for (int i = 0; i < categories.Length; i++)
        {
            DownloadData[] datas = AddUnloadCategory(categories[i]);
            if (datas != null) list.AddRange(datas);
        }
        return list.ToArray();
    }
    static public DownloadData[] AddUnloadTag(string tag)
    {
        if (!ResourceLoader.NeedDownloadData) return null;
        List<DownloadData> list = new List<DownloadData>();
        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            DownloadData item = AddUnload(data);
            if (item != null) list.Add(item);
        }
        return list.ToArray();
    }

    static public DownloadData[] AddUnloadCategoryTag(string category, string tag)
    {
        if (!ResourceLoader.NeedDownloadData) return null;
        List<DownloadData> list = new List<DownloadData>();
        // Walks the tag's entries and keeps only those whose category matches exactly.
        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            if (string.Compare(data.category, category) != 0) continue;
            DownloadData item = AddUnload(data);
            if (item != null) list.Add(item);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Immediate counterpart of AddUnload followed by UnloadExec: e.g. with refcount 2 the first
    /// call only lowers it to 1, and the second reaches 0 and either parks the bundle in the cached
    /// list or unloads it. Pack members release their pack entry instead.
    /// </summary>
    static public void Unload(DownloadData data, bool unloadAllLoadedObjects)
    {
        if (data == null) return;
        if (data.pack != null)
        {
            Unload(data.pack, unloadAllLoadedObjects);
            return;
        }
        data.refcount -= 1;
        if (data.refcount > 0) {return;}
        if (data.asset != null){
            if(data.expect_cache && IsCache){
                if(!m_CachedList.Contains(data))m_CachedList.Add(data);  
            }else{
                data.asset.Unload(unloadAllLoadedObjects);
                data.asset = null;
            }
        }
        if (data.bytes != null){
            data.bytes = null;
        }
        if (data.state == DownloadData.STATE.LOADED)
            {
                data.state = DownloadData.STATE.EXISTS;
            }
        
    }
    static public void Unload(string file, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData) return;
        // ABD.GetDataFullPath supplies the entry, and a null result is ignored by the overload
        // above.
        Unload(ABD.GetDataFullPath(file), unloadAllLoadedObjects);
    }
    static public void Unload(string[] files, bool unloadAllLoadedObjects)
    {
        if (files == null) return;
        for(int i=0;i<files.Length;i++)
        {
            Unload(files[i], unloadAllLoadedObjects);
        }
    }
    static public void UnloadDirectory(string path, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData) return;
        foreach (DownloadData data in ABD.DirectoryDictionary[path])
        {
            Unload(data, unloadAllLoadedObjects);
        }
    }
    static public void UnloadDirectory(string[] paths, bool unloadAllLoadedObjects)
    {
        if (paths == null) return;
        for (int i = 0; i < paths.Length; i++)
        {
            UnloadDirectory(paths[i], unloadAllLoadedObjects);
        }
    }
    static public void UnloadCategory(string category, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData) return;
        foreach (DownloadData data in ABD.CategoryDictionary[category])
        {
            Unload(data, unloadAllLoadedObjects);
        }
    }
    static public void UnloadCategory(string[] categories, bool unloadAllLoadedObjects)
    {
        if (categories == null) return;
        for (int i = 0; i < categories.Length; i++)
        {
            UnloadCategory(categories[i], unloadAllLoadedObjects);
        }
    }

    static public void UnloadTag(string tag, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData) return;
        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            Unload(data, unloadAllLoadedObjects);
        }
    }
    static public void UnloadCategoryTag(string category, string tag, bool unloadAllLoadedObjects)
    {
        if (!ResourceLoader.NeedDownloadData) return;
        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            if (string.Compare(data.category, category) != 0) continue;
            Unload(data, unloadAllLoadedObjects);
        }
    }

    /// <summary>
    /// Forces every entry in ABD.Data to zero references whatever users remain; for pack members
    /// only the pack's bundle is released, and the cached list is emptied at the end.
    /// </summary>
    static public void UnloadAll()
    {
        for (int i = 0; i < ABD.Data.Count; i++)
        {
            DownloadData value = ABD.Data[i];
            if (value == null) continue;
            value.refcount = 0;
            if (value.pack != null)
            {
                if (value.pack.asset != null)
                {
                    value.pack.asset.Unload(true);
                    value.pack.asset = null;
                }
                if (value.pack.bytes != null)
                {
                    value.pack.bytes = null;
                }
                if (value.pack.state == DownloadData.STATE.LOADED)
                {
                    value.pack.state = DownloadData.STATE.EXISTS;
                }
                continue;
            }
            if (value.asset != null)
            {
                value.asset.Unload(true);
                value.asset = null;
            }
            if (value.bytes != null)
            {
                value.bytes = null;
            }
            if (value.state == DownloadData.STATE.LOADED)
            {
                value.state = DownloadData.STATE.EXISTS;
            }
        }
        m_CachedList.Clear();
    }
#endregion

    /// <summary>
    /// These helpers let callers check a key before using the directory, category or tag overloads,
    /// whose lookups throw on unknown keys.
    /// </summary>
    static public bool ContainsKeyData(string file)
    {
        return ABD.DataDictionary.ContainsKey(file);
    }
    static public bool ContainsKeyDirectory(string file)
    {
        return ABD.DirectoryDictionary.ContainsKey(file);
    }
    static public bool ContainsKeyCategory(string file)
    {
        return ABD.CategoryDictionary.ContainsKey(file);
    }
    static public bool ContainsKeyTag(string file)
    {
        return ABD.TagDictionary.ContainsKey(file);
    }

    #region attribute
    /// <summary>
    /// Set false by Init and Clear and true by Complete.
    /// </summary>
    public bool IsComplete { get; set; }

    /// <summary>
    /// Entries queued by AddUnload and waiting for UnloadExec; an entry appears once per AddUnload
    /// call.
    /// </summary>
    static private List<DownloadData> m_List = new List<DownloadData>();
    /// <summary>
    /// When false, entries reaching zero references are unloaded at once instead of being parked in
    /// m_CachedList.
    /// </summary>
    static public bool IsCache = true;
    /// <summary>
    /// Zero-reference bundles kept loaded for reuse; the purge methods and UnloadAll empty it, and
    /// CheckCache takes single entries off it.
    /// </summary>
    static private List<DownloadData> m_CachedList = new List<DownloadData>();
    #endregion
}

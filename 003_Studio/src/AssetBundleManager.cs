/*
 * Prepares asset bundles for each scene and tracks whether the current batch is finished. Each
 * Load routine queues data by file, directory, category or tag through LoadStorageOrDownload, then
 * LoadStorageOrDownloadStart starts the download and load queues and marks each side Loading only
 * if it actually began. CallbackDownload and CallbackLoad set each side back to Wait and record
 * success, so callers poll IsDone and then read IsSuccess, as WaitForLoad does. Unload routines
 * mirror the loads: they hand data to AssetBundleData.AddUnload and usually finish with
 * UnloadExec. All state is static and shared, so only one batch is tracked at a time, and Abort or
 * Complete reset both sides when a batch is abandoned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager : SingletonBase<AssetBundleManager>
{
    /// <summary>
    /// Phase of the download side or the load side. It becomes Loading only when the matching start
    /// call reports it began, and it returns to Wait through the callbacks or through Abort and
    /// Complete.
    /// </summary>
    private enum Mode
    {
        Wait,
        Loading
    }

    /// <summary>
    /// The two sides are tracked separately so that IsDone needs both the download and the load to
    /// have finished.
    /// </summary>
    static Mode m_DownloadMode;
    static Mode m_LoadMode;

	/// <summary>
	/// Both are reset to false at the start of each batch. Download success becomes true when no
	/// download starts or when CallbackDownload gets no exception; load success takes the bool
	/// passed to CallbackLoad.
	/// </summary>
	static bool m_DownloadSuccess;
	static bool m_LoadSuccess;
	/// <summary>
	/// These are static, so they outlive a single batch; m_ErrorDelegate runs on every failed
	/// download, before the error dialog is requested.
	/// </summary>
	static System.Action m_RetryDelegate;
	static System.Action m_ErrorDelegate;
	/// <summary>
	/// Set from Time.realtimeSinceStartup just before the load queue starts. For example, a start
	/// at 10.0 s and a callback at 10.25 s give (10.25 - 10.0) * 1000, so m_LoadTimeText reads
	/// 250ms.
	/// </summary>
	static double m_LoadStartTime = 0.0f;
	public static string m_LoadTimeText;

    /// <summary>ロード終了済みか（コールバック直前でWait）</summary>
    public static bool IsDone
    {
        // A batch in which neither side started never leaves Wait, so it reads as done at once.
        get { return (m_DownloadMode == Mode.Wait) && (m_LoadMode == Mode.Wait); }
    }
    /// <summary>成功済みか？（終了済みから呼び出しの前提）</summary>
    public static bool IsSuccess
    {
        // This is meaningful only once IsDone is true, because both flags are reset to false when
        // a batch starts and are only set later.
        get { return m_DownloadSuccess && m_LoadSuccess; }
    }

	/// <summary>リトライ時処理代理人</summary>
	public static System.Action RetryDelegate
	{
		set { m_RetryDelegate = value; }
		get { return m_RetryDelegate; }
	}
	/// <summary>エラー時処理代理人</summary>
	public static System.Action ErrorDelegate
	{
		set { m_ErrorDelegate = value; }
		get { return m_ErrorDelegate; }
	}

	/// <summary>
	/// Cleared in OnSingletonAwake on low-memory devices; while it is false, LoadStorageOrDownload
	/// ignores cache requests.
	/// </summary>
	static bool m_enable_cache = true;
	public static bool EnableCache {
		get { return m_enable_cache; }
	}

	/// <summary>存在したか</summary>
	static bool m_FileExist = true;
	/// <summary>
	/// Reflects only the most recent LoadFileIfExist call, and stays true until such a call finds
	/// the data missing.
	/// </summary>
	public static bool IsExist {
		get { return m_FileExist; }
	}

    /// <summary>
    /// Yields one frame at a time until both sides are done. When nothing needed starting, it ends
    /// without yielding at all.
    /// </summary>
    public static IEnumerator WaitForLoad(string path, bool expect_cache){
        if (LoadFile(path, expect_cache)) {
            while (!IsDone) {
                yield return null;
            }
        }
    }

    public static IEnumerator WaitForLoad(string[] paths, bool expect_cache)
    {
        if (LoadFile(paths, expect_cache))
        {
            while (!IsDone)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Steps WaitForLoad by hand so the caller gets null each frame while waiting. It then yields
    /// the result of ResourceLoader.Load cast with as, which gives null if that result is not a T.
    /// </summary>
    public static IEnumerator<T> LoadAsset<T>(string path, bool expect_cache) where T : Object
    {
        var itr = WaitForLoad(path, expect_cache);

        while (itr.MoveNext()) {
            yield return null;
        }

        yield return ResourceLoader.Load(path) as T;
    }

	/// <summary>
	/// Picks the preparation routine for a scene name, and several names share one routine. An
	/// unknown name returns false, the same value a routine returns when nothing had to start.
	/// </summary>
	public static bool Load(string scene, Dictionary<string, object> args)
	{
		switch (scene) {
			case "common_load":
				return LoadCommonLoad(args);

			case "title":
				return LoadTitle(args);

			case "battle":
				return LoadBattle(args);

			case "map":
            case "hard_map":
				return LoadMapFirst(args);

			case "second_map":
            case "hard_second_map":
				return LoadMapSecond(args);

			case "event_map":
			case "expedition_map":
			case "vortex_map":
				return LoadMapEvent(args);

			case "travel_map":
			case "chest_map":
				return LoadMapSpecial(args);


			case "sim":
				return LoadHomeport(args);

			case "drama":
				return LoadDrama(args);

			case "compose":
				return LoadCompose(args);

			case "sim_friend":
				return LoadFriendHome(args);

			case "opening":
				return LoadOpening(args);

			case "tutorial":
				return LoadTutorial(args);

			case "guild":
				return LoadGuild(args);
		}

		return false;
	}

	/// <summary>
	/// Mirror of Load. Unknown names do nothing, and args reaches only the routines that read it.
	/// </summary>
	public static void Unload(string scene, Dictionary<string, object> args = null)
	{
		switch (scene) {
			case "common_load":
				UnloadCommonLoad();
				break;

			case "title":
				UnloadTitle();
				break;

			case "battle":
				UnloadBattle();
				break;

			case "map":
            case "hard_map":
				UnloadMapFirst();
				break;

			case "second_map":
            case "hard_second_map":
				UnloadMapSecond();
				break;

			case "event_map":
			case "expedition_map":
			case "vortex_map":
				UnloadMapEvent();
				break;

			case "travel_map":
			case "chest_map":
				UnloadMapSpecial();
				break;


			case "sim":
				UnloadHomeport(args);
				break;

			case "drama":
				UnloadDrama(args);
				break;

			case "compose":
				UnloadCompose(args);
				break;

			case "sim_friend":
				UnloadFriendHome(args);
				break;

			case "opening":
				UnloadOpening(args);
				break;

			case "tutorial":
				UnloadTutorial(args);
				break;

			case "guild":
				UnloadGuild(args);
				break;
		}
	}

	/// <summary>
	/// Both categories are queued before the single start call, so they run as one batch;
	/// CallbackDownloadCommonLoad only forwards to CallbackDownload.
	/// </summary>
	public static bool LoadCommonLoad(Dictionary<string, object> args)
	{
        LoadStorageOrDownloadCategory("const", false);
        LoadStorageOrDownloadCategory("common", false);

		return LoadStorageOrDownloadStart(
			CallbackDownloadCommonLoad,
			CallbackLoad,
			false
		);
	}

	public static void UnloadCommonLoad()
	{
	}

	static void CallbackDownloadCommonLoad(System.Exception exception)
	{
		CallbackDownload(exception);
	}

	/// <summary>
	/// Nothing is queued for the title and neither side is touched, so the IsDone state is left as
	/// it was.
	/// </summary>
	public static bool LoadTitle(Dictionary<string, object> args)
	{
        return true;
    }

	public static void UnloadTitle()
	{
	}

	/// <summary>
	/// The wake effect prefab is the only asset queued for battle, and UnloadBattle releases the
	/// same path.
	/// </summary>
	public static bool LoadBattle(Dictionary<string, object> args)
	{
        string path = "Assets/Download/Prefabs/Effects/eff_shipwake.prefab";
        LoadStorageOrDownloadFile(path, true);

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	public static void UnloadBattle()
	{
        string path = "Assets/Download/Prefabs/Effects/eff_shipwake.prefab";
        UnloadFile(path);

		UnloadExec();
	}

	/// <summary>
	/// Map ship assets, the shared map category and the first-map category are queued as one batch
	/// with caching requested. The second, special and event map routines differ only in their
	/// second category.
	/// </summary>
	public static bool LoadMapFirst(Dictionary<string, object> args)
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            LoadStorageOrDownloadFile(path, true);
        }

		LoadStorageOrDownloadCategory("map", true);
		LoadStorageOrDownloadCategory("map_first", true);

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	/// <summary>
	/// Releases exactly what LoadMapFirst queued. UnloadExec runs last so that every unload from
	/// this call is applied together.
	/// </summary>
	public static void UnloadMapFirst()
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            UnloadFile(path);
        }

		UnloadCategory("map");
		UnloadCategory("map_first");
		UnloadExec();
	}

	/// <summary>
	/// Same as LoadMapFirst, with the second-map category in place of the first-map one.
	/// </summary>
	public static bool LoadMapSecond(Dictionary<string, object> args)
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            LoadStorageOrDownloadFile(path, true);
        }

		LoadStorageOrDownloadCategory("map", true);
		LoadStorageOrDownloadCategory("map_second", true);

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	public static void UnloadMapSecond()
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            UnloadFile(path);
        }

		UnloadCategory("map");
		UnloadCategory("map_second");
		UnloadExec();
	}

	/// <summary>
	/// Same pattern, with the special-map category.
	/// </summary>
	public static bool LoadMapSpecial(Dictionary<string, object> args)
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            LoadStorageOrDownloadFile(path, true);
        }

		LoadStorageOrDownloadCategory("map", true);
		LoadStorageOrDownloadCategory("map_special", true);

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	public static void UnloadMapSpecial()
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            UnloadFile(path);
        }

		UnloadCategory("map");
		UnloadCategory("map_special");
		UnloadExec();
	}

	/// <summary>
	/// Same pattern, with the event-map category.
	/// </summary>
	public static bool LoadMapEvent(Dictionary<string, object> args)
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            LoadStorageOrDownloadFile(path, true);
        }

		LoadStorageOrDownloadCategory("map", true);
		LoadStorageOrDownloadCategory("map_event", true);

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	public static void UnloadMapEvent()
	{
        foreach (string path in MapShip.GetAssetsPath())
        {
            UnloadFile(path);
        }

		UnloadCategory("map");
		UnloadCategory("map_event");
		UnloadExec();
	}

	public static bool LoadHomeport(Dictionary<string, object> args)
	{
        // Entries whose value is not a List<string> are skipped, and each list is queued as an
        // array.
        foreach (var pair in SimMain.GetAssetBundleLoadList()) {
            var list = pair.Value as List<string>;
            if (list != null) {
                LoadStorageOrDownloadFile(list.ToArray(), true);
            }
        }

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	/// <summary>
	/// Reads the separate unload list rather than the load list. It disposes SimMain's lists after
	/// collecting the unloads and before applying them.
	/// </summary>
	public static void UnloadHomeport(Dictionary<string, object> args)
	{
        foreach (List<string> list in SimMain.GetAssetBundleUnloadList().Values)
        {
            foreach (var path in list)
            {
                UnloadFile(path);
            }
        }
        SimMain.DisposeAssetBundleList();

		UnloadExec();
	}

	public static bool LoadFriendHome(Dictionary<string, object> args)
	{
        // Same pattern as LoadHomeport, using the lists from FriendSimMain.
        foreach (var pair in FriendSimMain.GetAssetBundleLoadList()) {
            var list = pair.Value as List<string>;
            if (list != null) {
                LoadStorageOrDownloadFile(list.ToArray(), true);
            }
        }

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	public static void UnloadFriendHome(Dictionary<string, object> args)
	{
        foreach (List<string> list in FriendSimMain.GetAssetBundleUnloadList().Values)
        {
            foreach (var path in list)
            {
                UnloadFile(path);
            }
        }
        FriendSimMain.DisposeAssetBundleList();

		UnloadExec();
	}

	public static bool LoadOpening(Dictionary<string, object> args)
	{
		// Nothing is queued for the opening, so this reports true without starting either side.
		return true;
	}

	public static void UnloadOpening(Dictionary<string, object> args)
	{
		// Hands the opening category to unload but does not call UnloadExec here.
		UnloadCategory("opening");
	}

    static bool LoadDrama(Dictionary<string, object> args)
    {
        // Paths come from args as an IEnumerator<string>, and the enumerator is advanced to its
        // end. A missing entry throws KeyNotFoundException and a value of another type throws
        // InvalidCastException.
        var paths = (IEnumerator<string>)args[string.Empty];

        while (paths.MoveNext())
        {
            LoadStorageOrDownloadFile(paths.Current, false);
        }

        return LoadStorageOrDownloadStart(
            CallbackDownload,
            CallbackLoad,
            false
        );
    }

    static void UnloadDrama(Dictionary<string, object> args)
    {
        // Walks the enumerator found in args, releasing each path it yields, then applies the
        // unloads.
        var paths = (IEnumerator<string>)args[string.Empty];

        while (paths.MoveNext())
        {
            UnloadFile(paths.Current);
        }

        UnloadExec();
    }

    static bool LoadCompose(Dictionary<string, object> args)
    {
        // Only the keys of args are used, as file paths, and every file asks to be cached. The
        // values are ignored.
        foreach (var path in args.Keys)
        {
            LoadStorageOrDownloadFile(path, true);
        }

        return LoadStorageOrDownloadStart(
            CallbackDownload,
            CallbackLoad,
            false
        );
    }

    static void UnloadCompose(Dictionary<string, object> args)
    {
        foreach (var path in args.Keys)
        {
            UnloadFile(path);
        }

        UnloadExec();
    }

	public static bool LoadTutorial(Dictionary<string, object> args)
	{
		// Queues the tutorial category but starts neither queue and always returns true; starting
		// is left to a later call such as the parameterless LoadStorageOrDownloadStart.
		LoadStorageOrDownloadCategory("tutorial", false);
		return true;
	}

	public static void UnloadTutorial(Dictionary<string, object> args)
	{
		UnloadCategory("tutorial");
		UnloadExec();
	}

	static bool LoadGuild(Dictionary<string, object> args)
	{
		// The same Guild.GetAssetPath list is released again in UnloadGuild.
		foreach (string path in Guild.GetAssetPath()) {
			LoadStorageOrDownloadFile(path, true);
		}

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			false
		);
	}

	static void UnloadGuild(Dictionary<string, object> args)
	{
		foreach (string path in Guild.GetAssetPath()) {
			UnloadFile(path);
		}

		UnloadExec();
	}

	/// <summary>必要なアセットバンドルをロードする</summary>
	/// <param name="paths">アセットバンドルファイルパス</param>
	/// <param name="expect_cache">キャッシュしたいか</param>
	/// <returns>ロードを開始したならTrue</returns>
    public static bool LoadFile(string[] paths, bool expect_cache)
    {
        foreach (var path in paths)
        {
            LoadStorageOrDownloadFile(path, expect_cache);
        }

        // Unlike the scene routines, this start passes indicator as true.
        return LoadStorageOrDownloadStart(
                CallbackDownload,
                CallbackLoad,
                true,
				false
                );
    }

	/// <summary>
	/// Single-path form of LoadFile with the same start arguments.
	/// </summary>
	public static bool LoadFile(string path, bool expect_cache)
	{
        LoadStorageOrDownloadFile(path, expect_cache);

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			true,
			false
        );
	}

	public static bool LoadFileIfExist(string path, bool expect_cache)
	{
		// When ABD reports the data absent, this records that in IsExist and returns true without
		// starting anything. IsSuccess then still reflects the previous batch, so callers should
		// check IsExist first.
		if (ABD.IsDataExist(path) == false) {
			m_FileExist = false;
			return true;
		}
		m_FileExist = true;
		LoadStorageOrDownloadFile(path, expect_cache);

		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			true,
			false
        );
	}

	/// <summary>ダウンロード、ストレージチェックは終了しているものとして、強制的にロードする</summary>
	public static bool LoadStorageOrDownloadStart()
	{
		// Starts whatever is already queued, for example the tutorial category, with the same
		// arguments LoadFile uses.
		return LoadStorageOrDownloadStart(
			CallbackDownload,
			CallbackLoad,
			true,
			false
		);
	}

    /// <summary>
    /// ロードを中断する
    /// 基本的にロードが中断されたときは終了条件が満たされない。再度Loadを仕掛ける前に、強制的にモードを更新する
    /// </summary>
    public static void Abort()
    {
        // Both sides must be forced to Wait, or IsDone would stay false and WaitForLoad would keep
        // yielding.
        AssetBundleDownload.Instance.ClearDownload();
        AssetBundleLoad.Instance.Abort();
        m_DownloadMode = Mode.Wait;
        m_LoadMode = Mode.Wait;
    }

	/// <summary>
	/// 完了処理
	/// </summary>
	public static void Complete()
	{
        // 終了条件が満たされなかったときにクリアするために残しておく
        m_DownloadMode = Mode.Wait;
        m_LoadMode = Mode.Wait;
	}

	/// <summary>
	/// m_enable_cache starts true and is switched off only here.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		// メモリが少ない端末ではキャッシュを無効化する
		if (Memory.TotalMemory() <= 1048576) {
			m_enable_cache = false;
		}
	}

	protected override void OnSingletonDestroy()
	{
		// Dropping the delegates keeps them from holding referenced objects after the singleton is
		// gone.
		m_RetryDelegate = null;
		m_ErrorDelegate = null;
	}

	/// <summary>データをどの方式でロードするか判定し、まだデータを持っていないならダウンロードする。すでにデータを持っているならすぐにロードする</summary>
	/// <param name="data">処理対象</param>
	/// <param name="expect_cache">キャッシュしたいか</param>
	public static void LoadStorageOrDownload(DownloadData data, bool expect_cache)
	{
		if (data == null) {
			return;
		}

		// The data's expect_cache is only ever raised to true, never cleared. A request without
		// caching therefore leaves an earlier true in place, and while caching is disabled the
		// flag is not touched.
		if (m_enable_cache) {
			if (expect_cache) {
				data.expect_cache = expect_cache;
			}
		}

		// When the download side accepts the data it is not also queued for loading; otherwise the
		// data goes straight to the load queue.
		if (AssetBundleDownload.Instance.AddDownload(data, true, null)) {
			return;
		}

		AssetBundleLoad.Instance.AddLoad(data);
	}

	public static void LoadStorageOrDownloadFile(string file, bool expect_cache)
	{
		// When download data is not needed, this and every other file, directory, category and tag
		// helper return without doing anything; the unload helpers behave the same way.
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
        // A null result from ABD.GetDataFullPath is dropped by the null check in
        // LoadStorageOrDownload.
        LoadStorageOrDownload(ABD.GetDataFullPath(file), expect_cache);
	}

	public static void LoadStorageOrDownloadFile(string[] files, bool expect_cache)
	{
		if (files == null) {
			return;
		}
		for (int i = 0; i < files.Length; ++i) {
			LoadStorageOrDownloadFile(files[i], expect_cache);
		}
	}

	/// <summary>データをどの方式でロードするか判定し、まだデータを持っていないならダウンロードする。すでにデータを持っているならすぐにロードする</summary>
	public static void LoadStorageOrDownloadDirectory(string path, bool expect_cache)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		// Each entry listed under the directory goes through the same download-or-load decision.
		foreach (var data in ABD.DirectoryDictionary[path]) {
			LoadStorageOrDownload(data, expect_cache);
		}
	}

	/// <summary>データをどの方式でロードするか判定し、まだデータを持っていないならダウンロードする。すでにデータを持っているならすぐにロードする</summary>
	public static void LoadStorageOrDownloadDirectory(string[] paths, bool expect_cache)
	{
		if (paths == null) {
			return;
		}
		for (int i = 0; i < paths.Length; ++i) {
			LoadStorageOrDownloadDirectory(paths[i], expect_cache);
		}
	}

	/// <summary>データをどの方式でロードするか判定し、まだデータを持っていないならダウンロードする。すでにデータを持っているならすぐにロードする</summary>
	public static void LoadStorageOrDownloadCategory(string category, bool expect_cache)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		foreach (var data in ABD.CategoryDictionary[category]) {
			LoadStorageOrDownload(data, expect_cache);
		}
	}

	/// <summary>データをどの方式でロードするか判定し、まだデータを持っていないならダウンロードする。すでにデータを持っているならすぐにロードする</summary>
	public static void LoadStorageOrDownloadCategory(string[] categories, bool expect_cache)
	{
		if (categories == null) {
			return;
		}
		for (int i = 0; i < categories.Length; ++i) {
			LoadStorageOrDownloadCategory(categories[i], expect_cache);
		}
	}

	/// <summary>データをどの方式でロードするか判定し、まだデータを持っていないならダウンロードする。すでにデータを持っているならすぐにロードする</summary>
	public static void LoadStorageOrDownloadTag(string tag, bool expect_cache)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		foreach (var data in ABD.TagDictionary[tag]) {
			LoadStorageOrDownload(data, expect_cache);
		}
	}

	/// <summary>データをどの方式でロードするか判定し、まだデータを持っていないならダウンロードする。すでにデータを持っているならすぐにロードする</summary>
	public static void LoadStorageOrDownloadCategoryTag(string category, string tag, bool expect_cache)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		// Walks the tag's entries and keeps only those whose category matches under
		// string.Compare, which is case-sensitive and culture-sensitive.
		foreach (var data in ABD.TagDictionary[tag]) {
			if (string.Compare(data.category, category) != 0) {
				continue;
			}
			LoadStorageOrDownload(data, expect_cache);
		}
	}

	public static bool LoadStorageOrDownloadStart(System.Action<System.Exception> download, System.Action<bool> load, bool indicator)
	{
		return LoadStorageOrDownloadStart(download, load, indicator, false);
	}

	/// <summary>
	/// Starts the download queue first, then the load queue. If no download starts, download
	/// success is set at once; load success comes only from CallbackLoad. The return is true while
	/// either side is Loading: nothing to download but a started load returns true, and nothing on
	/// either side returns false.
	/// </summary>
	public static bool LoadStorageOrDownloadStart(System.Action<System.Exception> download, System.Action<bool> load, bool indicator, bool single)
	{
		m_DownloadSuccess = false;
		if (AssetBundleDownload.Instance.DownloadStart(download, indicator, true)) {
			m_DownloadMode = Mode.Loading;
		} else {
			m_DownloadSuccess = true;
		}

		m_LoadSuccess = false;
		// Taken just before LoadStart, so the measured time includes the start call itself.
		m_LoadStartTime = Time.realtimeSinceStartup;
		if (AssetBundleLoad.Instance.LoadStart(load, false, single)) {
			m_LoadMode = Mode.Loading;
        }

        return ((m_DownloadMode == Mode.Loading) || (m_LoadMode == Mode.Loading));
	}

	public static void Unload(DownloadData data)
	{
		// Every unload helper funnels into AssetBundleData.AddUnload; the scene unload routines
		// follow it with UnloadExec.
		AssetBundleData.AddUnload(data);
	}

	public static void UnloadFile(string file)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		Unload(ABD.GetDataFullPath(file));
	}

	public static void UnloadFile(string[] files)
	{
		if (files == null) {
			return;
		}
		for (int i = 0; i < files.Length; ++i) {
			// Null entries are skipped here, while the single-file overload hands its argument
			// straight to ABD.GetDataFullPath.
			if (files[i] == null) {
				continue;
			}
			UnloadFile(files[i]);
		}
	}

	public static void UnloadDirectory(string path)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		foreach (var data in ABD.DirectoryDictionary[path]) {
			Unload(data);
		}
	}

	public static void UnloadDirectory(string[] paths)
	{
		if (paths == null) {
			return;
		}
		for (int i = 0; i < paths.Length; ++i) {
			UnloadDirectory(paths[i]);
		}
	}

	public static void UnloadCategory(string category)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		foreach (var data in ABD.CategoryDictionary[category]) {
			Unload(data);
		}
	}

	public static void UnloadCategory(string[] categories)
	{
		if (categories == null) {
			return;
		}
		for (int i = 0; i < categories.Length; ++i) {
			UnloadCategory(categories[i]);
		}
	}

	public static void UnloadTag(string tag)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		foreach (var data in ABD.TagDictionary[tag]) {
			Unload(data);
		}
	}

	public static void UnloadCategoryTag(string category, string tag)
	{
		if (ResourceLoader.NeedDownloadData == false) {
			return;
		}
		foreach (var data in ABD.TagDictionary[tag]) {
			if (string.Compare(data.category, category) != 0) {
				continue;
			}
			Unload(data);
		}
	}

	public static void UnloadExec()
	{
        AssetBundleData.UnloadExec(true);
	}

	static void CallbackDownload(System.Exception exception)
	{
		// On success the download side ends. On failure it stays Loading, so IsDone stays false
		// until a retry succeeds or Abort or Complete resets it.
		if (exception == null) {
			m_DownloadSuccess = true;
			m_DownloadMode = Mode.Wait;
		} else {
			if (m_ErrorDelegate != null) {
				m_ErrorDelegate();
			}

			var exp = exception as AssetBundleDownloadException;
			var ioexp = exception as System.IO.IOException;
			// I/O failures, whether a raw IOException or a download exception with the FILEIO
			// code, get a dialog with no retry action. A raw IOException is rewrapped so the
			// dialog receives the download exception type.
			if (ioexp != null || (exp != null && exp.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO))
			{
				// Android端末でストレージ書き込み後にファイル存在チェックが失敗する事象が発生
				// リトライしても無駄だからゴメンしちゃいます
				if (ioexp != null) {
					exception = new AssetBundleDownloadException(ioexp.Message, AssetBundleDownloadException.ERRORCODE.FILEIO);
				}
				NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception, null);
			}
			else
			{
				// Other failures are marked retryable, and the dialog's retry button reruns the
				// download with this same callback.
				if (exp != null) {
					exp.retry = true;
				}
				NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception, () => {
					AssetBundleDownload.Instance.RetryDownload(CallbackDownload);
				}, Localization.Get("ERROR_BUTTON_RETRY"));
			}
        }
	}

	static void CallbackLoad(bool success)
	{
		// The timing text is rebuilt on every callback, whether or not the load succeeded, and the
		// load side ends either way.
		m_LoadTimeText = "AssetBundle Loading Time = " + ((Time.realtimeSinceStartup - m_LoadStartTime) * 1000.0f) + "ms";

        m_LoadSuccess = success;
        m_LoadMode = Mode.Wait;
	}

}

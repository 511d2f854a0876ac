#define ASYNC_LOAD
using System;
using System.Collections.Generic;
#if ASYNC_LOAD
using System.IO;
using MovementEffect;
#endif

public class DownloadData
{
    #region attribute
    public string type;
    public string file;
    public string ext;
    public string path;
    public string category;
    public string id;
    public int revision;
    public string md5;
    public int loader;
    public string[] tags;
    public UnityEngine.AssetBundle asset;
    public byte[] bytes;
    public DownloadData pack;

    public enum STATE
    {
        UNKNOWN = -1,
        NOT_EXISTS = 0,
        OBSOLETE,
        DOWNLOADING,
        DL_ERROR,
        EXISTS,
        LOADING,
        LOAD_ERROR,
        LOADED,
    }
    public STATE state = STATE.UNKNOWN;
    public int refcount;
    public bool immediate;

    // ダウンロードするべき状態か？
    public bool NeedDownload
    {
        get
        {
            return (state == STATE.NOT_EXISTS
              || state == STATE.OBSOLETE
              || state == STATE.DL_ERROR);
        }
    }

    // ダウンロード中か？
    public bool Downloading
    {
        get { return state == STATE.DOWNLOADING; }
    }

    // 存在している状態か？
    public bool Exists
    {
       get { return state == STATE.EXISTS;  }
    }

    // ロード中か？
    public bool Loading
    {
        get { return state == STATE.LOADING;  }
    }

    public System.Action<DownloadData> dlgt;
    public bool expect_cache;
    public Int64 file_size;
    public bool redirect;

    #endregion
    #region implement
    public bool IsReadyToUse
    {
        get
        {
            if (pack != null)
            {
                return pack.asset != null;
            }
            return bytes != null || asset != null;
        }
    }

    public void CheckState()
    {
        if (pack != null)
        {
            pack.CheckState();
            return;
        }

        if (IsReadyToUse)
        {
            state = STATE.LOADED;
            return;
        }

        // そのファイルやディレクトリがあるかないか確認
        string filename = string.Empty;

        // ストリーミングアセットに存在するか

        bool streamingasstsData = System.Array.IndexOf(tags, "tutorial_data") != -1;
        if (streamingasstsData)
        {
            filename = UnityEngine.Application.streamingAssetsPath + System.IO.Path.DirectorySeparatorChar + path + file + "." + ext;
        }
        else
        {
            filename = ABD.GetAssetDownloadPath() + path + file + "." + ext;
        }
        
        if (string.Compare(type, "rawdata") != 0)
        {
            filename = filename + ".unity3d";
        }

        // あったら
        if (System.IO.File.Exists(filename) || streamingasstsData)
        {
            // 更新データはあるか
            if (ABD.FileMD5.ContainsKey(id) && ABD.FileMD5[id] == md5)
            {
                state = STATE.EXISTS;
            }
            else
            {
                if(streamingasstsData)
                {
                    redirect = true;
                }
                state = STATE.OBSOLETE;
            }
        }
        else
        {
            state = STATE.NOT_EXISTS;
        }
    }
    #endregion
}
public class PackData
{
    public List<DownloadData> data_list = new List<DownloadData>();
    public Dictionary<string, DownloadData> data_dic = new Dictionary<string, DownloadData>();
    public Dictionary<string, List<DownloadData>> directory_dic = new Dictionary<string, List<DownloadData>>();
    public Dictionary<string, List<DownloadData>> category_dic = new Dictionary<string, List<DownloadData>>();
    public Dictionary<string, List<DownloadData>> tag_dic = new Dictionary<string, List<DownloadData>>();

    public void Clear()
    {
        data_list.Clear();
        data_dic.Clear();
        directory_dic.Clear();
        category_dic.Clear();
        tag_dic.Clear();
    }
}

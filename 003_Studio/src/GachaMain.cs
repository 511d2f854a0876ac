/*
 * Gacha scene controller. Start loads the background, starts the gacha BGM, waits for the data
 * tables, creates the UI root and, once the intro tutorial is done, requests the pack list.
 * OnGetGachaList passes the packs and free-draw timestamps to the UI. Teardown stops sound
 * effects, aborts a pending request and unloads the background.
 */
using System;
using System.Collections;
using UnityEngine;

public class GachaMain : SceneObject
{
    private const string BG_NAME = "bg_41.png";
    public bool develop;
    [HideInInspector]
    public GachaUI m_ui_main;
    private SvGachaPack[] m_gacha_list;
    private ConnectBase m_connect;
    private string bg_path = string.Empty;

    protected override void OnSingletonAwake()
    {
    }

    protected override void OnSingletonDestroy()
    {
        SeManager.StopSE();
        // Aborting stops a late response from reaching a scene that is being destroyed.
        if (this.m_connect != null && this.m_connect.IsConnecting)
        {
            this.m_connect.Abort();
        }
        // bg_path stays empty if Start never ran, and in that case there is nothing to unload.
        if (!string.IsNullOrEmpty(this.bg_path))
        {
            AssetBundleManager.UnloadFile(this.bg_path);
        }
        if (!AssetBundleManager.EnableCache)
        {
            SimGround.EnableDestoryWhenChangeScene();
        }
        base.OnSingletonDestroy();
    }

    public override void OnRebootTransition()
    {
        SimGround.EnableDestoryWhenChangeScene();
    }

    private IEnumerator Start()
    {
        this.bg_path = "Assets/Download/Textures/Drama/Bg/bg_41.png";
        IEnumerator itr = AssetBundleManager.WaitForLoad(this.bg_path, false);
        // Each frame advances the background load by one step; the BGM starts only after the load
        // finishes.
        while (itr.MoveNext())
        {
            yield return null;
        }
        BgmManager.StartScene("gacha");
        // The UI is created only after the data tables finish loading.
        while (DataTableManager.IsLoading())
        {
            yield return null;
        }
        string prefab = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Gacha/GachaUIRoot.prefab";
        GameObject obj = UIManager.Create(prefab, null, null);
        this.m_ui_main = obj.GetComponent<GachaUI>();
        this.m_ui_main.m_gacha_bg.mainTexture = (ResourceLoader.Load(this.bg_path) as Texture2D);
        this.m_connect = new ConnectBase();
        // Before the intro tutorial is done, no list is requested and the UI gets no packs.
        if (TutorialManager.IsIntroDone)
        {
            this.m_connect.Request(GameGachaRequest.Create(), new Action<bool, ServerWebResponse>(this.OnGetGachaList), true, false, null, null);
        }
    }

    private void OnGetGachaList(bool success, ServerWebResponse resp)
    {
        if (success)
        {
            // A destroyed Unity object compares equal to null, so a response that arrives after
            // the scene is gone is dropped.
            if (this == null)
            {
                return;
            }
            GameGachaResponse gameGachaResponse = (GameGachaResponse)resp;
            this.m_gacha_list = gameGachaResponse.packs;
            this.m_ui_main.SetGachaList(this.m_gacha_list);
            // The cast requires the UI root's GachaUI component to be a GachaNewUI.
            GachaNewUI gacha_new_ui = (GachaNewUI)this.m_ui_main;
            gacha_new_ui.SetGachaFreeTs(gameGachaResponse.daily_count, gameGachaResponse.gachaFreeNextRecTs);
            gacha_new_ui.SetGachaFreePremiumTs(gameGachaResponse.gachaFreePremiumTs);
            SingletonBase<DialogInsertionManager>.Instance.EvalInsertion(InsertionPlaceDef.PUB, new InsertionDialogType[1]);
        }
    }
}

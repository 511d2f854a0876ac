/*
 * One row of the download list, given its manager by Init. Awake hooks both buttons. GetReward
 * forwards the claim and re-syncs the list. DownloadData hands this unit's tag to a downloader
 * prefab and closes the manager; on completion it reopens a list window, creating a new one if the
 * old one was destroyed.
 */
using System;
using PelbeNex.AssetBoundle;
using PelbeNex.CommonTools;
using PelbeNex.SoundManagers;
using UI.Thread;
using UnityEngine;
using GameInterface;
using SGSDK;
namespace PelbeNex.WarPirates
{
	public class NewDownloadUnit : MonoBehaviour {

		private NewDownloadManager manager;


		public string CellDataName = "tutorial_data";
		public int CellOpenArea = 1;
		public int CellRewardID = 1;

		public UIButton ButtonGetRewardUI;
		public UIButton ButtonDownloadDataUI;

		public UILabel FileSizeLabel;
		bool isGoNextArea = false;


		public bool CellGetRewarded;
		public bool CellDownloaded;
		public bool CellDownloadActive;

		public GameObject CellColliderUI;
		public GameObject GetRewardedUI_End;

		public long CellDataSize;

		public void GetReward(GameObject go){

			manager.PreDownloadBonusRequest(CellRewardID);
			manager.UpdateButtonState ();
			manager.StartCoroutine (manager.SynAssetbundleDownloadData ());
			Debug.Log ("GetReward");
		}

		public void DownloadData(GameObject go)
		{

			// Copied now, because the manager may be gone by the time the completion delegate
			// runs.
			isGoNextArea = manager.isGoNextArea;
			UIManager.BeginGroup("download_ui");
			GameObject go2 = UIManager.Create("Assets/Resources/Prefabs/Interfaces/Option/option_download.prefab", PANEL_TYPE.UI_DIALOG);
			UIManager.EndGroup();
			
			BootUI boot_ui = go2.GetComponent ("BootUI") as BootUI;
			if (null != boot_ui) {
				boot_ui.m_ingame_download = true; 
			}
			
			GameObject download = (GameObject)GameObject.Instantiate(Resources.Load("Caldeza/WarPirates/Prefab/DownloadPrefab")) as GameObject;
			download.name = "DownloadPrefab";
			
			DownloadMain download_main = download.GetComponent ("DownloadMain") as DownloadMain;
			download_main.download_tag[0] = CellDataName;
			download_main.m_call_from_option = true;
			// Cleared so that closing the manager for the download does not fire an earlier
			// callback.
			manager.ClosedCallback = null;
			download_main.m_complete_delegate = delegate() {	
				DownloadEnd(download);
				// Unity compares a destroyed component as equal to null. If the Close below led to
				// the manager being destroyed, a fresh window is created here.
				if (manager == null)
				{
					manager = NewDownloadManager.Create();
				}
				
				if (isGoNextArea)
				{
					manager.isGoNextArea = true;
					manager.ClosedCallback = MapMain.Instance.m_map_ui.GotoMapOpen;

				}

				manager.OpenWindow();
				
				
			};
			
			manager.Close();

		}

		private void DownloadEnd(GameObject go = null)
		{
			// Stops the download queue, removes the dialog group created in DownloadData and
			// destroys the downloader object.
			AssetBundleDownload.Instance.Abort ();
			UIManager.ClearGroup("download_ui");
			UnityEngine.Object.Destroy(go);

		}

		public void Init(NewDownloadManager downloadmanager)
		{
			manager = downloadmanager;
		}

		private void ConnectbuttonOnClick () {
			ButtonGetRewardUI.GetComponent<UIEventListener> ().onClick += GetReward;
			ButtonDownloadDataUI.GetComponent<UIEventListener> ().onClick += DownloadData;
		}
		void Awake (){

			ConnectbuttonOnClick ();
			
			
		}


		void Update ()
		{

		}
	}
}

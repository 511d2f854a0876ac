/*
 * Lists downloadable asset-bundle units and the bonus each one grants. SynAssetbundleDownloadData
 * runs from Start and again after a claim; it measures each unit's pending download one tag at a
 * time. OpenWindow gives every unit its manager reference and asks the server which bonuses were
 * already claimed. UpdateButtonState then combines area access, download state and
 * canGetRewardList into each unit's enabled buttons. Claiming locks every reward button and sends
 * the request, and the response re-enables all but the claimed ones.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UI.Thread;
using PelbeNex.AssetBoundle;
using PelbeNex.SoundManagers;
using PelbeNex.Dialog;
using PelbeNex.CommonTools;
using PelbeNex.ConvertTools;
using PelbeNex.Effect;
using PelbeNex.StateMachines;
using PelbeNex.Localizations;
using GameInterface;
using GameDefine;
using GameDefine.Config;
using gossoServerConnection;
using gossoServerCommonComponent;
using gossoServerApp.ServerApplyServerWeb;

namespace PelbeNex.WarPirates
{
	public class NewDownloadManager : FullWindowBase
	{

		public Action ClosedCallback;
		public bool isGoNextArea = false;
		/// <summary>
		/// Indexed in step with DownloadUnitList and also by reward id minus one. It therefore
		/// needs at least as many entries as there are units and as the highest reward id.
		/// </summary>
		public List<bool> canGetRewardList = new List<bool>();

		ConnectBase m_connect;
		public List<NewDownloadUnit> DownloadUnitList = new List<NewDownloadUnit>();
		/// <summary>
		/// Holds the most recently created window; OnClose closes this instance.
		/// </summary>
		static NewDownloadManager m_window;

		private void InitDownloadUnit()
		{
			for (int i = 0; i < DownloadUnitList.Count; i++){
				DownloadUnitList[i].Init(this);
			}
		}
		public static NewDownloadManager Create()
		{
			m_window = (NewDownloadManager)CreateContentAndFullWindow ("Assets/Resources/Caldeza/WarPirates/Prefab/AssetbundleDownload_list", PANEL_TYPE.UI_DIALOG);

			m_window.SetDelegate ();

			return m_window;
		}
		public void OpenWindow()
		{
			SetActiveFullWindow (true);
			Open();

			// The units' button handlers call back into this manager, so they get their reference
			// here before any click.
			InitDownloadUnit();
			GetUserPreDownloadBonusRequest();
		}

		protected override void OnClose()
		{
			m_window.Close();

			if (m_connect != null)
			{
				if (m_connect.IsConnecting)
				{
					m_connect.Abort();
				}
			}

			base.OnClose ();

			// Closing() runs only on a plain close, not when the window was opened for the
			// next-area flow.
			if (isGoNextArea == false){
				Closing();
			}
			
		}
		
		protected override void OnClosed()
		{
			base.OnClosed();

			// ClosedCallback runs before the window is destroyed; NewDownloadUnit clears it before
			// closing the window for a download.
			if (ClosedCallback != null)
			{
				ClosedCallback();
			}
			
			DestroyFullWindow();
		}

		// Use this for initialization
		void Start () {
			// Calls the coroutine by name; the method takes no arguments.
			StartCoroutine("SynAssetbundleDownloadData");
		}

		public void UpdateButtonState (){


			SynAreaDownloadableState();
			SynCanDownloadUI();
			SynGetRewardState ();
		}
		private void SynAreaDownloadableState ()
		{
			for(int i = 0; i < DownloadUnitList.Count; i ++){

				DownloadUnitList[i].CellDownloadActive = CheckUserOpenArea (DownloadUnitList[i].CellOpenArea + 1);

			}
			
		}
		private void SynCanDownloadUI(){
			for(int i = 0; i < DownloadUnitList.Count; i ++){
				
				DownloadUnitList[i].CellColliderUI.SetActive(!DownloadUnitList[i].CellDownloadActive);
				
			}

		}

		public IEnumerator SynAssetbundleDownloadData () {
			// The queue is cleared before and after each unit, so IsDownloadData and TotalSize
			// reflect that unit's tag alone.
			AssetBundleDownload.Instance.ClearDownload();
			
			for(int i = 0; i < DownloadUnitList.Count; i ++)
			{
				AssetBundleDownload.Instance.AddDownloadTag(DownloadUnitList[i].CellDataName);
					string text = Localization.Get("AssetBundle_Download_Cell_FileSizeText");
				if(AssetBundleDownload.Instance.IsDownloadData)
				{
					text += ConvertFileSize(AssetBundleDownload.Instance.TotalSize);
				}
				else
				{
					text += "0MB";
				}
				
				DownloadUnitList[i].FileSizeLabel.text = text;


				// CellDownloaded is false only when the area is open and data remains. Otherwise
				// the download button is disabled, and that includes units whose area is closed.
				if (CheckUserOpenArea(DownloadUnitList[i].CellOpenArea+1) && AssetBundleDownload.Instance.IsDownloadData == true) {
					DownloadUnitList [i].CellDownloaded = false;
				}
				else{
					
					DownloadUnitList [i].CellDownloaded = true;
				}
				
				AssetBundleDownload.Instance.ClearDownload();

			}

			AssetBundleDownload.Instance.Abort();

			SynDownloadStateUI();
			UpdateButtonState();
			
			// Everything above runs synchronously when the coroutine starts; the yield only ends
			// it.
			yield return 0;

		}

		/// <summary>
		/// Converts bytes to a one-decimal string in binary units. For example, 1572864 gives 1.5MB
		/// and 512 gives 0.5KB, so sizes under 1KB are still reported in KB.
		/// </summary>
		public string ConvertFileSize(float size) 
		{
			string fileSizeString = string.Empty;
			if (size >= 1073741824) // 1024 x 1024 x 1024 >= 1GB
			{
				float convertFolat = size/1073741824;
				fileSizeString = convertFolat.ToString ("0.0") + "GB";
			}
			else if (size >= 1048576) // 1024 x 1024 >= 1MB
			{
				float convertFolat = size/1048576;
				fileSizeString = convertFolat.ToString ("0.0") + "MB";
			}
			else
			{
				fileSizeString = (size/1024).ToString ("0.0") + "KB";
			}
	
			return fileSizeString;
		}

		/// <summary>
		/// Callers pass CellOpenArea + 1, so CellOpenArea 2 checks area 3, or area 2 when
		/// isGoNextArea is set. The result is whether UserDataManager.Areas has that key.
		/// </summary>
		private bool CheckUserOpenArea(int cellOpenArea){
			int openArea = cellOpenArea;
			
			if(isGoNextArea == true){
				openArea -= 1;
			}
			
			return UserDataManager.Areas.ContainsKey(openArea);
		}

		private void SynDownloadStateUI(){
			for(int i = 0; i < DownloadUnitList.Count; i ++)
			{
				DownloadUnitList[i].ButtonDownloadDataUI.isEnabled = !DownloadUnitList [i].CellDownloaded;
				
			}
		}

		private void SynGetRewardState ()
		{
			for(int i = 0; i < DownloadUnitList.Count;i++ ){

				// A reward button is enabled only when the bonus is claimable, the unit has
				// nothing left to download and its area is open.
				if (canGetRewardList [i] && DownloadUnitList [i].CellDownloaded && DownloadUnitList [i].CellDownloadActive) {

					DownloadUnitList [i].CellGetRewarded = false;
				}
				else{

					DownloadUnitList [i].CellGetRewarded = true;
				}

			}
			SynGetRewardUI();
		}
		
		private void SynGetRewardUI(){

			for(int i = 0; i < DownloadUnitList.Count; i ++)
			{
				DownloadUnitList [i].ButtonGetRewardUI.isEnabled = !DownloadUnitList [i].CellGetRewarded;

			}
		}

		private void GetUserPreDownloadBonusRequest ()
		{
			// Kept in m_connect so that OnClose can abort it if it is still connecting.
			m_connect = new ConnectBase ();
			m_connect.Request (GameGetUserPreDownloadBonusRequest.Create (), UserPreDownloadBonusResponse, true, false);		
		}
		
		private void UserPreDownloadBonusResponse (bool success, ServerWebResponse resp)
		{
			if (!success) {
				return;
			}
			
			var response = resp as GameGetUserPreDownloadBonusResponse;
			
			UnlockPreDownloadBonusRequest(response.preIds);
		}
		
		private void UnlockPreDownloadBonusRequest(int[] unlockRequest){
			// Every reward is first marked claimable. Each returned id is then switched off, and
			// its unit shows the claimed marker in place of the button.
			LockPreDownloadBonusRequest(false);

			for(int i = 0;i < unlockRequest.Length;i++)
			{
				for (int j = 0; j < DownloadUnitList.Count; j++){
					// Ids match units by CellRewardID, while canGetRewardList is indexed by id
					// minus one, so id 3 clears entry 2.
					if (DownloadUnitList [j].CellRewardID == int.Parse(unlockRequest[i].ToString())){
						canGetRewardList[ int.Parse(unlockRequest[i].ToString())-1 ] = false;
						DownloadUnitList [j].GetRewardedUI_End.SetActive( true);
						DownloadUnitList [j].ButtonGetRewardUI.gameObject.SetActive(false);
					}
				}


				
			}
			UpdateButtonState ();
		}

		public void PreDownloadBonusRequest (int preID)
		{
			Debug.Log ("YYYYYYYY" + preID);
			// Every reward button stays disabled until the claim response arrives. A failed
			// response returns early, so the locked state remains.
			LockPreDownloadBonusRequest(true);
			
			ConnectBase connect = new ConnectBase ();
			connect.Request (GamePreDownloadBonusRequest.Create (preID), GamePreDownloadBonusResponse, true, false);
		}
		
		private void LockPreDownloadBonusRequest(bool lockRequest){

			for(int i = 0; i < DownloadUnitList.Count; i++){
				canGetRewardList[i] = lockRequest == false ? true : false;
			}
			UpdateButtonState();
		}
		
		private void GamePreDownloadBonusResponse (bool success, ServerWebResponse resp)
		{
			if (!success) {
				return;
			}

			var response = resp as GamePreDownloadBonusResponse;
			Debug.Log ("XXXXX" + response.result);
			Debug.Log (response.preIds);
			
			UnlockPreDownloadBonusRequest (response.preIds);
		}
	}
}

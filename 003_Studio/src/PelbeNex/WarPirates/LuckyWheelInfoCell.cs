/*
 * Drives the lucky wheel info panel from the static values in LuckyWheelFreeTimeCounter and from
 * the server's past-winner board. Each frame it refreshes the gem label and shows either the
 * free-play button with its remaining count or the renewal countdown. Start builds the winner icon
 * list from the PBWList child hierarchy and then sets _initialize. The server response handler
 * checks that flag, so a reply arriving before Start or after OnDestroy is dropped.
 * SynPastWinnerInfoformServer requests the board, and the reply fills names, then item icons, then
 * toggles the rows.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelbeNex.WarPirates{
	public class LuckyWheelInfoCell : MonoBehaviour {
		
		bool _initialize = false;
		private static bool requestData = false;
		private LuckyWheelManager _manager;
		
		public LuckyWheelManager manager{get;set;}
		
		
		#region UI
		public GameObject freeTimeCounter;
		public UILabel freeTimeCounterText;
		public GameObject freePlayButton;
		public UILabel freeTimeNumberText;
		public UIButton playOnceButton;
		public UIButton playTenTimeButton;
		public UILabel playOnceCostText;
		public UILabel playTenTimeCostText;
		/// <summary>
		/// Number of PastBestWinner cells looked up by InitPBWListItemIcon, named PastBestWinner1
		/// through PastBestWinner10.
		/// </summary>
		private int ItemCount = 10;

		#endregion

		private SvItemData[] resultBoardResultIconList ;
		public List<GameObject> resultBoardGameObjectList;

		private List<int> resultBoardStateList = new List<int>();
		private List<string> resultBoardNameList =new List<string>();

		//gem
		public UILabel m_gem_label;
		/// <summary>
		/// Caches the last gem total shown so the label is only rebuilt on change; because it
		/// starts at 0, a starting total of 0 leaves the label untouched until the total changes.
		/// </summary>
		public int m_crnt_gem = 0;

		public List<UILabel> resultBoardNameLableList;
		public List<ItemIcon> resultBoardItemIconList;

		/// <summary>
		/// While renewTimer is zero, Update alternates this flag: one frame clears it, then
		/// freeCounterDownTimer runs down from 80 seconds and sets it again with the timer
		/// refilled.
		/// </summary>
		private bool CanAskCountDownTime = true;
		private float freeCounterDownTimer = 80f;
		private float freeCounterDownTime = 80f;
		
		void Awake () {
			requestData = false;
		}
		/*
 * 	freeTimeCounter = 無料プレイ可能カウントダウン時間テキスト
 * freePlayButton = 無料プレイボタン
 * freeTimeNumberText=無料プレイ残り回数テキスト
 * playOnceButton = ルーレット1回プレイボタン
 * 				playTenTimeButton=ルーレット10回プレイボタン
 * playOnceCostText=ルーレット1回プレイ時必要ジェム数
 * 				playTenTimeCostText=ルーレット10回プレイ時必要ジェム数
 * */

		
		public void OnDestroy ()
		{
			_initialize = false;
		}
		//gem
		public void UpdateGenUI()
		{
			// The gem label is optional; the cached value is only updated when a label exists.
			if (m_gem_label != null) {
				if (UserDataManager.Cp.cp_total != m_crnt_gem) {
					m_crnt_gem = UserDataManager.Cp.cp_total;
					
					m_gem_label.text = SimFunc.GetResourcesStr(m_crnt_gem);	
				}
			}
		}
			
		/// <summary>
		/// The long cast drops the fraction before formatting, e.g. 3725.8 seconds is formatted as
		/// 3725.
		/// </summary>
		public string transformTimer(float gametimer)
		{
			
		return TimeUtil.Time2String((long)gametimer,TimeUtil.TIME_TYPE.HHMMSS);
			
		}
		private void Start(){
            // The icon list is filled before _initialize is set, so a response handled afterwards
            // finds all cells.
            InitPBWListItemIcon();
			_initialize = true;
			
			// freeTimeNumberText is optional; the count label shows "freeCount/maxFreeCount", e.g.
			// "1/1".
			if(freeTimeNumberText)
			{
            freeTimeNumberText.gameObject.SetActive(LuckyWheelFreeTimeCounter.freeCount>0);
			
			freeTimeNumberText.text=LuckyWheelFreeTimeCounter.freeCount.ToString()+"/"+LuckyWheelFreeTimeCounter.maxFreeCount;
			}

						freeTimeCounter.SetActive(LuckyWheelFreeTimeCounter.freeCount<=0);
						freePlayButton.SetActive(LuckyWheelFreeTimeCounter.renewTimer>0);
						
		}

		public void Update(){
			
			UpdateGenUI();
			
			if(freeTimeNumberText)
			freeTimeNumberText.gameObject.SetActive(LuckyWheelFreeTimeCounter.freeCount>0);
			
			freeTimeCounter.SetActive(LuckyWheelFreeTimeCounter.freeCount<=0);
			freePlayButton.SetActive(LuckyWheelFreeTimeCounter.freeCount>0);
			
			// Texts are refreshed only while the renewal timer runs, so the countdown text keeps
			// its last value once the timer reaches zero.
			if (LuckyWheelFreeTimeCounter.renewTimer >0) {

				freeTimeCounterText.text =transformTimer(LuckyWheelFreeTimeCounter.renewTimer);

				if(freeTimeNumberText)
				freeTimeNumberText.text=LuckyWheelFreeTimeCounter.freeCount.ToString()+"/"+LuckyWheelFreeTimeCounter.maxFreeCount;
			}
			else{
				if(CanAskCountDownTime){
					CanAskCountDownTime = false;
				}else{

					freeCounterDownTimer -= Time.deltaTime;

					if(freeCounterDownTimer <= 0){
						CanAskCountDownTime = true;
						freeCounterDownTimer = freeCounterDownTime;
					}

				}
			}
		}

        void InitPBWListItemIcon()
        {
            // Cleared first because the list is serialized and may already hold entries, and
            // repeated calls would otherwise append duplicates.
            resultBoardItemIconList.Clear();
            
            Transform UIList = this.transform.FindChild("PBWList");
            Transform UICell=null;
            // Without a PBWList child the list stays empty, and SetResultBoardResultIcon then
            // skips every result through its index check.
            if (UIList != null)
            {
                for (int i = 1; i <= ItemCount; i++)
                {
                    string startString = "PastBestWinner" + i.ToString();
                    // Each of the ten cells must exist with an ItemPosition/LuckyWheelItem child
                    // carrying an ItemIcon.
                    UICell = this.transform.FindChild("PBWList/UIGrid/" + startString);
                    resultBoardItemIconList.Add(UICell.FindChild("ItemPosition/LuckyWheelItem").GetComponent<ItemIcon>());
                    UICell.gameObject.SetActive(false);
                    // Enabling the collider lets the icon receive the clicks routed to
                    // OpenHerowindows.
                    UICell.FindChild("ItemPosition/LuckyWheelItem").GetComponent<ItemIcon>().GetComponent<Collider>().enabled = true;
                }
            }
        }

		#region SetResultBoard

		/// <summary>
		/// Keeps the caller's list reference rather than a copy.
		/// </summary>
		private void SetResultBoardStateList(List<int> stateList){
			resultBoardStateList = stateList;
			SetResultBoardState();
		}

		private void SetResultBoardStateList(int[] stateArray){
			SetResultBoardStateList(ArrayToList(stateArray));
		}

		private void SetResultBoardState(){
			
			// Row i ends up active only when a name exists for that index, e.g. 3 names with 10
			// rows shows rows 0–2; turning an active row off first makes Unity rerun its disable
			// and enable callbacks.
			for(int i = 0; i < resultBoardGameObjectList.Count; i++){
				//active false
				if(resultBoardGameObjectList[i].activeSelf)resultBoardGameObjectList[i].SetActive(false);
				
				//active name
				resultBoardGameObjectList[i].SetActive(resultBoardNameList.Count > i);
				
			}	
			
		}

		private void SetResultBoardNameList(List<string> nameList){
			resultBoardNameList = nameList;
			SetResultBoardName();
		}
		
		private void SetResultBoardNameList(string[] nameList){
			SetResultBoardNameList(ArrayToList(nameList));
		}
		
		private void SetResultBoardName(){
			// Stops at the shorter of the label list and the name list.
			for(int i = 0; i < resultBoardNameLableList.Count; i++){
				if(resultBoardNameList.Count <= i)break;
				resultBoardNameLableList[i].text = resultBoardNameList[i];

			}

		}

		private void SetResultBoardResultIconList(SvItemData[] resultIconList){
			resultBoardResultIconList = resultIconList;

			SetResultBoardResultIcon();
		}

		private void SetResultBoardResultIcon(){

            // Null until the first board response arrives.
            if (resultBoardResultIconList == null)
            {
                return;
            }
			SvItemData t_resultIcon=null;
			for(int i=0;i < resultBoardResultIconList.Length;i ++ ){
				
				t_resultIcon = resultBoardResultIconList[i];
				
				if( t_resultIcon == null) continue;
				// Results beyond the number of icon cells are dropped.
				if(i >= resultBoardItemIconList.Count) continue;
                resultBoardItemIconList[i].SetItem(t_resultIcon.category, t_resultIcon.id, t_resultIcon.num);
                // Clearing the delegate before adding keeps repeated responses from stacking
                // several OpenHerowindows handlers.
                resultBoardItemIconList[i].GetComponent<UIEventListener>().onClick = null;
				resultBoardItemIconList[i].GetComponent<UIEventListener>().onClick += OpenHerowindows;
				// The object name carries the item id as text, which OpenHerowindows parses back
				// into a number.
				resultBoardItemIconList[i].gameObject.name = t_resultIcon.id.ToString();
            }

			
            
		}

		public void OpenHerowindows(GameObject go){

			int heroindexNumber = int.Parse(go.name);
			ChatHeroWindow.CreateAndOpen(heroindexNumber,5);
		}

		#endregion

		#region Past Winner Infomation

		//リザルト掲示板情報を受信
		private void PastWinnerInfofromServer()
		{
			
			ConnectBase t_connect = new ConnectBase();
			// The reply is handled asynchronously in PastWinnerInfoResponse.
			t_connect.Request(GameLuckywheelResultBoardRequest.Create(),PastWinnerInfoResponse);
			
		}
		
		public  void SynPastWinnerInfoformServer(){
			PastWinnerInfofromServer();
		}
		
		private void PastWinnerInfoResponse(bool success,ServerWebResponse resp){
			
			// Drops replies that arrive before Start or after OnDestroy.
			if (!_initialize)
			{
				return;
			}
			
			GameLuckywheelResultBoardResponse t_resp = resp as GameLuckywheelResultBoardResponse;
			if (!success || t_resp == null)
			{
				return;
			}

			// Names are set before the row state because SetResultBoardState decides visibility
			// from the name count; the state is applied again after the icons.
			SetResultBoardNameList(t_resp.resultBoardNameList);
			SetResultBoardResultIconList(t_resp.resultBoardList);
			
			SetResultBoardState();
		}

		List<int> ArrayToList(int[] stateArray){
			// Copies the array into a new list.
			List<int> t_list   =new List<int>(stateArray);
			return t_list;

		}

		List<string> ArrayToList(string[] stateArray){
			List<string> t_list   =new List<string>(stateArray);
			return t_list;
		
		}
		
		#endregion
	}
}

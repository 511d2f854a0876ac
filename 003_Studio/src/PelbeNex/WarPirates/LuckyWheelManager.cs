/*
 * Drives a lucky-wheel minigame from Update through the state machine in LuckyWheelFSM. GameInit
 * asks the server for the wheel contents, LuckywheelDataResponse fills the cells and moves to
 * WaitingBegin, and one of the three play methods sends a result request while the wheel spins in
 * a waiting loop. When LuckyWheelResultResponse arrives, PlayResult stores the winning cell
 * indexes and works out where braking must begin, so the play loop speeds up, cruises, then slows
 * and stops on each winning cell in turn. All of these steps share nowItem, renewRate and
 * gameTimer: the lit cell advances whenever gameTimer reaches renewItemTime, and a higher
 * renewRate fills the timer faster. GameEnd shows the results through LuckyWheelResultWindow and
 * returns to GameInit, which requests fresh data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelbeNex.WarPirates{
public class LuckyWheelManager : MonoBehaviour {

	[SerializeField] UIEventListener m_close_button;

	[SerializeField] protected Transform m_spinner;

    [SerializeField] bool startButton = false;
    [SerializeField] bool pauseButton = false;

    [SerializeField] List<LuckyWheelItemCell> itemList;

    [SerializeField] GameState gameState = GameState.GameInit;

    [SerializeField] int beginItem;
    /// <summary>
    /// Threshold that gameTimer must reach before the lit cell advances. SetItembyNetwork replaces
    /// it with renewItemTimeFinal once server data arrives.
    /// </summary>
    [SerializeField] float renewItemTime = 1.0f;
	public float renewItemTimeFinal = 0.5f;
	/// <summary>
	/// Pause between the rounds of a ten-play. It is measured from _intervalCheckBegin, which the
	/// stopping step records.
	/// </summary>
	[SerializeField] float _gamePlayInterval = 0.8f;
    /// <summary>
    /// Current speed factor. Each frame adds renewRate * 0.01 to gameTimer on top of the frame
    /// time, so a rate of 3 steps faster than a rate of 1. It climbs from renewRateBegin to
    /// renewRateMiddle and is set to 0 when a round stops.
    /// </summary>
    [SerializeField] float renewRate = 1.0f;
    [SerializeField] float renewRateBegin = 1.0f;
    [SerializeField] float renewRateMiddle = 3.0f;
    float _intervalCheckBegin;

    /// <summary>
    /// speedUpItemCount is the number of steps taken to climb from renewRateBegin to
    /// renewRateMiddle; with the defaults the rate goes from 1 to 3 over 10 steps, adding 0.2 per
    /// step. speedDownItemCount is both the number of braking steps and part of the stop offset in
    /// CountShouldStopItemNumber. speedAverageItemCountTotal bounds the cruise at top speed.
    /// </summary>
    [SerializeField] int speedUpItemCount = 10;
    [SerializeField] int speedDownItemCount = 10;
    [SerializeField] int speedAverageItemCountTotal = 15;

    /// <summary>
    /// Holds the winning cell indexes from the server, one per round. shouldStopItemNumberList
    /// holds, for each of them, the cell at which braking must begin, and nowEndItemCount picks the
    /// current round.
    /// </summary>
    [SerializeField] List<int> endItemList;
    [SerializeField] public List<int> shouldStopItemNumberList;
    [SerializeField] int nowEndItemCount = 0;
    [SerializeField] int nowItem = 0;
    [SerializeField] int playOnceCost = 50;
    [SerializeField] int playTenTimesCost = 500;

    [SerializeField] float renewRateAverage;
    /// <summary>
    /// Braking steps left in the current round. GameStart and GameReStart refill it from
    /// speedDownItemCount.
    /// </summary>
    [SerializeField] int speedDownItemCountCounter;
    [SerializeField] int speedAverageItemCount = 0;
    [SerializeField] float gameTimer;
    /// <summary>
    /// beginStop ends acceleration and starts watching for the braking cell. beginStopTrigger is
    /// set once that cell is reached and starts the actual slowdown.
    /// </summary>
    [SerializeField] bool beginStop = false;
    [SerializeField] bool beginStopTrigger = false;


    [SerializeField] GameType gameResult = GameType.Init;

    [SerializeField] LuckyWheelInfoCell gameInfoUI;

    public int beginItemFinal = 1;
    [SerializeField] int freePlayTimeCounter;
    [SerializeField] bool skipPlayState = false;

    [SerializeField] LuckyWheelResultWindow resultUI;
    [SerializeField] int tempNowItem = 0;
    [SerializeField] bool isFirstTempNowItem = true;
	bool isClose = false;
	private ConnectBase m_connect;

    public static LuckyWheelManager instance = null;

    /// <summary>
    /// Each play method takes this lock before its checks, so a second tap cannot send another
    /// request. It is released by the response handler or by the resource-prompt callback.
    /// </summary>
    bool playLocker = false;

    bool CanAskCountDownTime = true;
    float freeCounterDownTimer = 80;
    float freeCounterDownTime = 80;

    public void SkipPlay(bool Checked)
    {
        skipPlayState = Checked;
    }


	#region luckywheel function

	/// <summary>
	/// Runs one GamePlay frame. The order matters: CheckbeginStop and the rate update look at
	/// nowItem before LuckWheelItemActive moves it, and the cell still advances on the step that
	/// stops the round. Example: at 60 frames per second, with renewItemTime 0.5 and renewRate 3,
	/// each frame adds about 0.017 + 0.03, so a step takes about 11 frames.
	/// </summary>
	private void LuckyWheelPlayMechanism()
	{
		gameTimer += Time.deltaTime + renewRate*0.01f;
		if(gameTimer >= renewItemTime)
		{
			SoundIconActive();
			CheckbeginStop();
			LuckWheelrenewRateMechanism();
			LuckWheelItemActive();
			gameTimer = 0;
		}    	
	}

    /// <summary>
    /// Spins the wheel while the result request is outstanding. The first call snapshots the lit
    /// cell into tempNowItem and shows the connecting indicator. Here every step only accelerates,
    /// capped at renewRateMiddle, so no braking happens. Once PlayResult has switched to
    /// GameBeginStart, the state moves to GameStart only when nowItem is back on the snapshot cell,
    /// so the play loop takes over at top speed after whole laps.
    /// </summary>
    private void OptimizationLuckyWheelRotation()
    {
        if (isFirstTempNowItem)
        {
            ResetAllResultCount();
            tempNowItem = nowItem;
            isFirstTempNowItem = false;
            SystemFunction.ShowIndicator(true, Spinner.Msg.Connecting);
        }
        if (gameState == GameState.GameBeginStart && tempNowItem == nowItem )
        {
            gameState = GameState.GameStart;
            SystemFunction.ShowIndicator(false, Spinner.Msg.Connecting);
        }
        else
        {
            // With skipPlayState set, the wheel never steps here, so nowItem stays on tempNowItem
            // and GameBeginStart moves on at its next frame.
            if (!skipPlayState)
            {
                gameTimer += Time.deltaTime + renewRate * 0.01f;
                if (gameTimer >= renewItemTime)
                {
                    renewRate += renewRateAverage * (1f / speedUpItemCount);
                    if (renewRate >= renewRateMiddle)
                    {
                        renewRate = renewRateMiddle;
                    }
                    SoundIconActive();

                    LuckWheelItemActive();
                    gameTimer = 0;
                }
            }
        }
    }

	private void SoundIconActive()
	{
        SeManager.PlaySelect();
	}

	/// <summary>
	/// Counts steps taken at exactly renewRateMiddle and sets beginStop once the count passes
	/// speedAverageItemCountTotal. Counting from 0 with the default of 15, that is the 17th
	/// top-speed step. The counter is not reset between the rounds of a ten-play, so later rounds
	/// set beginStop on their first top-speed step.
	/// </summary>
	private void CheckbeginStop()
	{
		if (renewRate != renewRateMiddle)
		{
			return;
		}
		if (speedAverageItemCount > speedAverageItemCountTotal)
		{
			beginStop = true;
		}
		else
		{
			speedAverageItemCount ++;
		}
	}

	/// <summary>
	/// Before beginStop, raises renewRate by renewRateAverage / speedUpItemCount per step and
	/// clamps it at renewRateMiddle, which keeps the exact comparison in CheckbeginStop reachable.
	/// After beginStop, it holds top speed until nowItem equals this round's braking cell, then
	/// lowers the rate on each step while speedDownItemCountCounter runs down. The step that finds
	/// the counter at 0 credits the winning cell with ResultCount, zeroes the rate and hands over
	/// to GameOneResultEnd.
	/// </summary>
	private void LuckWheelrenewRateMechanism()
	{
		if (!beginStop) {
			renewRate += renewRateAverage * (1 / float.Parse (speedUpItemCount.ToString ()));
			if (renewRate >= renewRateMiddle) {
				renewRate = renewRateMiddle;
			}
		}
		else
		{
			// Indexes shouldStopItemNumberList with nowEndItemCount, so the list needs an entry
			// for every round being played.
			if(nowItem == shouldStopItemNumberList[nowEndItemCount])
			{
				beginStopTrigger = true;
			}

			if (beginStopTrigger) {
				renewRate -= renewRateAverage * (1 / float.Parse (speedDownItemCount.ToString ()));
				if(speedDownItemCountCounter <= 0)
				{
					itemList[endItemList[nowEndItemCount]].ResultCount();
					renewRate = 0;
					gameState = GameState.GameOneResultEnd;
					if(gameResult == GameType.PlayTen)
					{
						// Marks the start of the gap between ten-play rounds; CheckResultCount
						// waits until _gamePlayInterval has passed since this time.
						_intervalCheckBegin = Time.time;
					}
				}
				else
				{
					speedDownItemCountCounter --;
				}
			}
			else
			{
				renewRate = renewRateMiddle;                
			}
		}
	}

	/// <summary>
	/// Works back from each winning cell to the cell where braking must start. From that cell the
	/// wheel advances speedDownItemCount + 1 times before stopping (once per counted braking step,
	/// plus once on the final step). So the start cell is end - (speedDownItemCount mod cell count)
	/// - 1, wrapped into range. Example with 12 cells and speedDownItemCount 10: end 5 gives 5 - 10
	/// - 1 = -6, plus 12 is 6, and 6 + 11 steps lands on 17 mod 12 = 5.
	/// </summary>
	private void CountShouldStopItemNumber()
	{
		shouldStopItemNumberList.Clear ();
        if (endItemList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < endItemList.Count; i++)
		{
			// An out-of-range winning index ends the loop, leaving only the entries computed
			// before it.
			if(endItemList[i] >= itemList.Count)
			{
				return;
			}
			int tempitem = 0;
			int tempTotalTurn = (speedDownItemCount % itemList.Count);
			tempitem = endItemList[i] - tempTotalTurn - 1;
			if( tempitem < 0)
			{
				tempitem = tempitem + itemList.Count;
			}
			shouldStopItemNumberList.Add(tempitem);			
		}
	}

	/// <summary>
	/// Turns off the lit cell, moves nowItem forward by one, wrapping past the last cell to 0 (with
	/// 12 cells, 11 goes to 0), then lights the new cell.
	/// </summary>
	private void LuckWheelItemActive()
	{
		itemList [nowItem ++].DeActiveItemTrigger ();
		if (nowItem >= itemList.Count) {
			nowItem = 0;
		}
        itemList [nowItem].ActiveItem ();
	}

	#endregion

	#region LuckyWheel System function
	/// <summary>
	/// Runs once per frame from Update. GameWaitingResult and GameBeginStart share the waiting
	/// spin. GameStart and GameReStart both refill the braking counter and go to GamePlay, or to
	/// GameEnd when skipping. GameNetworkConnecting does nothing until a response handler moves it
	/// on.
	/// </summary>
	private void LuckyWheelFSM()
	{
		switch(gameState)
		{
		case GameState.GameInit:
			InitDatafromServer();
			InitItem();
			InitInfoUI();
            gameInfoUI.SynPastWinnerInfoformServer();
            // Only LuckywheelDataResponse leaves this state. A failed request closes the wheel
            // in GameInit, so opening it again asks anew.
            gameState = GameState.GameNetworkConnecting;
			break;
		case GameState.WaitingBegin:
            // PlayResult sets startButton, and it takes effect here at the next WaitingBegin. It
            // puts the cruise counter at its total, so the next spin starts braking on its second
            // top-speed step.
            if (startButton)
            {
                speedAverageItemCount = speedAverageItemCountTotal;
				startButton = false;
			}
			break;
        case GameState.GameWaitingResult:
            
            OptimizationLuckyWheelRotation();
            break;
		case GameState.GameBeginStart:
			
			OptimizationLuckyWheelRotation ();
			break;

		case GameState.GameStart:
            // Re-arms the snapshot in OptimizationLuckyWheelRotation for the next play.
            isFirstTempNowItem = true;
            if (skipPlayState)
            {
                gameState = GameState.GameEnd;
            }
            else
            {
                gameState = GameState.GamePlay;
            }
			speedDownItemCountCounter = speedDownItemCount;
			break;
		case GameState.GameReStart:
            if (skipPlayState)
            {
                gameState = GameState.GameEnd;
            }
            else
            {
                gameState = GameState.GamePlay;
            }
			speedDownItemCountCounter = speedDownItemCount;
			break;
		case GameState.GamePlay:
            if (skipPlayState)
            {
                gameState = GameState.GameEnd;
            }
            else
            {
                LuckyWheelPlayMechanism();
            }
			break;
		case GameState.GamePause:
			if(pauseButton == false)
			{
				gameState = GameState.GamePlay;
			}
			break;
		case GameState.GameOneResultEnd:
			CheckResultCount();
            break;
		case GameState.GameEnd:
            // ShowResult reads isClose before it is cleared here. Going back to GameInit reloads
            // the wheel data before the next play.
            ShowResult();
            gameState = GameState.GameInit;
            isClose = false;
            break;
        case GameState.GameNetworkConnecting:
            break;
		}
	}

    /// <summary>
    /// Reads resp.lwbList at the same index as each cell, so the response must carry at least as
    /// many entries as itemList has cells. It also switches the step time to renewItemTimeFinal.
    /// </summary>
    private void SetItembyNetwork(GameLuckywheelInitResponse resp)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetItem(resp.lwbList[i].category,resp.lwbList[i].id,resp.lwbList[i].num);
        }
        beginItem = beginItemFinal;
		renewItemTime = renewItemTimeFinal;

    }

    /// <summary>
    /// Links each cell back to this manager and resets the speed and braking state.
    /// renewRateAverage is the total climb, which the per-step increments divide up.
    /// </summary>
    private void InitItem()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetManager(this);
        }
        renewRate = renewRateBegin;
        beginStop = false;
        beginStopTrigger = false;
        nowEndItemCount = 0;
        renewRateAverage = renewRateMiddle - renewRateBegin;
    }

    private void SynInfoUIData()
    {
        gameInfoUI.playOnceCostText.text = playOnceCost.ToString();
        gameInfoUI.playTenTimeCostText.text = playTenTimesCost.ToString();
    }

    private void InitInfoUI()
    {
        gameInfoUI.manager = this;
    }

    private void SynFreePlayUITime()
    {
        if (gameInfoUI.freeTimeCounter.activeSelf)
        {
            gameInfoUI.freeTimeCounterText.text = SimFunc.GetTimeString(freePlayTimeCounter);
        }
    }

    int gamePlayType = -1; //(1:freePlay 2:playOnce 3:playTenTimes)

    /// <summary>
    /// Acts only in WaitingBegin. It takes the lock first and sends a free play only when
    /// freePlayTimeCounter is 0 or less; otherwise it releases the lock at once. A sent request
    /// moves the state to GameWaitingResult, where the wheel starts spinning, and disables the
    /// buttons.
    /// </summary>
    public void FreePlay()
    {
        if (gameState == GameState.WaitingBegin)
        {
            if (playLocker)
			{
				return;
			}
			playLocker = true;
            if (freePlayTimeCounter <= 0)
            {
                
                gamePlayType = 1;
                LuckyWheelResultfromServer(gamePlayType);
                gameState = GameState.GameWaitingResult;
                SetButtonState(false);
                
            }
            else
            {
                playLocker = false;
            }
            
        }
    }

    /// <summary>
    /// Follows the same flow as FreePlay but is gated on the CP total covering playOnceCost. When
    /// it does not, ResourceConsumeManager.PlayInstruction is shown and its callback releases the
    /// lock.
    /// </summary>
    public void PlayOnce()
    {
        if (gameState == GameState.WaitingBegin)
        {
            if (playLocker)
			{
				return;
			}
			playLocker = true;
            if (UserDataManager.Cp.cp_total >= playOnceCost)
            {
                gamePlayType = 2;
                LuckyWheelResultfromServer(gamePlayType);
                gameState = GameState.GameWaitingResult;
                SetButtonState(false);
            }
            else
            {
                ResourceConsumeManager.PlayInstruction(ConsumeType.CP, playOnceCost,
                (b) =>
                {
					playLocker = false;
				}, null);
            }
        }
    }

    bool CanPlay(int playCost)
    {
        ResourceConsumeManager.PlayInstruction(ConsumeType.CP, playOnceCost,
                (b) =>
                {
				playLocker = false;
				}, null);
        return true;
    }

    /// <summary>
    /// Ten-play version of PlayOnce, gated on playTenTimesCost.
    /// </summary>
    public void PlayTenTime()
    {
        if (gameState == GameState.WaitingBegin)
        {
            if (playLocker)
			{
				return;
			}
			playLocker = true;
            if (UserDataManager.Cp.cp_total >= playTenTimesCost)
            {
                gamePlayType = 3;
                LuckyWheelResultfromServer(gamePlayType);
                gameState = GameState.GameWaitingResult;
                SetButtonState(false);
            }
            else
            {
                ResourceConsumeManager.PlayInstruction(ConsumeType.CP,playTenTimesCost,
                (b)=>
                {
					playLocker = false;
				}, null);
            }
        }
    }

    /// <summary>
    /// Enables or disables all three play buttons together and sets their visual state to match.
    /// </summary>
    void SetButtonState(bool state)
    {
        UIButtonColor.State buttonState = state?UIButtonColor.State.Normal:UIButtonColor.State.Disabled;
        gameInfoUI.freePlayButton.GetComponent<UIButton>().enabled = state;
        gameInfoUI.freePlayButton.GetComponent<UIButton>().SetState(buttonState, true);
        gameInfoUI.playOnceButton.GetComponent<UIButton>().enabled = state;
        gameInfoUI.playOnceButton.GetComponent<UIButton>().SetState(buttonState, true);
        gameInfoUI.playTenTimeButton.GetComponent<UIButton>().enabled = state;
        gameInfoUI.playTenTimeButton.GetComponent<UIButton>().SetState(buttonState, true);
    }

	/// <summary>
	/// Called from the result response. It stores the winning indexes, derives the braking cells
	/// from them, and moves to GameBeginStart, so the waiting spin hands over once it is back on
	/// its snapshot cell.
	/// </summary>
	public void PlayResult(GameType gameType,List<int> resultList)
	{
		endItemList = null;
		endItemList = resultList;
		CountShouldStopItemNumber ();
		gameResult = gameType;
		startButton = true;
        gameState = GameState.GameBeginStart;

	}

	#endregion

    /// <summary>
    /// Only the first instance claims the static instance and sends an early data request. The
    /// close button is wired on every instance.
    /// </summary>
    void Awake()
    {
        if (null == instance)
        {
            instance = this;
            InitDatafromServer();
        }
		m_close_button.onClick =  OnClickCloseButton;
    }
	/// <summary>
	/// During GamePlay, a close jumps to GameEnd with isClose set, so ShowResult lights the winning
	/// cell directly. In any other state the object is deactivated, which stops Update and with it
	/// the state machine.
	/// </summary>
	public void OnClickCloseButton(GameObject go)
	{
		if (gameState == GameState.GamePlay) {
			gameState = GameState.GameEnd;
			isClose = true;
		} else {
			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Runs every frame in GameOneResultEnd. It keeps the landed cell as beginItem and restores the
	/// speed state for another round. Single plays end at once. A ten-play with rounds left returns
	/// unchanged until _gamePlayInterval seconds have passed since the stop, then advances
	/// nowEndItemCount and restarts through GameStart.
	/// </summary>
	private void CheckResultCount()
    {
        beginItem = nowItem;
        beginStop = false;
        beginStopTrigger = false;
        renewRate = renewRateBegin;
        switch (gameResult)
        {
            case GameType.FreePlay:
                gameState = GameState.GameEnd;
                break;
            case GameType.PlayOnce:
                gameState = GameState.GameEnd;
                break;
            case GameType.PlayTen:
                if (nowEndItemCount + 1 < endItemList.Count)
                {
					if(_intervalCheckBegin != 0 && Time.time - _intervalCheckBegin > _gamePlayInterval)
                    {
                        gameState = GameState.GameStart;
						_intervalCheckBegin = 0;
                    }
                    else
                    {
                        return;
                    }

                    nowEndItemCount++;
                }
                else
                {
                    gameState = GameState.GameEnd;
                }
                break;
        }
    }

    /// <summary>
    /// A single play only lands by itself if it played out, so after a skip or a close the winning
    /// cell is lit directly before the one-item window opens. A ten-play always resets the wheel
    /// and lights every winning cell at once. The play buttons are re-enabled last.
    /// </summary>
    void ShowResult()
    {
        switch (gameResult)
        {
            case GameType.FreePlay:
                if (skipPlayState || isClose)
                {
                    ResetAllResultCount();
                    ShowResultItem(endItemList[0]);
                }
                resultUI.OnActiveWindows("Windows_One");
                resultUI.InitResultIcon(itemList[endItemList[0]].GetItem_Category(), itemList[endItemList[0]].GetItem_ItemId(), itemList[endItemList[0]].GetItem_ItemNum());
                break;
            case GameType.PlayOnce:
                if (skipPlayState || isClose)
                {
                    ResetAllResultCount();
                    ShowResultItem(endItemList[0]);
                }
                resultUI.OnActiveWindows("Windows_One");
                resultUI.InitResultIcon(itemList[endItemList[0]].GetItem_Category(), itemList[endItemList[0]].GetItem_ItemId(), itemList[endItemList[0]].GetItem_ItemNum());
                break;
            case GameType.PlayTen:
                ResetAllResultCount();
                ShowResultItem(endItemList);

                resultUI.OnActiveWindows("Windows_Ten");
                List<int> resultItemCategoryList = new List<int>();
                List<int> resultItemIdList = new List<int>();
                List<int> resultItemNumList = new List<int>();
                for (int i = 0; i < endItemList.Count; i++ )
                {
                    resultItemCategoryList.Add(itemList[endItemList[i]].GetItem_Category());
                    resultItemIdList.Add(itemList[endItemList[i]].GetItem_ItemId());
                    resultItemNumList.Add(itemList[endItemList[i]].GetItem_ItemNum());
                }
                resultUI.InitResultIcon(resultItemCategoryList, resultItemIdList, resultItemNumList);
                break;
        }

        SetButtonState(true);
    }

    /// <summary>
    /// Moves the highlight straight to one cell and credits it, without stepping.
    /// </summary>
    void ShowResultItem(int enditem)
    {
        ResetAllResultCount();
        itemList[nowItem].DeActiveItemTrigger();
        nowItem = enditem;
        itemList[enditem].ActiveItem();
        itemList[enditem].ResultCount();
    }

    /// <summary>
    /// Leaves nowItem on the last winning cell, then lights and credits each listed cell; a cell
    /// listed twice is credited twice.
    /// </summary>
    void ShowResultItem(List<int> endItemListTemp)
    {
        nowItem = endItemListTemp[endItemListTemp.Count - 1];
        for (int i = 0; i < endItemListTemp.Count; )
        {
            itemList[endItemListTemp[i]].ActiveItem();
            itemList[endItemListTemp[i]].ResultCount();
            i++;
        }
    }

    void ResetAllResultCount()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].ResetResultCount();
            itemList[i].DeActiveItemTrigger();
        }
    }

    public void OnClickCloseResultButton()
    {
        resultUI.Close();
        
    }

	/// <summary>
	/// The wheel starts hidden; Awake has already sent the first data request.
	/// </summary>
	void Start () {
		gameObject.SetActive (false);
	}

    void Update()
    {
        LuckyWheelFSM();
    }

    #region network function

    /// <summary>
    /// Creates a new connection each time and keeps it in m_connect, which the result request later
    /// reuses. ClearRequest aborts the connection and drops it.
    /// </summary>
    private void InitDatafromServer()
    {
        m_connect = new ConnectBase();
        m_connect.Request(GameLuckywheelInitRequest.Create(), LuckywheelDataResponse, true);

    }

	/// <summary>
	/// On success, applies costs, cells and free-play figures whatever the state. It leaves
	/// GameNetworkConnecting only when result is 0 or 1; any other result keeps the wheel waiting
	/// there.
	/// </summary>
	void LuckywheelDataResponse(bool success, ServerWebResponse resp)
	{
        if (!success)
        {
            if (gameState == GameState.GameNetworkConnecting)
            {
                gameState = GameState.GameInit;
                gameObject.SetActive(false);
            }
			return;
        }
        GameLuckywheelInitResponse d = resp as GameLuckywheelInitResponse;
		playOnceCost = d.playOnceCost;
		playTenTimesCost = d.playTenCost;
		SynInfoUIData();
        SetItembyNetwork(d);
        freeCounterDownTimer = freeCounterDownTime;
        CanAskCountDownTime = true;

        LuckyWheelFreeTimeCounter.freeCount = d.freeplayRemainCount;
        LuckyWheelFreeTimeCounter.maxFreeCount = d.freeplayMaxCount;
        LuckyWheelFreeTimeCounter.renewTimer = d.luckywheelFreeNextRecTs;

        if (gameState == GameState.GameNetworkConnecting)
		{
            if (d.result == 0 || d.result == 1)
            {
                gameState = GameState.WaitingBegin;
            }
		}
	}

	public void ClearRequest()
	{
		if (m_connect != null) {
			m_connect.Abort ();
		}
		m_connect = null;
	}

    /// <summary>
    /// Sends on the connection from the last InitDatafromServer, so m_connect must be set.
    /// </summary>
    void LuckyWheelResultfromServer(int playType)
    {
        m_connect.Request(GameLuckywheelResultRequest.Create(playType), LuckyWheelResultResponse, false);

    }

    /// <summary>
    /// A failure undoes what the play method did: the lock is released, the snapshot is re-armed,
    /// and the state returns to WaitingBegin with the indicator hidden and the buttons enabled. On
    /// success, the result indexes are copied into a list and gamePlayType picks the GameType
    /// passed to PlayResult.
    /// </summary>
    void LuckyWheelResultResponse(bool success, ServerWebResponse resp)
    {
        if (!success)
        {
            playLocker = false;
            isFirstTempNowItem = true;
            gameState = GameState.WaitingBegin;
            SystemFunction.ShowIndicator(false, Spinner.Msg.Connecting);
            SetButtonState(true);
            return;
        }

        GameLuckywheelResultResponse d = resp as GameLuckywheelResultResponse;
        List<int> resultList = new List<int>();
		for(int i = 0;i < d.resultIndex.Length;i++){
			resultList.Add(d.resultIndex [i]);
		}
        switch (gamePlayType)
        {
            case 1: //1:freePlay
                PlayResult(GameType.FreePlay, resultList);      
                GoAnalytics.TrackEvent("Lucky_Wheel", new object[1]
		        {
					new Dictionary<string, object> { { "category", "Gacha" }, { "value", 0 } }
		        });
                break;
            case 2: //2:playOnce
                PlayResult(GameType.PlayOnce, resultList);

                GoAnalytics.TrackEvent("Lucky_Wheel", new object[1]
		        {
					new Dictionary<string, object> { { "category", "Gem_Spend" }, { "value", 500 } }
		        });


				GoAnalytics.TrackEvent("Lucky_Wheel", new object[1]
		        {
					new Dictionary<string, object> { { "category", "Gacha" }, { "value", 500 } }
		        });

                break;
            case 3: //3:playTenTimes
                PlayResult(GameType.PlayTen, resultList);

		        GoAnalytics.TrackEvent("Lucky_Wheel", new object[1]
		        {
					new Dictionary<string, object> { { "category", "Gem_Spend" }, { "value", 5000 } }
		        });


				GoAnalytics.TrackEvent("Lucky_Wheel", new object[1]
		        {
					new Dictionary<string, object> { { "category", "Gacha" }, { "value", 5000 } }
		        });

                break;
        }
		playLocker = false;
    }

    #endregion

    /// <summary>
    /// GameStateCount implicitly takes 10, and GameBeginStart is set to 11 after it.
    /// </summary>
    public enum GameState
	{
		GameInit = 0,
		WaitingBegin = 1,
		GameStart = 2,
		GameReStart = 3,
		GamePlay = 4,
		GamePause = 5,
		GameOneResultEnd = 6,
		GameEnd = 7,
        GameNetworkConnecting = 8,
        GameWaitingResult = 9,
		GameStateCount,
        GameBeginStart = 11,
	}

    /// <summary>
    /// These values are separate from the 1 to 3 codes in gamePlayType; LuckyWheelResultResponse
    /// maps one onto the other.
    /// </summary>
    public enum GameType
    {
        Init = -1,
        FreePlay = 0,
        PlayOnce = 1,
        PlayTen = 2
    }
}
}

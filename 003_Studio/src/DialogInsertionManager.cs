/*
 * Shows a caller-chosen list of insertion dialogs one at a time, in the order the types are given,
 * from a single coroutine. For each type the coroutine runs a check. If the dialog applies, it
 * waits frame by frame or through a nested coroutine until that dialog reports done, then moves on
 * to the next type. IsAnyDialogActive becomes true once any dialog is shown. When the run ends or
 * StopInsertion is called, it goes back to false and every subscriber of the begins and finished
 * events is removed, so handlers must be added again before each run.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DialogInsertionManager : SingletonBase<DialogInsertionManager>  {

	#region events
	
	/// <summary>
	/// Backing delegate for eventBegins, invoked with the dialog type and null just before a helper
	/// dialog starts; emptied at the end of every run and by StopInsertion.
	/// </summary>
	private Action<InsertionDialogType, object> m_OnInsertionDialogBegins;
	public event Action<InsertionDialogType, object> eventBegins
	{
		add { m_OnInsertionDialogBegins += value; }
		remove { m_OnInsertionDialogBegins -= value; }
	}

	/// <summary>
	/// Backing delegate for eventFinished; the special quest helper passes its SpecialQuestTrigger
	/// as the object argument, the other helpers pass null.
	/// </summary>
	private Action<InsertionDialogType, object> m_OnInsertionDialogFinished;
	public event Action<InsertionDialogType, object> eventFinished
	{
		add { m_OnInsertionDialogFinished += value; }
		remove { m_OnInsertionDialogFinished -= value; }
	}

	#endregion

	#region properties

	/// <summary>
	/// Once set by any shown dialog it stays true for the rest of the run; only the end of the
	/// sequence or StopInsertion sets it back to false.
	/// </summary>
	public bool IsAnyDialogActive { get; private set; }

	#endregion

	/// <summary>
	/// Starts the sequence on this component, so StopInsertion's StopAllCoroutines can cancel it;
	/// callers that need to wait for the whole sequence should yield on the coroutine instead.
	/// </summary>
	public void EvalInsertion(InsertionPlaceDef place, params InsertionDialogType[] open_requiers)
	{
		StartCoroutine(EvalInsertion_Coroutine(place, open_requiers));
	}


	/// <summary>
	/// Types are handled strictly in array order, e.g. (LoginBonus, TodaysNews) checks the news
	/// only after the login bonus is done; a repeated type is evaluated again, and an empty array
	/// only resets the flag and the events.
	/// </summary>
	public IEnumerator EvalInsertion_Coroutine(InsertionPlaceDef place, params InsertionDialogType[] open_requiers)
	{
		foreach (InsertionDialogType type in open_requiers)
        {
			switch(type)
			{
				case InsertionDialogType.CpShopOffer:
					// This case only marks a dialog as active and logs a warning; no window opens
					// and nothing is waited for.
					if (IsRequired_CpShopOffer(place))
                    {
                        IsAnyDialogActive = true;

                        Debug.LogWarning(" CpShopOffer is temporarily closed.");
                    }
					break;


				case InsertionDialogType.SpecialQuest:

					if (IsRequierd_SpecialQuest())
					{
                        IsAnyDialogActive = true;
                        yield return StartCoroutine(ShowSpecialQuest());
					}
					break;

                case InsertionDialogType.TodaysNews:
                    // Check runs unconditionally and IsDone is then polled; the active flag turns
                    // true only if IsDone is false on at least one frame, the same as for
                    // HelpedInfo and RentalInfo.
                    TodayInfo.Check();
                    while (!TodayInfo.IsDone())
                    {
                        IsAnyDialogActive = true;
                        yield return null;
                    }
                    break;

                case InsertionDialogType.LoginBonus:
                    // LoginBonus and both league result cases wait only when their Check reports
                    // something to show.
                    if (LoginBonus.Check())
                    {
                        IsAnyDialogActive = true;
                        while (!LoginBonus.IsDone())
                        {
                            yield return null;
                        }
                    }
                    break;

                case InsertionDialogType.ComebackLoginBonus:
                    if (EventLoginBonus.Check())
                    {
                        IsAnyDialogActive = true;
                        yield return StartCoroutine(ShowComebackLoginBonus());
                    }
                    break;
                
                case InsertionDialogType.HelpedInfo:
                    HelpedInfo.Check();
                    while (!HelpedInfo.IsDone())
                    {
                        IsAnyDialogActive = true;
                        yield return null;
                    }
                    break;

                case InsertionDialogType.LeagueResult_PvP:
                    if (LeagueRankingResult.Check_PvP())
                    {
                        IsAnyDialogActive = true;
                        // Both league cases poll the same LeagueRankingResult.IsDone flag.
                        while (!LeagueRankingResult.IsDone)
                        {
                            yield return null;
                        }
                    }
                    break;

                case InsertionDialogType.LeagueResult_GA:
                    if (LeagueRankingResult.Check_GA())
                    {
                        IsAnyDialogActive = true;
                        while (!LeagueRankingResult.IsDone)
                        {
                            yield return null;
                        }
                    }
                    break;

                case InsertionDialogType.RentalInfo:
                    RentalInfo.Check();
                    while (!RentalInfo.IsDone())
                    {
                        IsAnyDialogActive = true;
                        yield return null;
                    }
                    break;
		        	
                case InsertionDialogType.GuildChainRankingReward:
                    if (GuildChainRankingRewardInfo.Check())
                    {
                        // Unlike most cases, the active flag is set inside the wait loop, so a
                        // reward that is already done on entry leaves it unchanged.
                        while (!GuildChainRankingRewardInfo.IsDone)
                        {
                            IsAnyDialogActive = true;
                            yield return null;
                        }
                    }
                    break;

                case InsertionDialogType.GuildGvGTermResult:
                    // The result is shown only when the two point totals sum to a nonzero value,
                    // e.g. 0 and 0 skip it, 3 and 0 show it; the data is set to null afterwards so
                    // the same result is not shown again.
                    if (Guild.GvGTermResultData != null
                        && Guild.GvGTermResultData.en_point + Guild.GvGTermResultData.my_point != 0)
                    {
                        IsAnyDialogActive = true;
                        var info = GvGTermResultInfo.Create();
                        yield return StartCoroutine(info.Begin(Guild.GvGTermResultData));
                        Guild.GvGTermResultData = null;
                    }
                    break;

                case InsertionDialogType.GuildGvGSeasonResult:
                    // The season result also needs battle_result and is cleared after display the
                    // same way.
                    if (Guild.GvgSeasonResultData != null && Guild.GvgSeasonResultData.battle_result != null)
                    {
                        IsAnyDialogActive = true;
                        var season_info = GvGSeasonResultInfo.Create();
                        yield return StartCoroutine(season_info.Begin(Guild.GvgSeasonResultData));
                        Guild.GvgSeasonResultData = null;
                    }                
                    break;

				case InsertionDialogType.LoginDrama:                    
                    if (LoginDrama.Check())
                    {
                        IsAnyDialogActive = true;
                        yield return StartCoroutine(ShowLoginDrama());
                    }
					break;
			}
		}

        // Subscribers are removed after every run, so each caller subscribes again before starting
        // a new sequence.
        IsAnyDialogActive = false;
        m_OnInsertionDialogBegins = null;
        m_OnInsertionDialogFinished = null;
	}

    /// <summary>
    /// Cancels this component's coroutines, including the nested dialog coroutines, without raising
    /// the finished events.
    /// </summary>
    public void StopInsertion() {
        StopAllCoroutines();
        IsAnyDialogActive = false;
        m_OnInsertionDialogBegins = null;
        m_OnInsertionDialogFinished = null;
    }

    /// <summary>
    /// Waits for the current comeback bonus, then checks again and recurses, so several pending
    /// bonuses are shown back to back until Check returns false.
    /// </summary>
    IEnumerator ShowComebackLoginBonus()
    {
        while (!EventLoginBonus.IsDone())
        {
            yield return null;
        }
        if (EventLoginBonus.Check())
        {
            yield return StartCoroutine(ShowComebackLoginBonus());
        }
    }

	/// <summary>
	/// The previous scene decides the quest source: "map" uses the valid quest data, "boot" uses
	/// the guide quest data, and any other scene returns false.
	/// </summary>
	bool IsRequierd_SpecialQuest()
	{
		if (SceneManager.PrevScene.name == "map")
		{
			SvQuestSpecial data = SpecialQuestTrigger.GetValidQuestData();
			if (data != null)
			{
				return true;
			}
		}
		else if (SceneManager.PrevScene.name == "boot")
		{
			SvQuestSpecial data = SpecialQuestTrigger.GetGuideQuestData();
			if (data != null)
			{
				return true;
			}
		}
		return false;
	}

	IEnumerator ShowSpecialQuest()
	{
		if (m_OnInsertionDialogBegins != null) { m_OnInsertionDialogBegins(InsertionDialogType.SpecialQuest, null); }
		// Must pick the same source as IsRequierd_SpecialQuest; any scene other than "boot" falls
		// to the valid quest data.
		SvQuestSpecial quest = SceneManager.PrevScene.name == "boot" ? SpecialQuestTrigger.GetGuideQuestData() : SpecialQuestTrigger.GetValidQuestData();
		SpecialQuestTrigger sp_quest_trigger = new SpecialQuestTrigger(quest);
		while (!sp_quest_trigger.IsDone())
		{
			yield return null;
		}
		if (m_OnInsertionDialogFinished != null) { m_OnInsertionDialogFinished(InsertionDialogType.SpecialQuest, sp_quest_trigger); }
	}

	/// <summary>
	/// Returns true only outside the tutorial and only when at least one offer for the place has
	/// confirmed equal to 0; null or empty offers give false.
	/// </summary>
	bool IsRequired_CpShopOffer(InsertionPlaceDef place)
	{
		if (TutorialManager.IsTutorial) {
			return false;
		}

		SvUserCpShopOfferItem[] offers = UserDataManager.GetOffer(place);
		if (offers == null){
			return false;
		}
		if (offers.Length == 0) {
			return false;
		}
		foreach (var offer in offers) {
			if (offer.confirmed == 0) {
				return true;
			}
		}
		return false;
	}

	IEnumerator ShowCpShopOffer(InsertionPlaceDef place)
	{
		if (m_OnInsertionDialogBegins != null) { m_OnInsertionDialogBegins(InsertionDialogType.CpShopOffer, null); }
		SvUserCpShopOfferItem[] offers = UserDataManager.GetOffer(place);

		bool is_active = true;
		// The window's close callback clears is_active, which ends the wait loop below.
		ShopOfferWindow.Create(place, offers, () => { is_active = false; });

		while (is_active) {
			yield return null;
		}

		if (m_OnInsertionDialogFinished != null) { m_OnInsertionDialogFinished(InsertionDialogType.CpShopOffer, null); }
	}

	IEnumerator ShowLoginDrama()
	{
		if (m_OnInsertionDialogBegins != null) { m_OnInsertionDialogBegins(InsertionDialogType.LoginDrama, null); }
		LoginDrama ld = new LoginDrama();
        // Yields whatever GetDramaName returns, so the name is resolved before PlayDrama runs.
        yield return ld.GetDramaName();
        ld.PlayDrama();
		while (!ld.IsDone())
		{
			yield return null;
		}
		if (m_OnInsertionDialogFinished != null) { m_OnInsertionDialogFinished(InsertionDialogType.LoginDrama, null); }
	}
}

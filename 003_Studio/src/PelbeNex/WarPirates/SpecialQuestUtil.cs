/*
 * Buys extra treasure-box opens with gems, and also holds the gacha screen and ship level-up hint
 * components. OpenSpecialTreasure stores the callback and cost in static fields, prices the next
 * open through GetRequireCount, checks gems, and sends a consume request.
 * CallBackOpenSpecialQuestTreasure stores the server's open count, folds rewards into _items and
 * _crews, and shows the result dialog; closing the dialog calls _sequence_finished(true). A second
 * call before the first reply overwrites _items, _crews, _count and the callback. GachaNewUI
 * routes gacha packs to the premium or free panel and opens the lucky wheel on demand.
 * LevelUpTipUI shows a hint when its ship has enough drawings and gold.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class SpecialQuestUtil
{
    public class Data
    {
        public int itemID = -1;
        public int count = 0;
    }
    private static SvItemData[] _items = null;
    private static long[] _crews = null;
    private static Action<bool> _sequence_finished = null;
    private static Dictionary<int, SpecialQuestUtil.Data> dummyData = new Dictionary <int, Data>();
    /// <summary>
    /// Number of opens so far, as reported by the server; the next price is looked up under
    /// openTimes + 1.
    /// </summary>
    public static int openTimes = 0;
    static int _count = 0;

    public static int GetRequireCount()
    {
        //えぐい事してるかも・・・
        if (BaseDataManager.GetBaseData().treasureBoxList == null) return 0;
        SvTreasureBoxData t = null;
        // E.g. openTimes 2 looks up key 3; a missing key falls back to the last value in the
        // dictionary's enumeration order.
        BaseDataManager.GetBaseData().treasureBoxList.TryGetValue(openTimes + 1, out t);
        if (t == null)
        {
            //多分この回数の時はちゃんと設定してないんだろ
            t = BaseDataManager.GetBaseData().treasureBoxList.Values.Last<SvTreasureBoxData>();
        }
        return t.cost;
    }

    public static bool CanOpenSpecialTreasure(int count, Action<bool> sequence_finished)
    {
        // A zero or negative cost returns false without prompting and without calling the
        // callback.
        if (count <= 0)
            return false;
        int crtGem = CommonUtil.GetUserParam((int)CURRENCY_TYPE.CURRENCY_CP);
        // When gems are short, the purchase prompt receives the callback and the caller stops
        // here.
        if (crtGem < count) {
            ResourceConsumeManager.PlayInstruction(ConsumeType.CP, count, sequence_finished, null);
            return false;
        }
        return true;
    }

    public static void OpenSpecialTreasure(int questID, Action<bool> sequence_finished)
    {
        _crews = null;
        _items = null;
        _sequence_finished = sequence_finished;
        // Stored statically because the prompt lambda and the analytics event read it later.
        _count = GetRequireCount();

        // Captured before the prompt so the lambda reports true only when gems were short
        // beforehand and are sufficient afterwards, e.g. cost 50 with 30 held, then topped up to
        // 60.
        bool hasEnough = ResourceConsumeManager.HasEnough(ConsumeType.CP,_count);

        if (!CanOpenSpecialTreasure(_count, (bool finished) => {
            if (!hasEnough && ResourceConsumeManager.HasEnough(ConsumeType.CP, _count)) {
                _sequence_finished(true);
            } else {
                _sequence_finished(false);
            }
        }))
            return;
        ResourceConsumeOption.Initialize();
        ResourceConsumeManager.Consume(ConsumeType.CP, _count,
            null, true, 
            GameContinuousOpenTreasureBoxRequest.Create(questID),
            CallBackOpenSpecialQuestTreasure);
    }

    private static string GetItemContext()
    {
        string msg = string.Empty;
        // Only reached after a successful response has filled _items.
        foreach (SvItemData item in _items)
        {
            if (item == null) continue;
            string str = ItemUtil.CreateItemText(item.category, item.id, item.num);
            if (!string.IsNullOrEmpty(str)) msg = msg + str + "\n";
        }

        if (_crews != null && _crews.Length > 0)
        {
            // E.g. crew_max 100 with 97 unassigned crews gives total 3, which is below 5 and posts
            // the remaining-slots notice.
            int crnt_crew = CrewUtil.GetUnsetCrewCount();
            foreach (long id in _crews)
            {
                if (UserDataManager.Crews.ContainsKey(id))
                {
                    SvUserCrewData crw = UserDataManager.Crews[id];
                    msg = msg + IconTagDef.Get_24(7, 0) + crw.name + " ★" + crw.rarity + "\n";
                }
            }

            // In the over-capacity case the got-item line is not appended.
            if (crnt_crew > UserDataManager.Param.crew_max)
            {
                SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("RESULT_CREW_GET_OVER"));
            }
            else {
                int total = UserDataManager.Param.crew_max - crnt_crew;
                if (total < 5)
                {
                    SingletonBase<UIInstantMessage>.Instance.Add(string.Format(Localization.Get("RESULT_CREW_GET_REMAIN"), total));
                }

                msg += Localization.Get("QUEST_GOT_ITEM_MESSAGE");
            }
        }
        else {
            msg += Localization.Get("QUEST_GOT_ITEM_MESSAGE");

        }
       

        return msg;
    }

    private static void CallBackOpenSpecialQuestTreasure(bool success, ServerWebResponse response)
    {
        
        if (success)
        {
            GameContinuousOpenTreasureBoxResponse resp = response as GameContinuousOpenTreasureBoxResponse;
            // Taken from the server so the next GetRequireCount prices the following open.
            openTimes = resp.openCount;

            SvQuestRewardData[] data_list = resp.result.rewards;
            var crw_list = resp.result.crews;
            _crews = new long[crw_list.Length];

            for (int i = 0; i < crw_list.Length; i++)
            {
                _crews[i] = crw_list[i].crew_id;
            }

            // Three fixed slots hold gold, food and gems, plus one slot per reward. E.g. 4 rewards
            // with one of them gold gives length 7; slots 3–5 are filled and slot 6 stays null,
            // which GetItemContext skips.
            _items = new SvItemData[data_list.Length + 3];

            _items[0] = new SvItemData();
            _items[0].category = (int)ItemUtil.Category.GOLD;
            _items[0].num = resp.result.win_gold;

            _items[1] = new SvItemData();
            _items[1].category = (int)ItemUtil.Category.FOOD;
            _items[1].num = resp.result.win_food;

            _items[2] = new SvItemData();
            _items[2].category = (int)ItemUtil.Category.CP;
            _items[2].num = resp.result.win_cp;

            int c = 0;
            if (data_list != null && data_list.Length > 0)
            {
                foreach (var reward in data_list)
                {
                    switch (reward.reward_data.category)
                    {
                        case (int)ItemUtil.Category.GOLD:
                            _items[0].num += reward.reward_data.num;
                            // Inside a switch, continue moves to the next reward and skips the
                            // copy into a separate slot.
                            continue;
                        case (int)ItemUtil.Category.FOOD:
                            _items[1].num += reward.reward_data.num;
                            continue;
                        case (int)ItemUtil.Category.CP:
                            _items[2].num += reward.reward_data.num;
                            continue;
                    }

                    _items[3 + c] = reward.reward_data;
                    ++c;
                }
            }

            // _items always has at least three entries here, so every successful response shows
            // the result.
            var ret = (_items != null && _items.Length > 0 || _crews != null && _crews.Length > 0);
            if (ret)
            {
                ShowTreasureResult();
            }

            //include open chest
            GoAnalytics.TrackEvent("Open_one_more_chest", new object[]
			{
				new Dictionary<string, object>
				{
					{
						"category",
						"Gem_Spend"
					},
					{
						"value",
						_count
					}
				}
				
			});
        }
        else {
            // On failure the callback gets false at once and no dialog is shown.
            _sequence_finished(false);


        }
    }

    private static void ShowTreasureResult()
    {
        // GetItemContext also posts the crew-capacity notices.
        string msg = GetItemContext();
        var items = _items;
        var crews = _crews;
        // The sequence reports success only once the item dialog closes.
        ItemUtil.ShowItemGetDialog(items, crews, (resp) =>
            {
                _sequence_finished(true);
            });
    }

}

public class GachaNewUI : GachaUI
{
	public GameObject m_gacha_luckyWheel;
	public UIEventListener m_gacha_luckyWheel_Btn;
	
	GameObject luckyWheel;

	protected override void Awake()
	{
		base.Awake();
        // In the tutorial the wheel is not created here; a wheel button click creates it when
        // needed.
        if (!TutorialManager.IsTutorial)
		luckyWheel = UIManager.Create("Assets/Resources/Caldeza/WarPirates/Prefab/LuckyWheel.prefab", PANEL_TYPE.UI_DIALOG);
		// The wheel button and the button bar stay hidden until SetGachaList runs after the intro.
		m_gacha_luckyWheel_Btn.onClick = OnClicked_LuckyWheel;
		m_gacha_luckyWheel.gameObject.SetActive(false);

		m_gacha_luckyWheel.gameObject.SetActive(false);
		m_buttons.gameObject.SetActive(false);

		m_exec.SetGachaUI(this);
	}

	public override void SetGachaList(SvGachaPack[] gacha_list)
	{
		// Box and Premium share the premium panel, Stepup and Tutorial packs are ignored, and any
		// other type matches no case.
		foreach (SvGachaPack d in gacha_list)
		{
			switch ((GachaTypeDef)d.gacha_type)
			{
			case GachaTypeDef.Box:
			case GachaTypeDef.Premium:
				m_gacha_premium.RegistGachaPack(d, m_exec);
				break;
			case GachaTypeDef.Normal:
				m_gacha_free.RegistGachaPack(d, m_exec);
				break;
			case GachaTypeDef.Stepup:
				break;
			case GachaTypeDef.Tutorial:
				break;
			}
		}
		m_spinner.gameObject.SetActive(false);
		// Before the intro is done, the panels stay hidden.
		if (TutorialManager.IsIntroDone) {
			m_gacha_premium.gameObject.SetActive(true);
			m_gacha_free.gameObject.SetActive(true);
			m_buttons.gameObject.SetActive(true);
			m_gacha_luckyWheel.SetActive(true);
		}
	}

	public void SetGachaFreePremiumTs(long ts)
	{
		m_gacha_premium.SetFreeNextTs = ts;
		m_gacha_premium.SetFreeCount = -1;
	}

	public void SetGachaFreeTs(int count, long ts)
	{
		m_gacha_free.SetFreeNextTs = ts;
		m_gacha_free.SetFreeCount = count;
	}

	private void OnClicked_LuckyWheel(GameObject btn)
	{
		// Creates the wheel lazily when Awake skipped it during the tutorial or when it was
		// destroyed, since Unity's null check also covers destroyed objects.
		if (luckyWheel == null)
			luckyWheel = UIManager.Create("Assets/Resources/Caldeza/WarPirates/Prefab/LuckyWheel.prefab", PANEL_TYPE.UI_DIALOG);
		luckyWheel.SetActive(true);
	}

}
namespace PelbeNex.WarPirates {

    public class LevelUpTipUI : MonoBehaviour
    {
        [SerializeField]private SimShip simshipData;
        [SerializeField]private bool isLevelUpUIActive;
        public GameObject LevelUpTipUISprite;
        [SerializeField] private float TimeCounter;
        public float UpdateRate = 2.0f;      

        void Start()
        {
            // The count includes this component, so 2 or more means another tip already exists
            // under the same parent. Destroy is deferred, so UpdateData still runs once.
            if (transform.parent.GetComponentsInChildren<LevelUpTipUI>().Length >= 2)
            {
                Destroy(gameObject);
            }
            UpdateData();
        }

        void Update()
        {
            // Rechecks the ship every UpdateRate seconds, because UpdateData refills TimeCounter.
            TimeCounter -= Time.deltaTime;
            if (TimeCounter <= 0)
            {
                UpdateData();
            }
        }

        void UpdateData()
        {
            TimeCounter = UpdateRate;
            // Level 0 or a level at or above the maximum never shows the hint.
            if(simshipData.m_ship_level == 0 || simshipData.m_ship_level >= SimDef.SHIP_LEVEL_MAX)
            {
                LevelUpTipUISprite.SetActive(false);
                return;
            }

            if (SimFunc.IsHaveEnoughDrawing(simshipData.m_ship_id,simshipData.m_ship_level) == true
                && SimFunc.IsHaveEnoughGold(simshipData.m_ship_id,simshipData.m_ship_level) == true)
            {
                LevelUpTipUISprite.SetActive(true);
            }
            else
            {
               LevelUpTipUISprite.SetActive(false);
            }
        }
        //each level up info

        public void LevelUpUIDataLink(SimShip simshipclass)
        {
            // Reparenting to the ship also decides which siblings the duplicate check in Start
            // sees, if this runs before Start.
            simshipData = simshipclass;
            transform.SetParent(simshipclass.transform);
            transform.localPosition = Vector3.zero;
        }

    }
}

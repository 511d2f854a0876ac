/*
 * Drives the guild battle map's heads-up display. Awake localizes every button label, wires each
 * button to report its Action value through the one callback set by SetResponseCallback, and hides
 * the start-animation objects that PlayStartAnimation later shows. SetData fills the score panel
 * from GvGDataWork and, while no enemy guild is matched, destroys the move-to-enemy button.
 * SwitchGuildTo, SetLeftTime and SetPhase then update the view as the map changes. Create loads
 * the map UI prefab and returns its GvGHUD component, or null if the root has none.
 */
using UnityEngine;
using System;

public class GvGHUD : MonoBehaviour, IGvGMapObserver
{
	public enum Action
	{
		MoveEnemyMap,
		MoveMyMap,
		HelpButton,
		AgitoButton,
		LogButton,
		GuildButton,
		RankingButton,
		ChatButton,
	}

	[SerializeField]
	private GvGHUD_Progress progressPart;

	[SerializeField]
	private UIButton btnMoveEnemyMap;
	[SerializeField]
	private UILabel labelMoveEnemyMap;

	[SerializeField]
	private UIButton btnMoveMyMap;
	[SerializeField]
	private UILabel labelMoveMyMap;

	[SerializeField]
	private UIButton btnHelp;
	[SerializeField]
	private UILabel labelHelp;

	[SerializeField]
	private UIButton btnAgito;
	[SerializeField]
	private UILabel labelAgito;

	[SerializeField]
	private UIButton btnLog;
	[SerializeField]
	private UILabel labelLog;

	[SerializeField]
	private UIButton btnRanking;
	[SerializeField]
	private UILabel labelRanking;

	[SerializeField]
	private UIButton btnGuild;
	[SerializeField]
	private UILabel labelGuild;

	[SerializeField]
	private UIButton btnChat;
	[SerializeField]
	private UILabel labelChat;

	[SerializeField]
	private UILabel labelTime;

	[SerializeField]
	private UIMarqee marqee;

	System.Action<Action> eventAction;

	[SerializeField]
	private GameObject[] initAnim;

	/// <summary>
	/// Last second written by SetLeftTime. It starts at -1, so the first call with a second in 0–59
	/// always redraws the label.
	/// </summary>
	int sec = -1;

	void Awake()
	{
		progressPart.Awake();
		labelTime.text = string.Empty;

		labelMoveEnemyMap.text = Localization.Get("GVG_MAP_GO_ENEMY_SIDE");
		btnMoveEnemyMap.onClick.Add(
			new EventDelegate(
				() =>
				{
					// eventAction is read at click time, so a callback set after Awake still
					// receives clicks, and clicks are ignored while none is set.
					if(eventAction != null)
					{
						eventAction(Action.MoveEnemyMap);
					}
				}
			)
		);

		labelMoveMyMap.text = Localization.Get("GVG_MAP_GO_MY_SIDE");
		btnMoveMyMap.onClick.Add(
			new EventDelegate(
				() =>
				{
					if(eventAction != null)
					{
						eventAction(Action.MoveMyMap);
					}
				}
			)
		);

		labelHelp.text = Localization.Get("SIM_UI_HELP");
		btnHelp.onClick.Add(
			new EventDelegate(
				() =>
				{
					if(eventAction != null)
					{
						eventAction(Action.HelpButton);
					}
				}
			)
		);

		labelAgito.text = Localization.Get("MAP_UI_TO_HOME_PORT");
		btnAgito.onClick.Add(
			new EventDelegate(
				() =>
				{
					if(eventAction != null)
					{
						eventAction(Action.AgitoButton);
					}
				}
			)
		);

		labelLog.text = Localization.Get("SIM_UI_LOG");
		btnLog.onClick.Add(
			new EventDelegate(
				() =>
				{
					if(eventAction != null)
					{
						eventAction(Action.LogButton);
					}
				}
			)
		);

		labelRanking.text = Localization.Get("SIM_UI_RANKING");
		btnRanking.onClick.Add(
			new EventDelegate(
				() =>
				{
					if(eventAction != null)
					{
						eventAction(Action.RankingButton);
					}
				}
			)
		);

		labelGuild.text = Localization.Get("GUILD_BUTTON_NAME");
		btnGuild.onClick.Add(
			new EventDelegate(
				() =>
				{
					if(eventAction != null)
					{
						eventAction(Action.GuildButton);
					}
				}
			)
		);

		labelChat.text = Localization.Get("SIM_UI_CHAT");
		btnChat.onClick.Add(
			new EventDelegate(
				() =>
				{
					if(eventAction != null)
					{
						eventAction(Action.ChatButton);
					}
				}
			)
		);

		// These stay hidden until PlayStartAnimation turns them back on.
		foreach(var node in initAnim)
		{
			node.SetActive(false);
		}
	}

	public void SetData(GvGDataWork work)
	{
		progressPart.SetProgress(work.MySide, work.EnemySide);
		// An empty enemy guild name is taken as still matching: a notice is queued, the enemy-map
		// button is destroyed, and the enemy half of the progress panel and the vs label are
		// hidden.
		if(string.IsNullOrEmpty(work.EnemySide.GuildName))
		{
			SingletonBase<UIInstantMessage>.Instance.Add(Localization.Get("GVG_MAP_UNDER_MATCHING"));
			if(btnMoveEnemyMap != null)
			{
				Destroy(btnMoveEnemyMap.gameObject);
			}
			progressPart.DeactivateEnemySide();
		}
	}

	public void PlayStartAnimation()
	{
		foreach(var node in initAnim)
		{
			node.SetActive(true);
		}
	}

	public void SetLeftTime(int phase_id, int hour, int min, int sec)
	{
		// Redraws only when the second changes, so per-frame calls with an unchanged time cost one
		// comparison. For example, hour 1, min 5, sec 3 renders as 1:05:03 inside the phase text.
		if(this.sec != sec)
		{
			var time_str = string.Format("{0}:{1:00}:{2:00}", hour, min, sec);
			var base_str = string.Empty;
			if(phase_id == 1)
			{
				base_str = Localization.Get("GVG_MAP_TIME_LEFT_PROVISION");
			}
			else if(phase_id == 2)
			{
				base_str = Localization.Get("GVG_MAP_TIME_LEFT_BATTLE");
			}
			else if(phase_id == 3)
			{
				base_str = Localization.Get("GVG_MAP_TIME_LEFT_RESULT");
			}
			// For a phase id other than 1–3, base_str is empty, so the format yields an empty
			// string and the label is cleared.
			base_str = string.Format(base_str, time_str);
			labelTime.text = base_str;
		}
		this.sec = sec;
	}

	public void SetResponseCallback(System.Action<Action> callback)
	{
		eventAction = callback;
	}

	public void SwitchGuildTo(GvGGuildDataWork work)
	{
		if(work.IsPlayersGuild)
		{
			btnMoveMyMap.gameObject.SetActive(false);

			// Once SetData has destroyed this button, Unity's overloaded null check reports it as
			// null, so the toggle is skipped.
			if(btnMoveEnemyMap != null)
			{
				btnMoveEnemyMap.gameObject.SetActive(true);
			}
		}
		else
		{
			btnMoveMyMap.gameObject.SetActive(true);

			if(btnMoveEnemyMap != null)
			{
				btnMoveEnemyMap.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// An unknown phase leaves the marquee text unchanged, but it is still passed on, and the
	/// progress panel then clears its phase label.
	/// </summary>
	public void SetPhase(int phase)
	{
		if(phase == 1)
		{
			marqee.SetText(Localization.Get("GVG_MAP_MARQEE_PROVISION"));
		}
		else if(phase == 2)
		{
			marqee.SetText(Localization.Get("GVG_MAP_MARQEE_BATTLE"));
		}
		else if(phase == 3)
		{
			marqee.SetText(Localization.Get("GVG_MAP_MARQEE_RESULT"));
		}
		progressPart.SetPhase(phase);
	}

	public void NotifyClick_Location(GvGSymbol location)
	{
		// nop.
	}


	public static GvGHUD Create()
	{
		var root = UIManager.Create(
					"Assets/Resources/Prefabs/Interfaces/GvG/GvgMapUIRoot.prefab", 
					PANEL_TYPE.UI_MAIN);
		var result = root.GetComponent<GvGHUD>();

		return result;
	}
}

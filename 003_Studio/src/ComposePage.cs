using System;
using System.Collections.Generic;
using UnityEngine;
using Compose;

/// <summary>
/// A step page of the compose scene (ComposeMain's pages: ComposeTraining, ComposeEvolve,
/// ComposeJobChange): the player's heroes in its list, each greyed with its label where
/// HeroIconExtend_UnableSelect says the step may not take it, the OK button that sends the step and
/// the back button to the top page. Its step begins with the choice of the base hero.
/// </summary>
public abstract class ComposePage : MonoBehaviour, IComposeComponent
{
	[SerializeField] private UIGrid m_hero_grid;
	[SerializeField] private UIEventListener m_ok_button;
	[SerializeField] private UIEventListener m_back_button;

	private readonly List<ComposeHeroIcon> m_listed = new List<ComposeHeroIcon>();

	protected List<ComposeHeroIcon> Listed
	{
		get { return m_listed; }
	}

	public void OnBeginScene(IComposeSequenceManager sequencer)
	{
		m_ok_button.onClick = go => OnClickOk();
		m_back_button.onClick = go => sequencer.ChangeSeq(ComposeSeqence.TOP);
		SelectBase();
	}

	protected abstract void SelectBase();

	protected abstract void OnClickOk();

	/// <summary>
	/// Lists the player's heroes but the one left out (0: none), as the situation lets each be chosen;
	/// a tap on one that may be calls clicked with its entry.
	/// </summary>
	protected void ListHeroes(HeroIconExtend_UnableSelect.Situation situation, long left_out, Action<ComposeHeroIcon> clicked)
	{
		foreach (ComposeHeroIcon listed in m_listed) {
			Destroy(listed.icon.gameObject);
		}
		m_listed.Clear();
		foreach (SvUserHeroData hero in UserDataManager.Heroes.Values) {
			if (hero.user_hero_id == left_out) {
				continue;
			}
			ComposeHeroIcon entry = new ComposeHeroIcon();
			entry.UserData = hero;
			HeroIcon icon = ShowHero(hero, m_hero_grid.transform);
			icon.eventClicked = tapped => clicked(entry);
			icon.Extend_UnableSelect(situation);
			entry.icon = icon;
			m_listed.Add(entry);
		}
		m_hero_grid.repositionNow = true;
	}

	/// <summary>A hero's icon below the parent.</summary>
	protected static HeroIcon ShowHero(SvUserHeroData hero, Transform parent)
	{
		HeroIcon icon = HeroIcon.Create();
		icon.transform.parent = parent;
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
		icon.SetHero(hero, HeroUtil.IsAwoken(hero.hero_id));
		return icon;
	}

	/// <summary>
	/// Sends the step; on success the player's data that the server answers is taken in and done runs.
	/// </summary>
	protected void Send(ServerWebRequestFunctions request, Action done)
	{
		new ConnectBase().Request(request, (bool success, ServerWebResponse response) => {
			if (success) {
				UserDataManager.SetUserData(response.user_data, true);
				done();
			}
		});
	}
}

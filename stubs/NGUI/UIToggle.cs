// Stand-in for NGUI's UIToggle (NGUI widget kit): keeps its value, turns the others of its group off (a grouped one stays on when tapped again) and runs onChange on a change.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	/// <summary>The enabled toggles.</summary>
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();

	static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		// A toggle of a group is turned off only by another of its group turning on.
		set { if (group == 0 || value || !mStarted) Set(value); }
	}

	protected void OnEnable() { list.Add(this); }

	protected void OnDisable() { list.Remove(this); }

	protected void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;

		if (group != 0 && state)
		{
			for (int i = 0, imax = list.size; i < imax; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb.group == group) cb.Set(false);
				if (list.size != imax)
				{
					imax = list.size;
					i = 0;
				}
				else ++i;
			}
		}

		mIsActive = state;
		if (current == null)
		{
			UIToggle tog = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = tog;
		}
	}
}

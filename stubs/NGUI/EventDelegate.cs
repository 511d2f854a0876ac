// Stand-in for NGUI's EventDelegate (NGUI widget kit): a callback kept in a list and executed by the widget that owns the list.
using System.Collections.Generic;

/// <summary>
/// Holds only a plain callback, unlike NGUI's EventDelegate, which can also name a target and a
/// method to call by reflection, with parameters.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();

	Callback mCachedCallback;

	public bool oneShot = false;

	public EventDelegate() { }

	public EventDelegate(Callback call) { mCachedCallback = call; }

	public bool Execute()
	{
		if (mCachedCallback == null) return false;
		mCachedCallback();
		return true;
	}

	/// <summary>Runs every delegate of the list; one-shot delegates are removed once run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.mCachedCallback == callback) return d;
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list)
			if (d == ev || (d != null && d.mCachedCallback != null && d.mCachedCallback == ev.mCachedCallback)) return;
		list.Add(ev);
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return;
		list.Clear();
		if (callback != null) list.Add(new EventDelegate(callback));
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		if (del != null) list.Add(del);
	}
}

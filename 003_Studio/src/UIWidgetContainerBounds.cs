/*
 * A widget that, on start and whenever CollectChildren runs, gathers every UIWidget in its
 * hierarchy, inactive ones and its own included. Each collection replaces the list with a new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWidgetContainerBounds : UIWidget
{
	List<UIWidget> children = new List<UIWidget>();

	protected override void OnStart()
	{
		base.OnStart();
		CollectChildren();
	}
	public List<UIWidget> GetChildren()
	{
		return children;
	}
	public void CollectChildren()
	{
		children.Clear();
		UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>(true);
		children = new List<UIWidget>();
		children.AddRange(widgets);
	}
}

// Stand-in for NGUI's UICenterOnChild (NGUI widget kit): moves the parent scroll view so a child stands at the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	/// <summary>Told the index (among the active children) of the child that re-centring settled on.</summary>
	public System.Action<int> onPageSend;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected void OnEnable() { Recenter(); }

	/// <summary>Centres on the child nearest to the panel's centre.</summary>
	public void Recenter()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || sv.panel == null) return;
		Vector3 center = PanelCenter(sv.panel);
		Transform closest = null;
		int index = -1, page = 0;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = (t.position - center).magnitude;
			if (d < min)
			{
				min = d;
				closest = t;
				index = page;
			}
			++page;
		}
		if (closest == null) return;
		CenterOn(closest);
		if (onPageSend != null) onPageSend(index);
	}

	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || target == null) return;
		mCenteredObject = target.gameObject;
		Transform panelTrans = sv.panel.transform;
		Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(PanelCenter(sv.panel));
		if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		else if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;
		sv.MoveRelative(-offset);
	}

	static Vector3 PanelCenter(UIPanel panel)
	{
		Vector3[] c = panel.worldCorners;
		return (c[0] + c[2]) * 0.5f;
	}
}

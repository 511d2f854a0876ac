// Stand-in for NGUI's UIRect (NGUI widget kit): the base of widgets and panels; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>The nearest widget or panel above this one.</summary>
	public UIRect parent
	{
		get
		{
			Transform p = transform.parent;
			return p != null ? NGUITools.FindInParents<UIRect>(p.gameObject) : null;
		}
	}

	/// <summary>This alpha times the alphas of the rects above it.</summary>
	public virtual float CalculateFinalAlpha(int frameID)
	{
		UIRect p = parent;
		return p != null ? p.CalculateFinalAlpha(frameID) * alpha : alpha;
	}

	protected virtual void Awake() { }

	protected void Start() { OnStart(); }

	protected virtual void OnStart() { }

	/// <summary>Runs each frame; a widget does its own frame's work in OnUpdate.</summary>
	public void Update() { OnUpdate(); }

	protected virtual void OnUpdate() { }

	public void ParentHasChanged() { }
}

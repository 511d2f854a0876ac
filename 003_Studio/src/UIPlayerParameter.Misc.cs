using UnityEngine;

/// <summary>
/// The header's leader: the picture of the hero who leads the fleet and the button that changes
/// it.
/// </summary>
public partial class UIPlayerParameter
{
	[SerializeField] private UIPlayerLeaderSetButton m_leader_set_button;
	[SerializeField] private UITexture m_leader_tex;

	public UIPlayerLeaderSetButton GetLeaderSetButton
	{
		get { return m_leader_set_button; }
	}

	public UITexture GetLeaderTex
	{
		get { return m_leader_tex; }
	}
}

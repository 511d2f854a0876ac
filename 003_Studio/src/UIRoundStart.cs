using UnityEngine;

/// <summary>
/// The round start display of a grand arena match or a chain battle: the round number (rounds
/// count from 0 in the start data, from 1 on screen).
/// </summary>
public class UIRoundStart : MonoBehaviour
{
	public UILabel m_round_label;

	public void SetRoundGA(int round)
	{
		SetRound("BTL_LBL_ROUND_GA", round);
	}

	public void SetRoundChain(int round)
	{
		SetRound("BTL_LBL_ROUND_CH", round);
	}

	void SetRound(string key, int round)
	{
		if (m_round_label == null) return;
		m_round_label.text = Localization.Get(key).Replace("{0}", (round + 1).ToString());
	}
}

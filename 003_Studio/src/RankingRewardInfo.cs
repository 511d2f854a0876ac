/*
 * Holds serialized label references for a ranking reward info panel.
 */
using UnityEngine;

public class RankingRewardInfo : MonoBehaviour
{
    public UILabel m_end_time;

	public UILabel m_rank;

	public UILabel m_reward_duraration;
}

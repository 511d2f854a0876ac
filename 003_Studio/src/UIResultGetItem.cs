using UnityEngine;

/// <summary>
/// One reward in the result's item list: the icon of the item got (and whether it was a fixed drop).
/// </summary>
public class UIResultGetItem : MonoBehaviour
{
	public UIResultItem m_owner;
	public ItemIcon m_item_icon;
	public SvQuestRewardData m_reward;
	public string m_param;

	public void SetItemData(SvQuestRewardData reward, string param)
	{
		m_reward = reward;
		m_param = param;
		m_item_icon.SetItem(reward.reward_data, reward.is_fixed == 1);
	}
}

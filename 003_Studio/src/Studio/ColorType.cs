/*
 * Named integer color values, where some names share one value.
 */
using UnityEngine;

namespace Studio
{
	public enum ColorType
	{
		JackBlack = 2631720,
		DramaLogTalker = 4251856,
		LessResource = 16728128,
		InstMessage_Accept = 65535,
		/// <summary>
		/// Shares 65535 with InstMessage_Accept, so ToString on that value may return either name.
		/// </summary>
		Chat_System = 65535,
		Chat_Channel = 16777215,
		Chat_All = 16039042,
		Chat_Alliance = 15963648,
		Chat_ItemLink = 16774214,
		BattleError = 16728128,
		CampaignNo = 16776960,
		SkillName = 5125887,
		JobChange = 32768,
		EventSpSkill = 40191
	}
}

/*
 * Fills one pickup-hero cell in the lineup preview. SetItem looks up the hero's base data, shows
 * its status at rarity 6, writes the active skill name and explanation, lists the passive skill
 * names plus an area special skill when one applies, shows a job-change skill or hides that label,
 * and sets the type icon and character texture. Awake blanks the text labels before any data
 * arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaItemPreviewCell : MonoBehaviour
{
	public UITexture charaTex;

	public HeroStatus heroStatus;

	public UISprite rarity;

	public UILabel name;

	public UISprite unit_type_icon;

	public UILabel active_skill;

	public UILabel passive_skill;

	public UILabel job_change_skill;

	private void Awake()
	{
		this.name.text = string.Empty;
		this.active_skill.text = string.Empty;
		this.passive_skill.text = string.Empty;
		this.job_change_skill.text = string.Empty;
	}

	public void SetItem(SvGachaHero item)
	{
		this.passive_skill.color = Color.white;
		SvHeroData svHeroData = BaseDataManager.GetBaseData().heroList[item.hero_id];
		if (this.rarity != null)
		{
			// Multiplies the current width, so the sprite must start at one star's width, e.g. 20
			// wide and rarity 3 gives 60; a second call would scale it again.
			this.rarity.width = this.rarity.width * item.rarity;
		}
		int num;
		if (this.heroStatus != null)
		{
			// Always previews rarity 6 at that rarity's level cap; the fourth argument is the
			// steps above the hero's initial rarity, e.g. init_rarity 4 gives 2.
			num = 6;
			SvHeroRarityData svHeroRarityData = BaseDataManager.GetBaseData().heroRarityList[num];
			this.heroStatus.SetHero(svHeroData.id, num, svHeroRarityData.levelcap, num - svHeroData.init_rarity, 0, HeroUtil.IsAwoken(svHeroData.id), HeroUtil.GetEventSpecialPoint(svHeroData.id), HeroUtil.GetEventSpecialExp(svHeroData.id), 0, 0);
		}
		string text = string.Empty;
		List<ClHeroSkillData> heroSkillList = HeroUtil.GetHeroSkillList(item.hero_id, true);
		foreach (ClHeroSkillData current in heroSkillList)
		{
			SvHeroSkillData svHeroSkillData = BaseDataManager.GetBaseData().heroSkillList[current.key.id];
			// Each active skill overwrites the label, so if there are several, only the last one
			// is shown; the other skills are only listed by name.
			if (CharaSkillController.IsActiveSkill(current.skill_type))
			{
				string text2 = "[ " + svHeroSkillData.name + " ]";
				ColorCode.ApplyColor_String(ref text2, ColorType.SkillName);
				text2 += "\n";
				text2 += svHeroSkillData.explanation;
				ColorCode.ApplyColor_String(ref text2, ColorType.JackBlack);
				this.active_skill.text = text2;
			}
			else
			{
				text += svHeroSkillData.name;
				text += "\n";
			}
		}
		int num2 = 0;
		HeroInfoSkillData heroInfoSkillData = new HeroInfoSkillData(HeroInfoSkillType.AreaSP, item.hero_id, item.level, num2, null);
		if (heroInfoSkillData.HasSpecial && heroInfoSkillData.IsSpecialAvailability)
		{
			string text3 = string.Format("{0}", heroInfoSkillData.SkillName);
			ColorCode.ApplyColor_String(ref text3, ColorType.EventSpSkill);
			text = text + text3 + "\n";
		}
		ColorCode.ApplyColor_String(ref text, ColorType.JackBlack);
		this.passive_skill.text = text;
		SkillSetWork skillSetWork = new SkillSetWork(svHeroData.id, 1, 1);
		// A skill_id of 0 means no job-change skill, and the whole label object is hidden.
		if (skillSetWork.JCSkill.skill_id != 0)
		{
			string name = BaseDataManager.GetBaseData().heroSkillList[skillSetWork.JCSkill.skill_id].name;
			string text4 = string.Format("{0}\n{1}", Localization.Get("PICKUP_JOB_CHANGE_SKILL"), name);
			ColorCode.ApplyColor_String(ref text4, ColorType.JobChange);
			this.job_change_skill.text = text4;
		}
		else
		{
			this.job_change_skill.gameObject.SetActive(false);
		}
		this.unit_type_icon.spriteName = HeroUtil.GetHeroTypeIconName(item.hero_id, HeroUtil.IsAwoken(item.hero_id), 0);
		string texturePath = HeroUtil.GetTexturePath(svHeroData.id, CharacterData.CHARA_TEX_SIZE.M_SIZE);
		// The path matches the one GachaItemPreviewList preloads, so the texture is ready by the
		// time the cell is built.
		this.charaTex.mainTexture = (ResourceLoader.Load(texturePath) as Texture2D);
	}
}

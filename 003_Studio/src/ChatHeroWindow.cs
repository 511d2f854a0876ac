using UnityEngine;

/// <summary>
/// A hero shown large in a window of its own: its picture (awakened or not), name, rarity and
/// level. Opened for a hero of the player's (by its user hero id) or for any hero by its data.
/// </summary>
public class ChatHeroWindow : WindowSystem
{
	private const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Common/chat_hero_window.prefab";

	[SerializeField]
	private UITexture m_texture;

	[SerializeField]
	private UILabel m_name;

	[SerializeField]
	private UILabel m_level;

	[SerializeField]
	private UISprite[] m_rarity_stars;

	/// <summary>
	/// Opens the window on one of the player's heroes.
	/// </summary>
	public static ChatHeroWindow CreateAndOpen(long user_hero_id, bool is_user_hero)
	{
		SvUserHeroData hero = UserDataManager.Heroes[user_hero_id];
		return CreateAndOpen(hero.hero_id, hero.rarity, hero.level, hero.job_level, HeroUtil.IsAwoken((HeroAwakeningTypeDef)hero.awakening_type));
	}

	public static ChatHeroWindow CreateAndOpen(int hero_id, int rarity, int level = 1, int job_level = 0, bool is_awaken = false, int panel_depth = 0, bool is_dialog = false)
	{
		GameObject go = UIManager.Create(PREFAB_PATH, is_dialog ? PANEL_TYPE.UI_DIALOG : PANEL_TYPE.UI_MAIN);
		ChatHeroWindow window = go.GetComponent<ChatHeroWindow>();
		window.Setup(hero_id, rarity, level, is_awaken);
		window.Open();
		return window;
	}

	private void Setup(int hero_id, int rarity, int level, bool is_awaken)
	{
		ClHeroData hero_data = DataTableManager.GetData<ClHeroData>(hero_id);
		HeroAwakeningTypeDef awakening = is_awaken ? HeroAwakeningTypeDef.Awakening : HeroAwakeningTypeDef.Normal;
		// A hero whose data names no picture has no path (HeroUtil.GetTexturePath gives null) and shows none.
		string path = HeroUtil.GetTexturePath(hero_data.character_id, CharacterData.CHARA_TEX_SIZE.L_SIZE, awakening);
		m_texture.mainTexture = path == null ? null : (Texture2D)ResourceLoader.Load(path);
		m_name.text = HeroUtil.GetName(hero_id);
		m_level.text = level.ToString();
		for (int i = 0; i < m_rarity_stars.Length; i++)
		{
			m_rarity_stars[i].gameObject.SetActive(i < rarity);
		}
	}
}

/// <summary>
/// A character (master table row): its pictures for each size, background and voice set.
/// </summary>
public class CharacterData
{
	public enum CHARA_TEX_SIZE
	{
		S_SIZE,
		M_SIZE,
		L_SIZE,
		LL_BG,
	}

	/// <summary>The pictures of one size: before and after awakening.</summary>
	public class CharaTexData
	{
		public string tex_0;
		public string tex_1;
	}

	public DataTableKey key;

	public CharaTexData[] chara_tex_data;		// CHARA_TEX_SIZE ごと
	public string chara_bg_tex_path;
	public int id_voice_set;					// -1ならボイス無し
}

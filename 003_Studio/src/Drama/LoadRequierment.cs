namespace Drama
{
	/// <summary>
	/// Where the drama's pictures are loaded from: the character pictures by size
	/// (CharacterData.CHARA_TEX_SIZE order: S, M, L, then the LL background).
	/// </summary>
	public static class LoadRequierment
	{
		public static readonly string[] CHARA_TEX_PATH = {
			"Assets/Download/Textures/Drama/Chara/S/",
			"Assets/Download/Textures/Drama/Chara/M/",
			"Assets/Download/Textures/Drama/Chara/L/",
			"Assets/Download/Textures/Drama/Bg/",
		};
	}
}

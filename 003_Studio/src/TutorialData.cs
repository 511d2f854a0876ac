using UnityEngine;

/// <summary>
/// チュートリアルデータ
/// </summary>
public class TutorialData
{
	/// <summary>
	/// イントロ進行度
	/// </summary>
	public int intro_progress;

	/// <summary>
	/// ゲーム内チュートリアル進行度
	/// </summary>
	public long ingame_progress;

	/// <summary>
	/// チュートリアルガチャ所持ヒーローデータ
	/// </summary>
	public SvUserHeroData tutorial_gacha_hero_data;
}

/*
 * Shows one attacking player during the map replay. BuildIcon fills in the name, commander
 * portrait, frame and guild-leader mark from a log entry and keeps that entry's user id.
 * GvgMapUpdatePlayer compares this id to decide whether the next log can reuse the icon. Attack
 * and Jump play tweens and Stop rewinds them, while MoveTo is a coroutine the caller waits on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GvgAttackerIcon : MonoBehaviour
{
	public UITexture hero_texture;
	public UISprite hero_type;
	public UILabel name;
	public UISprite guild_leader; // ギルドリーダーか否か

	public UIPlayTween attack;
	public UIPlayTween jump;
	private int user_id;
	public int UserId { get{ return user_id; } }

	private const int TW_GROUP_ATTACK = 1;
	private const int TW_GROUP_JUMP = 2;

	public void BuildIcon(GvgAttackLogWork data) {
		user_id = data.attacker_user_id;
		this.name.text = data.attacker_name;
		var is_awaked = data.attacker_hero_aw == (int)HeroAwakeningTypeDef.Awakening;

		ClHeroData heroData = DataTableManager.GetData<ClHeroData>((long)data.attacker_hero_id);
		// The texture path combines the commander's character_id, the small size and the awakening
		// value, so the awakening value also selects the texture.
		string resName = HeroUtil.GetTexturePath(heroData.character_id, CharacterData.CHARA_TEX_SIZE.S_SIZE, (HeroAwakeningTypeDef)data.attacker_hero_aw);
		Texture2D tex = (Texture2D)ResourceLoader.Load(resName);
		this.hero_texture.mainTexture = tex;
		this.hero_type.spriteName = HeroUtil.GetHeroIconFrameName(data.attacker_hero_id, is_awaked); // スプライト名
		// ギルドリーダー
		HeroIcon.SetGuildLeaderIcon(guild_leader, data.attacker_roll);
	}

	public void Attack() {
		attack.Play(true);
	}
	public void Jump() {
		jump.Play(true);
	}

	public void Stop() {
		// モーションリセット
		var tws = attack.tweenTarget.GetComponents<UITweener>();
		// Rewinding every UITweener on both targets and disabling them returns the icon to its
		// start pose, so the next Play starts from the beginning.
		foreach(var tw in tws) {
			tw.ResetToBeginning();
			tw.enabled = false;
		}
		tws = jump.tweenTarget.GetComponents<UITweener>();
		foreach(var tw in tws) {
			tw.ResetToBeginning();
			tw.enabled = false;
		}
	}


	public IEnumerator MoveTo(Vector3 target_position) {
		var tp = TweenPosition.Begin(this.gameObject, 0.5f, target_position);
		tp.worldSpace = true;
		// The tween starts from where the icon is now, not from the start of any earlier tween.
		tp.SetStartToCurrentValue();
		tp.method = UITweener.Method.EaseOut;

		var is_finish = false;
		tp.SetOnFinished(() => {
			is_finish = true;
		});

		// This loop polls once a frame until the finish callback fires. That lets a caller yield
		// on this coroutine to run moves in sequence; each move lasts 0.5 seconds.
		while(is_finish == false) {
			yield return null;
		}
	}

}

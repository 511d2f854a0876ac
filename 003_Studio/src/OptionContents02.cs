/*
 * Options tab made of on/off toggle pairs. Awake sets each pair from the stored GameFunction
 * flags. Each click handler stores one flag, applies BGM and SE changes to their managers at once,
 * and plays the select sound.
 */
using UnityEngine;

public class OptionContents02 : MonoBehaviour
{
	[SerializeField]
	private UIButton[] m_buttons;


	public void Awake()
	{
		SetToggle();
	}

	public void OnDestroy()
	{}


	private void SetToggle()
	{
		// m_buttons holds two buttons per GameFunction.Type in enum order: on at 2i, off at 2i+1.
		// For example, type index 2 sets button 4 on and button 5 off. The array therefore needs
		// at least 2 × MAX entries.
		for (int i = 0 ; i < (int)GameFunction.Type.MAX ; i++)
		{	// ボタン取得
			bool b = GameFunction.IsEnabledFunction((GameFunction.Type)i);
			int index = i*2;
			m_buttons[index].GetComponent<UIToggle>().value = b;		// オンボタンに設定
			m_buttons[index+1].GetComponent<UIToggle>().value = !b;	// オフボタンは逆に設定
		}
	}

	/// <summary> BGMオンボタンが押された </summary>
	public void OnClickBgmOn(){
		GameFunction.SetFunctionEnable(GameFunction.Type.BGM, true);
		// BGMにも設定
		BgmManager.SetEnable(true);
		// Enabling BGM also starts track SIM_01 at once instead of leaving silence.
		BgmManager.StartBGM("SIM_01");
		SeManager.PlaySelect();
	}
	/// <summary> BGMオフボタンが押された </summary>
	public void OnClickBgmOff(){
		GameFunction.SetFunctionEnable(GameFunction.Type.BGM, false);
		BgmManager.SetEnable(false);
		BgmManager.StopBGM();
		SeManager.PlaySelect();
	}

	/// <summary> SEオンボタンが押された </summary>
	public void OnClickSeOn(){
		GameFunction.SetFunctionEnable(GameFunction.Type.SE, true);
		SeManager.SetEnable(true);
		SeManager.PlaySelect();
	}
	/// <summary> SEオフボタンが押された </summary>
	public void OnClickSeOff(){
		GameFunction.SetFunctionEnable(GameFunction.Type.SE, false);
		// The select sound plays while SE is still enabled and before SE is turned off, so the
		// click is still heard; SE on enables before playing for the same reason.
		SeManager.StopSE();
		SeManager.PlaySelect();
		SeManager.SetEnable(false);
	}

	/// <summary> プッシュ通知オンボタンが押された </summary>
	public void OnClickPushOn(){
		GameFunction.SetFunctionEnable(GameFunction.Type.PUSH, true);
		SeManager.PlaySelect();
	}
	/// <summary> プッシュ通知オフボタンが押された </summary>
	public void OnClickPushOff(){
		GameFunction.SetFunctionEnable(GameFunction.Type.PUSH, false);
		SeManager.PlaySelect();
	}

	/// <summary> スキップオンボタンが押された </summary>
	public void OnClickSkipOn(){
		GameFunction.SetFunctionEnable(GameFunction.Type.SKIP, true);
		SeManager.PlaySelect();
	}
	/// <summary> スキップオフボタンが押された </summary>
	public void OnClickSkipOff(){
		GameFunction.SetFunctionEnable(GameFunction.Type.SKIP, false);
		SeManager.PlaySelect();
	}

	/// <summary> 言語設定日本語ボタンが押された </summary>
	public void OnClickLangJp(){
		// LANG true means Japanese and false means English.
		GameFunction.SetFunctionEnable(GameFunction.Type.LANG, true);
		SeManager.PlaySelect();
	}
	/// <summary> 言語設定英語ボタンが押された </summary>
	public void OnClickLangEn(){
		GameFunction.SetFunctionEnable(GameFunction.Type.LANG, false);
		SeManager.PlaySelect();
	}

	/// <summary> RTSカメラオンボタンが押された </summary>
	public void OnClickRtsCameraON(){
		GameFunction.SetFunctionEnable(GameFunction.Type.RTS_CAMERA, true);
		SeManager.PlaySelect();
	}
	/// <summary> RTSカメラオフボタンが押された </summary>
	public void OnClickRtsCameraOFF(){
		GameFunction.SetFunctionEnable(GameFunction.Type.RTS_CAMERA, false);
		SeManager.PlaySelect();
	}
	/// <summary> オートスキルオンボタンが押された </summary>
	public void OnClickAutoSkillOn(){
		GameFunction.SetFunctionEnable(GameFunction.Type.AUTO_SKILL, true);
		SeManager.PlaySelect();
	}
	/// <summary> オートスキルオフボタンが押された </summary>
	public void OnClickAutoSkillOff(){
		GameFunction.SetFunctionEnable(GameFunction.Type.AUTO_SKILL, false);
		SeManager.PlaySelect();
	}
}

/*
 * Holds the login panel's widgets for gossoGameLoginMain. On Start it writes the build revision
 * into the version label and shows either the Play button or its disabled twin, depending on the
 * Android READ_PHONE_STATE flag ("0" shows the disabled one). SetLoadingView switches the fade
 * tween, the blocking collider and the spinner together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using caldeza;

public class gossoGameLoginUI : MonoBehaviour {
	public GameObject Bg;

	public UIButton Play_btn;

	public UIButton FB_btn;

	public UIButton Help_btn;

	public UIButton PlayDisable_btn;



	public TweenAlpha m_fade_tween;

	public BoxCollider m_lockView;

	public GameObject m_spinner;

	public UILabel m_rev_txt;

	public UIButton Debug_btn;

	void Start () {
		m_rev_txt.text = "ver.1.0.8.3 rev." + BuildTime.BUILD_REVISION;

		PlayDisable_btn.onClick.Add (new EventDelegate ());
		if (caldeZa.DeviceInfo.DeviceInfoManager.Instance.Android.GetReadPhoneState () == "0") {
			this.Play_btn.gameObject.SetActive (false);
			this.PlayDisable_btn.gameObject.SetActive (true);
		} else {
			this.Play_btn.gameObject.SetActive (true);
			this.PlayDisable_btn.gameObject.SetActive (false);
		}
	}

	public void SetLoadingView (bool isActive) {
		if (isActive) {
			this.m_fade_tween.PlayForward ();
		} else {
			this.m_fade_tween.PlayReverse ();
		}
		this.m_lockView.enabled = isActive;
		this.m_spinner.SetActive (isActive);
	}

	#region IEnumerator
	/// <summary>
	/// Does what SetLoadingView does, then waits one fixed update step.
	/// </summary>
	IEnumerator WaitChangeScene (bool isActive) {
		if (isActive) {
			this.m_fade_tween.PlayForward ();
		} else {
			this.m_fade_tween.PlayReverse ();
		}

		this.m_lockView.enabled = isActive;
		this.m_spinner.SetActive (isActive);

		yield return new WaitForFixedUpdate ();
	}
	#endregion
}

/*
 * Popup that shows a skill cell's name, explanation and wait time. It is placed relative to the
 * pressed cell on Open, and Close and Init hide it by moving it 1000 units up rather than
 * deactivating it.
 */
using UnityEngine;

public class HeroInfoSkillMiniWindow : MonoBehaviour {
	[SerializeField]
	private UILabel m_name;
	[SerializeField]
	private UILabel m_interval;
	[SerializeField]
	private UICustomLabel m_caption;
	[SerializeField]
	private UISprite m_bg;

	public void Open(HeroInfoSkillCell cell) {
		transform.position = cell.transform.position;
		// For example, a cell width of 200 and a 300 by 100 background move the window 100 plus
		// 150 units left and 50 up from the cell.
		transform.localPosition += Vector3.left * cell.Width / 2;
		transform.localPosition += Vector3.left * m_bg.width / 2;
		transform.localPosition += Vector3.up * m_bg.height / 2;
		
		m_name.text = cell.Data.SkillName;
		m_caption.SetTagText(cell.Data.Context);

		SetInterval(cell.Data.IntervalTime);
	}

	public void Close() {
		Init();
	}

	public void Init() {
		transform.localPosition = Vector3.up * 1000;
	}

	private void SetInterval(float time) {
		string format = Localization.Get("HERO_INFO_SKILL_INTERVAL");
		string text = string.Empty;
		// Positive times are cut to whole numbers, so 2.7 shows as 2.
		if (time > 0) {
			string format_time = Localization.Get("HERO_INFO_INTERVAL_TIME");
			text = string.Format(format_time, (int)time);
		} else {
			text = Localization.Get("HERO_INFO_USUALLY");
		}
		m_interval.text = string.Format(format, text);
	}
}

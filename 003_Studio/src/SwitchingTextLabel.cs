/*
 * Shows one string of an array at a time on a UILabel. SetText resets to the first string and
 * shows it, then Update moves to the next one every m_interval seconds, wrapping to the start, and
 * stays put for fewer than two strings.
 */
using UnityEngine;

// <summary>
// 複数のテキストを一定間隔で切り替えて表示するラベル (HeroIcon, SelectTabItemPart のイベント特効表示)
// </summary>
public class SwitchingTextLabel : MonoBehaviour
{
	[SerializeField] private UILabel	m_label;
	[SerializeField] private float		m_interval = 2.0f;	// 切り替え間隔(秒)

	private string[]	m_texts = new string[0];
	private int			m_index;
	private float		m_timer;

	public void SetText(string[] texts)
	{
		m_texts = texts ?? new string[0];
		m_index = 0;
		m_timer = 0f;
		Show();
	}

	void Update()
	{
		if (m_texts.Length < 2) {
			return;
		}
		m_timer += Time.deltaTime;
		if (m_timer >= m_interval) {
			m_timer = 0f;
			m_index = (m_index + 1) % m_texts.Length;
			Show();
		}
	}

	private void Show()
	{
		if (m_label == null) {
			m_label = GetComponent<UILabel>();
		}
		if (m_label != null) {
			m_label.text = m_texts.Length > 0 ? m_texts[m_index] : string.Empty;
		}
	}
}

/*
 * Fades an opening caption in or out over 0.4 seconds; TextIn takes its text from the data table
 * by id, and OpeningMain toggles m_downloading.
 */
using UnityEngine;

public class OpeningText : MonoBehaviour
{
	public UILabel m_text;
	public GameObject m_downloading;

	/// <summary>フェードインしながらテキストを表示</summary>
	private void TextIn(int text_id)
	{
		m_text.text = DataTableManager.GetText(text_id);
		TweenAlpha tween = TweenAlpha.Begin(m_text.gameObject, 0.4f, 1f);
		tween.value = 0f;
		tween.SetStartToCurrentValue();
	}

	/// <summary>フェードアウトでテキスト非表示</summary>
	private void TextOut()
	{
		TweenAlpha tween = TweenAlpha.Begin(m_text.gameObject, 0.4f, 0f);
		tween.value = 1f;
		tween.SetStartToCurrentValue();
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen loading cover used by scene changes instead of Fade: its colour goes to the given
/// one over the given time. Its state is static; without an instance Start does nothing.
/// </summary>
public class Loading : SingletonBase<Loading>
{
	static UIWidget m_Widget = null;

	static Color m_StartColor = Color.clear;
	static Color m_DestColor = Color.clear;
	static bool m_End = true;
	static bool m_Start = false;
	static float m_Timer = 0.0f;
	static float m_Time = 0.0f;

	public static bool IsDone
	{
		get { return m_End && !m_Start; }
	}

	void Update()
	{
		if (m_End) {
			return;
		}
		m_Timer += Time.deltaTime;
		if (m_Timer >= m_Time) {
			SetColor(m_DestColor);
			m_End = true;
		} else {
			SetColor(Color.Lerp(m_StartColor, m_DestColor, m_Timer / m_Time));
		}
	}

	public static void SetColor(Color color)
	{
		if (m_Widget == null) {
			return;
		}
		m_Widget.color = color;
		m_Widget.enabled = (color.a > 0.01f);
	}

	public static void Start(Color destColor, float time = 1.0f, float delay = 0.0f)
	{
		if (Instance == null) {
			return;
		}
		m_Start = true;
		Instance.StartCoroutine(_Start(destColor, time, delay));
	}

	static IEnumerator _Start(Color destColor, float time, float delay)
	{
		yield return new WaitForSeconds(delay);
		m_DestColor = destColor;
		if (time <= 0f || m_Widget == null) {
			SetColor(destColor);
			m_End = true;
		} else {
			m_StartColor = m_Widget.color;
			m_Timer = 0.0f;
			m_Time = time;
			m_End = false;
		}
		m_Start = false;
	}

	protected override void OnSingletonAwake()
	{
		m_Widget = GetComponent<UIWidget>();
	}
}

using UnityEngine;

/// <summary>
/// Fades every widget under its object in or out over FADE_TIME seconds; an object faded out is
/// hidden at the end.
/// </summary>
public class UIComponentFader : MonoBehaviour
{
	public enum DIRECTION
	{
		IN,
		OUT,
	}

	public float FADE_TIME = 0.3f;

	DIRECTION m_direction;
	float m_timer;
	bool m_fading;

	public bool IsFading { get { return m_fading; } }

	public void StartFade(DIRECTION direction)
	{
		m_direction = direction;
		m_timer = 0.0f;
		m_fading = true;
		if (direction == DIRECTION.IN) gameObject.SetActive(true);
		SetAlpha(direction == DIRECTION.IN ? 0.0f : 1.0f);
	}

	void Update()
	{
		if (!m_fading) return;
		m_timer += Time.deltaTime;
		float t = (FADE_TIME > 0.0f) ? Mathf.Clamp01(m_timer / FADE_TIME) : 1.0f;
		SetAlpha(m_direction == DIRECTION.IN ? t : 1.0f - t);
		if (t >= 1.0f)
		{
			m_fading = false;
			if (m_direction == DIRECTION.OUT) gameObject.SetActive(false);
		}
	}

	void SetAlpha(float alpha)
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.alpha = alpha;
	}
}

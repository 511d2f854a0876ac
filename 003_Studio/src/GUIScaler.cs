/*
 * Computes one uniform scale that fits a design resolution into the screen and applies it to GUI
 * rectangles. The scale comes from Screen size at construction, so the static 1280x800 landscape
 * Instance keeps that first value.
 */
using UnityEngine;

public class GUIScaler
{
	public GUIScaler( int width, int height, bool portrait )
	{
		m_width = width;
		m_height = height;
		m_portrait = portrait;
		this.Calc( m_width, m_height, m_portrait );
	}

	public static GUIScaler Instance = new GUIScaler(1280, 800, false);

	private int m_width;
	private int m_height;
	private bool m_portrait;
	private float m_scale;

	void Calc( int w, int h, bool portrait )
	{
		float coef_w	= portrait ? h : w;
		float coef_h	= portrait ? w : h;
		float desire_rt	= coef_w / coef_h;
		float device_rt	= (float)Screen.width / (float)Screen.height;
		float coef		= device_rt / desire_rt;

		// A coef of at least 1 means the screen is wider than the design, so height limits:
		// 1920x1080 against 1280x800 gives coef 1.11 and scale 1080/800 = 1.35.
		if( 1f <= coef )
		{
			m_scale = Screen.height / coef_h;
		}
		else
		{
			m_scale = Screen.width / coef_w;
		}
	}

	public Rect GetRect( float x, float y, float width, float height )
	{
		Rect r = new Rect(x * m_scale, y * m_scale, width * m_scale, height * m_scale);
		return r;
	}

	public Rect GetRect( Rect rect )
	{
		return GetRect( rect.x, rect.y, rect.width, rect.height );
	}

	public Rect GetRectBasedOnScreenSize( float screen_width, float x, float screen_height, float y, float width, float height )
	{
		// Only the offsets and size are scaled; the screen_width and screen_height bases are added
		// unscaled, so a negative x lands left of the given edge.
		Rect r = new Rect( screen_width + x * m_scale, screen_height + y * m_scale, width * m_scale, height * m_scale );
		return r;
	}
}

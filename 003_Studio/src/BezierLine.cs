using UnityEngine;

/// <summary>
/// A route line drawn as a quadratic Bezier curve from m_start_v through m_controll_v to m_end_v.
/// Only the part between MinRate and MaxRate is drawn; m_endpoint is where the drawn part ends.
/// </summary>
public class BezierLine : MonoBehaviour
{
	public Vector2	m_start_v;
	public Vector2	m_controll_v;
	public Vector2	m_end_v;
	public bool		m_is_position_fixed = false;
	public int		m_sample_num = 32;
	public Vector2	m_endpoint;

	Vector2[]	m_samples = null;
	bool		m_mesh_dirty = true;
	float		m_min_rate = 0.0f;
	float		m_max_rate = 1.0f;

	public float MinRate
	{
		get { return m_min_rate; }
		set { m_min_rate = Mathf.Clamp01( value ); MeshChanged(); }
	}

	public float MaxRate
	{
		get { return m_max_rate; }
		set { m_max_rate = Mathf.Clamp01( value ); MeshChanged(); }
	}

	/// <summary>
	/// The point at rate t (0 to 1) on the curve start-control-end.
	/// </summary>
	public static Vector2 BezierCurve( float t, Vector2 start, Vector2 control, Vector2 end )
	{
		float u = 1.0f - t;
		return ( u * u ) * start + ( 2.0f * u * t ) * control + ( t * t ) * end;
	}

	/// <summary>
	/// The drawn part changed: the end point is taken again from the curve.
	/// </summary>
	public void MeshChanged()
	{
		m_mesh_dirty = true;
		m_endpoint = BezierCurve( m_max_rate, m_start_v, m_controll_v, m_end_v );
	}

	/// <summary>
	/// The curve's points changed: its samples are taken again.
	/// </summary>
	public void SamplesChanged()
	{
		int num = Mathf.Max( 2, m_sample_num );
		m_samples = new Vector2[num];
		for ( int i = 0; i < num; i++ )
		{
			m_samples[i] = BezierCurve( (float)i / ( num - 1 ), m_start_v, m_controll_v, m_end_v );
		}
		MeshChanged();
	}

	void Update()
	{
		if ( m_samples == null || !m_is_position_fixed )
		{
			SamplesChanged();
		}
		m_mesh_dirty = false;
	}
}

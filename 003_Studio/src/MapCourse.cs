/// <summary>
/// Holds one map course between two indices, stored as three 2D points (start, control, end), and
/// drives the course prefab that draws it. TextWrite and TextRead save and load the indices and
/// points; Load then instantiates the prefab, finds its MapCourseContainer, copies the points into
/// all three BezierLine components and applies the stored enable flag. Enable, Disable, EnableLine,
/// Activate, SetLineRate and GetLineEnd all go through m_container, and only Enable checks it for
/// null, so the others need Load to have run first.
/// </summary>
public class MapCourse : BinaryData
{
	public int				m_start;
	public int				m_end;

	public UnityEngine.Vector2	m_start_v;
	public UnityEngine.Vector2	m_control_v;
	public UnityEngine.Vector2	m_end_v;

	public MapCourseContainer	m_container;

	/// <summary>
	/// The enable flag is not part of the text format, so a course built with the default
	/// constructor and TextRead stays disabled until Enable is called.
	/// </summary>
	bool	m_enable = false;

	public UnityEngine.GameObject	m_gameobject;

	public MapCourse()
	{
	}

	public MapCourse(int start_,int end_,
					 UnityEngine.Vector2 start_v_,
					 UnityEngine.Vector2 control_v_,
					 UnityEngine.Vector2 end_v_)
	{
		m_start		= start_;
		m_end		= end_;
		m_start_v	= start_v_;
		m_control_v = control_v_;
		m_end_v		= end_v_;
		m_enable	= false;
	}

	public void Clear()
	{
		m_enable = false;
	}

	/// <summary>
	/// Writes two ints, then six floats; TextRead must read them back in exactly this order.
	/// </summary>
	public override void TextWrite(System.IO.TextWriter tw)
	{
		tw.WriteInt32(m_start);		
		tw.WriteInt32(m_end);		
		tw.WriteFloat(m_start_v.x);
		tw.WriteFloat(m_start_v.y);
		tw.WriteFloat(m_control_v.x);
		tw.WriteFloat(m_control_v.y);
		tw.WriteFloat(m_end_v.x);
		tw.WriteFloat(m_end_v.y);
	}

	public override void TextRead(System.IO.TextReader tr)
	{
		m_start		= (int)tr.ReadInt32();		
		m_end		= (int)tr.ReadInt32();		
		m_start_v.x = tr.ReadFloat();
		m_start_v.y = tr.ReadFloat();
		m_control_v.x = tr.ReadFloat();
		m_control_v.y = tr.ReadFloat();
		m_end_v.x	= tr.ReadFloat();
		m_end_v.y	= tr.ReadFloat();
	}
	/// <summary>
	/// Fixes the line's position, then reports that both the mesh and the samples have changed so
	/// the line picks up the new points.
	/// </summary>
	public void SetObjectToBezier(BezierLine line,
								  UnityEngine.Vector2 start_v_,
								  UnityEngine.Vector2 control_v_,
								  UnityEngine.Vector2 end_v_)
	{
		line.m_start_v			= start_v_;
		line.m_controll_v		= control_v_;
		line.m_end_v			= end_v_;
		line.m_is_position_fixed = true;
		line.MeshChanged();
		line.SamplesChanged();
	}

	public void Load(UnityEngine.GameObject obj,UnityEngine.Transform parent)
	{
		m_gameobject = SceneManager.Instantiate(obj) as UnityEngine.GameObject;
		UnityEngine.Transform tm = m_gameobject.transform;
		// Setting the parent keeps the world transform in Unity, so the local position and scale
		// are reset afterwards to sit exactly on the parent.
		tm.parent = parent;
		tm.localPosition = new UnityEngine.Vector3(0.0f,0.0f,0.0f);
		tm.localScale	 = new UnityEngine.Vector3(1.0f,1.0f,1.0f);

		m_container = m_gameobject.GetComponent<MapCourseContainer>();

		SetObjectToBezier(m_container.m_line_bezier,m_start_v,m_control_v,m_end_v);
		SetObjectToBezier(m_container.m_line_off_bezier,m_start_v,m_control_v,m_end_v);
		SetObjectToBezier(m_container.m_line_eff_bezier,m_start_v,m_control_v,m_end_v);
		
		// Applies any Enable call made before loading, since Enable only sets the flag while there
		// is no container.
		if(m_enable == true)
		{
			Enable();
		}
		else
		{
			Disable();
		}
	}
	/// <summary>
	/// Shows the main line and the off line and starts the drawing at rate 0.
	/// </summary>
	public void EnableLine()
	{
		m_container.m_line.SetActive(true);
		m_container.m_line_off.SetActive(true);
		SetLineRate(0.0f);
	}

	public void Disable()
	{
		m_container.m_line.SetActive(false);
		m_container.m_line_eff.SetActive(false);
	}

	/// <summary>
	/// Before Load this only records the flag; after Load it shows the main line at full rate and
	/// hides the effect and off lines.
	/// </summary>
	public void Enable()
	{
		if(m_container != null)
		{
			m_container.m_line.SetActive(true);
			m_container.m_line_eff.SetActive(false);
			m_container.m_line_off.SetActive(false);
			m_container.m_line_bezier.MaxRate = 1.0f;
		}
		m_enable = true;
	}

	/// <summary>
	/// Shows the full line, then adds the effect line and plays its animation.
	/// </summary>
	public void Activate()
	{
		Enable();
		m_container.m_line_eff.SetActive(true);
		m_container.m_line_animation.Play();
	}

	public bool GetActive()
	{
		return m_enable;
	}

	/// <summary>
	/// The off line's MinRate trails the main line's MaxRate by 0.05 and is clamped at 0: rate 0.5
	/// gives 0.45, and rate 0.03 gives 0.
	/// </summary>
	public void SetLineRate(float rate)
	{
		m_container.m_line_bezier.MaxRate = rate;

		float off_rate = rate - 0.05f;

		if(off_rate < 0.0f)
		{
			off_rate = 0.0f;	
		}
		m_container.m_line_off_bezier.MinRate = off_rate;

		// Once the main line reaches rate 1, the off line is hidden.
		if(rate >= 1.0f)
		{
			m_container.m_line_off.SetActive(false);
		}
	}

	public UnityEngine.Vector2 GetLineEnd()
	{
		return m_container.m_line_bezier.m_endpoint;
	}

	public int GetStartIndex()
	{
		return m_start;
	}

	public int GetEndIndex()
	{
		return m_end;
	}
}

/*
 * Holds the scene references for one course: three line objects, their BezierLine components and
 * an animation.
 */
using UnityEngine;

public class MapCourseContainer : MonoBehaviour
{
	public int	m_index;

	public	GameObject m_line;
	public	GameObject m_line_off;
	public	GameObject m_line_eff;
	public BezierLine m_line_bezier;
	public BezierLine m_line_off_bezier;
	public BezierLine m_line_eff_bezier;
	public Animation  m_line_animation;
}

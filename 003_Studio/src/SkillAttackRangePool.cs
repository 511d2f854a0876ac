using UnityEngine;

/// <summary>
/// The range cursor of an aimed skill: a circle around a point or a straight band from the
/// hero, kept here while the player aims (the cursor objects are made once on Load).
/// </summary>
public static class SkillAttackRangePool
{
	public enum SHAPE { NONE, CIRCLE, STRAIGHT, STRAIGHT_GRAD }

	public static SHAPE s_shape = SHAPE.NONE;
	public static Vector3 s_center;
	public static float s_rot_x;
	public static float s_rot_y;
	public static float s_range;
	public static float s_range_in;
	public static bool s_rotate;
	static GameObject s_root;

	public static void Load()
	{
		s_root = new GameObject("SkillAttackRange");
		s_shape = SHAPE.NONE;
	}

	static void Show(SHAPE shape, Vector3 center, float rot_x, float rot_y, float range, bool rotate)
	{
		s_shape = shape;
		s_center = center;
		s_rot_x = rot_x;
		s_rot_y = rot_y;
		s_range = range;
		s_rotate = rotate;
		if (s_root != null)
		{
			s_root.transform.position = center;
			s_root.transform.rotation = Quaternion.Euler(rot_x, rot_y, 0.0f);
			s_root.transform.localScale = Vector3.one * range;
		}
	}

	public static void ShowSkillAttackRangeCircle(Vector3 center, float rot_y, float range, float range_in, bool rotate)
	{
		Show(SHAPE.CIRCLE, center, 0.0f, rot_y, range, rotate);
		s_range_in = range_in;
	}

	public static void ShowSkillAttackRangeStraight(Vector3 center, float rot_x, float rot_y, float dist, bool rotate)
	{
		Show(SHAPE.STRAIGHT, center, rot_x, rot_y, dist, rotate);
	}

	public static void ShowSkillAttackRangeStraightGrad(Vector3 center, float rot_x, float rot_y, float dist, bool rotate)
	{
		Show(SHAPE.STRAIGHT_GRAD, center, rot_x, rot_y, dist, rotate);
	}
}

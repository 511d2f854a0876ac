/*
 * Holds two parallel lists, event parameters in m_tag and times in m_time. It looks up the time of
 * the first entry whose int, string or float parameter equals a given tag, and returns 0 when
 * nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationEventParameter
{
	public int intParameter;
	public string stringParameter;
	public float floatParameter;
}

public class AnimationEventContainer : MonoBehaviour
{
	public string functionName;

	public List<AnimationEventParameter> m_tag;
	public List<float> m_time;

	/// <summary>
	/// The match index in m_tag is used to read m_time, so m_time needs an entry at every index of
	/// m_tag. A real event time of 0 and "not found" both return 0.
	/// </summary>
	public float GetEventFrame_Int(int tag)
	{
		for (int i = 0; i < m_tag.Count; i++)
		{
			if (m_tag[i].intParameter == tag)
			{
				return m_time[i];
			}
		}
		
		return 0;
	}
	
	public float GetEventFrame_String(string tag)
	{
		for (int i = 0; i < m_tag.Count; i++)
		{
			if (m_tag[i].stringParameter == tag)
			{
				return m_time[i];
			}
		}
		
		return 0;
	}
	
	public float GetEventFrame_Float(float tag)
	{
		for (int i = 0; i < m_tag.Count; i++)
		{
			if (m_tag[i].floatParameter == tag)
			{
				return m_time[i];
			}
		}
		
		return 0;
	}
}

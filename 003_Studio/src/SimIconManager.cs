using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The icons over the home port objects (SimMain's GetIconManager): one icon an object at most;
/// setting a new one replaces the old.
/// </summary>
public class SimIconManager : MonoBehaviour
{
	Dictionary<GameObject, SimIcon> m_icons = new Dictionary<GameObject, SimIcon>();

	public SimIcon SetIcon( SIM_ICON_TYPE type, GameObject target, float height )
	{
		return Create( target, height, (int)type, false );
	}

	public SimIcon SetIcon( SIM_RESOURCE_ICON_TYPE type, GameObject target, float height )
	{
		return Create( target, height, (int)type, true );
	}

	/// <summary>
	/// The icon of that kind now shown, or null.
	/// </summary>
	public SimIcon GetIcon( SIM_ICON_TYPE type )
	{
		foreach ( SimIcon icon in m_icons.Values )
		{
			if ( !icon.m_is_resource && icon.m_icon_type == (int)type )
			{
				return icon;
			}
		}
		return null;
	}

	public void ResetIcon( GameObject target )
	{
		SimIcon icon;
		if ( target != null && m_icons.TryGetValue( target, out icon ) )
		{
			m_icons.Remove( target );
			if ( icon != null )
			{
				Destroy( icon.gameObject );
			}
		}
	}

	SimIcon Create( GameObject target, float height, int type, bool is_resource )
	{
		ResetIcon( target );
		GameObject obj = new GameObject( ( is_resource ? "sim_resource_icon_" : "sim_icon_" ) + type );
		obj.transform.parent = transform;
		SimIcon icon = obj.AddComponent<SimIcon>();
		// The collider that takes its taps (the job change tutorial switches it off).
		obj.AddComponent<BoxCollider>();
		// The training and vortex icons carry the lock that their in-game tutorial lifts, over their button (a locked
		// button's collider takes no tap).
		if ( !is_resource && ( type == (int)SIM_ICON_TYPE.TRAINING || type == (int)SIM_ICON_TYPE.VORTEX ) )
		{
			obj.AddComponent<UIButton>();
			obj.AddComponent<UIButtonLock_Tutorial>();
		}
		icon.Set( target, height, type, is_resource );
		m_icons[target] = icon;
		return icon;
	}
}

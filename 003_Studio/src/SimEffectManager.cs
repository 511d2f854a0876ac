using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effects over the home port (SimMain's GetEffectManager), by effect number. A lasting effect
/// is held in a slot (index) and known by a unique number, so that a caller whose effect has
/// already ended and whose slot was reused cannot move or end another's; a one-shot effect ends by
/// itself.
/// </summary>
public class SimEffectManager : MonoBehaviour
{
	const string EFFECT_PATH = "Assets/Resources/Prefabs/Particle/ptc_";
	const float ONESHOT_SEC = 3.0f;

	class Effect
	{
		public int num;
		public int uniq;
		public GameObject obj;
	}

	List<Effect> m_effects = new List<Effect>();
	int m_next_uniq = 0;

	/// <summary>
	/// Starts a lasting effect at position; index and uniq receive what SetPos and EndEffect ask
	/// for.
	/// </summary>
	public void SetEffect( ref int index, ref int uniq, int num, Vector3 position )
	{
		int slot = m_effects.FindIndex( e => e == null );
		if ( slot < 0 )
		{
			slot = m_effects.Count;
			m_effects.Add( null );
		}
		Effect effect = new Effect();
		effect.num = num;
		effect.uniq = m_next_uniq++;
		effect.obj = Create( num, position );
		m_effects[slot] = effect;
		index = slot;
		uniq = effect.uniq;
	}

	public void SetPos( int num, int index, int uniq, Vector3 position )
	{
		Effect effect = Get( num, index, uniq );
		if ( effect != null && effect.obj != null )
		{
			effect.obj.transform.position = position;
		}
	}

	/// <summary>
	/// Ends the lasting effect; its object goes after time seconds.
	/// </summary>
	public void EndEffect( int num, int index, int uniq, float time )
	{
		Effect effect = Get( num, index, uniq );
		if ( effect == null )
		{
			return;
		}
		m_effects[index] = null;
		if ( effect.obj != null )
		{
			Destroy( effect.obj, time );
		}
	}

	/// <summary>
	/// Plays an effect once at position, after delay seconds.
	/// </summary>
	public void SetEffectOneshot( int num, Vector3 position, float delay )
	{
		GameObject obj = Create( num, position );
		if ( obj != null )
		{
			Destroy( obj, delay + ONESHOT_SEC );
		}
	}

	Effect Get( int num, int index, int uniq )
	{
		if ( index < 0 || index >= m_effects.Count )
		{
			return null;
		}
		Effect effect = m_effects[index];
		if ( effect == null || effect.num != num || effect.uniq != uniq )
		{
			return null;
		}
		return effect;
	}

	GameObject Create( int num, Vector3 position )
	{
		Object prefab = ResourceLoader.Load( EFFECT_PATH + num.ToString( "000" ) + ".prefab" );
		if ( prefab == null )
		{
			return null;
		}
		GameObject obj = Instantiate( prefab ) as GameObject;
		if ( obj != null )
		{
			obj.transform.parent = transform;
			obj.transform.position = position;
		}
		return obj;
	}
}

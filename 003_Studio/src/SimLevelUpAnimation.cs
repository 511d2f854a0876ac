using UnityEngine;

/// <summary>
/// The "level up" shown over a home port building whose build is done: it plays its animation
/// under the building and goes when the animation ends.
/// </summary>
public class SimLevelUpAnimation : MonoBehaviour
{
	const string PREFAB_PATH = "Assets/Resources/Prefabs/Interfaces/Sim/sim_levelup.prefab";

	Animation m_animation;

	public static SimLevelUpAnimation Create( GameObject parent, Vector3 position )
	{
		GameObject obj = Instantiate( ResourceLoader.Load( PREFAB_PATH ) ) as GameObject;
		if ( obj == null )
		{
			obj = new GameObject( "sim_levelup" );
		}
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = position;
		obj.SetActive( true );
		SimLevelUpAnimation anim = obj.GetComponent<SimLevelUpAnimation>();
		if ( anim == null )
		{
			anim = obj.AddComponent<SimLevelUpAnimation>();
		}
		return anim;
	}

	void Start()
	{
		m_animation = GetComponentInChildren<Animation>();
		if ( m_animation != null )
		{
			m_animation.Play();
		}
	}

	void Update()
	{
		if ( m_animation == null || !m_animation.isPlaying )
		{
			Destroy( gameObject );
		}
	}
}

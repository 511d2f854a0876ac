using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The name tags over the home port's landmarks, one a landmark id: a resource ship's tag goes
/// when the ship sails away and comes back with it.
/// </summary>
public class SimBuildingNameTagManager3D : SingletonBase<SimBuildingNameTagManager3D>
{
	Dictionary<int, GameObject> m_tags = new Dictionary<int, GameObject>();

	public void SetActive( int landmark_id, bool active )
	{
		GameObject tag;
		if ( !m_tags.TryGetValue( landmark_id, out tag ) || tag == null )
		{
			tag = new GameObject( "name_tag_" + landmark_id );
			tag.transform.parent = transform;
			m_tags[landmark_id] = tag;
		}
		tag.SetActive( active );
	}
}

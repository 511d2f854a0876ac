using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home port's landmarks: one SimBuilding a landmark of the player (UserDataManager.Landmarks),
/// each under a parent object that plays its tap animation; it runs them each frame and raises a
/// landmark whose build is done to its new level.
/// </summary>
public class SimBuildingManager : MonoBehaviour
{
	public static List<SimBuilding> m_sim_building = new List<SimBuilding>();

	/// <summary>
	/// Places a building for each of the player's landmarks, in the order of their user ids.
	/// </summary>
	public void Load()
	{
		foreach ( SimBuilding building in m_sim_building )
		{
			if ( building != null )
			{
				Destroy( building.transform.parent.gameObject );
			}
		}
		m_sim_building.Clear();

		List<long> ids = new List<long>( UserDataManager.Landmarks.Keys );
		ids.Sort();
		for ( int i = 0; i < ids.Count; i++ )
		{
			SvLandmarkAllData landmark = UserDataManager.Landmarks[ids[i]];
			GameObject root = new GameObject( "landmark_" + landmark.landmark_id );
			root.transform.parent = transform;
			root.AddComponent<Animation>();
			GameObject model = new GameObject( "model" );
			model.transform.parent = root.transform;
			model.AddComponent<Animation>();
			model.AddComponent<BoxCollider>();
			SimBuilding building = model.AddComponent<SimBuilding>();
			m_sim_building.Add( building );
			building.Load( i, landmark.type, landmark.landmark_id, landmark.user_landmark_id, this );
			building.SetTapEffect();
		}
	}

	public void Exec()
	{
		foreach ( SimBuilding building in m_sim_building )
		{
			building.Exec();
		}
	}

	/// <summary>
	/// The building at index has reached its next level: after a frame it is loaded again from the
	/// player's data and can be tapped again.
	/// </summary>
	public IEnumerator LevelUp( int index, long user_id )
	{
		yield return null;
		SvLandmarkAllData landmark;
		if ( index < 0 || index >= m_sim_building.Count || !UserDataManager.Landmarks.TryGetValue( user_id, out landmark ) )
		{
			yield break;
		}
		SimBuilding building = m_sim_building[index];
		// Tappable again, but a resource ship out at sea only once back (Load decides).
		building.GetComponent<Collider>().enabled = true;
		building.Load( index, landmark.type, landmark.landmark_id, user_id, this );
	}

	void OnDestroy()
	{
		m_sim_building.Clear();
	}
}

using UnityEngine;

/// <summary>
/// The sea of the battle: its model (the start data's bg_model) at height 0; a fort battle puts
/// the sea lower so that the fort's island stands out of it.
/// </summary>
public class Ocean : MonoBehaviour
{
	public const string OCEAN_MDL_PATH = "Assets/Resources/Prefabs/Ocean/";
	public const float FORT_OCEAN_HEIGHT = -1.0f;

	public string m_mdl_name;
	public bool m_is_fort;

	public static Ocean Create(string mdl_name)
	{
		GameObject go = ResourceLoader.Instantiate(OCEAN_MDL_PATH + mdl_name + ".prefab") as GameObject;
		if (go == null) go = new GameObject("Ocean");
		Ocean ocean = go.GetComponent<Ocean>();
		if (ocean == null) ocean = go.AddComponent<Ocean>();
		ocean.m_mdl_name = mdl_name;
		return ocean;
	}

	public void Init(bool is_fort)
	{
		m_is_fort = is_fort;
		Vector3 pos = transform.position;
		pos.y = is_fort ? FORT_OCEAN_HEIGHT : 0.0f;
		transform.position = pos;
	}
}

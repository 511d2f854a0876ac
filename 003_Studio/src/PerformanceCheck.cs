/*
 * Places copies of configured prefabs on a grid under this object. Each SimPCheckInfo entry holds
 * a prefab, a cap, an index and grid spacing, and CreateObj turns that entry's index into a grid
 * position.
 */
using UnityEngine;

[System.Serializable]
public class SimPCheckInfo
{
    public GameObject prefab;
    public int max;
    public int count;
    public int retu;
    public float base_x;
    public float base_z;
    public float shift_x;
    public float shift_z;
}


public class SimPerformanceCheck : MonoBehaviour
{
    [SerializeField]
	SimPCheckInfo[] m_check_info;
    public bool m_flag;

    // Use this for initialization
    public void Start ()
    {

    }
	
	// Update is called once per frame
	public void Update ()
    {
	
	}

    /// <summary>
    /// Returns null once count reaches max. Otherwise count is split by retu into a column (the
    /// remainder) and a row (the quotient). For example, count 7 and retu 3 give x 1 and z 2, so
    /// the holder sits at (base_x + shift_x, 0, base_z + 2 * shift_z). A retu of zero makes the
    /// integer division throw.
    /// </summary>
    private GameObject CreateObj(SimPCheckInfo info)
    {
        if (info.count >= info.max)
        {
            return null;
        }

        GameObject parent_go = new GameObject();
        GameObject go = SceneManager.Instantiate(info.prefab) as GameObject;

        var x = info.count % info.retu;
        var z = info.count / info.retu;

        parent_go.transform.parent = this.transform;

        float pos_x	= info.base_x + info.shift_x * x;
        float pos_y	= 0.0f;
        float pos_z	= info.base_z + info.shift_z * z;
        parent_go.transform.position = new Vector3(pos_x, pos_y, pos_z);

        // The copy hangs under an empty holder at local zero, so the grid offset lives on the
        // holder and not on the copy.
        go.transform.parent = parent_go.transform;
        go.transform.localPosition = Vector3.zero;

        return parent_go;
    }
}

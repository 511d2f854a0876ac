/*
 * Shows a floating label with a resource icon and the amount gained, keeps it over a target
 * object's screen position, and destroys it once every child tween has finished. Create loads the
 * prefab, puts it under the main UI layer and calls Setup, which sets the text and stores the
 * target. Each Update moves the label with MovePos before it checks the tweens.
 */
using UnityEngine;

/// <summary>
/// リソースゲットのラベル
/// </summary>
public class CollectResourceValueLabel : MonoBehaviour
{
	#region Parameter
	[SerializeField]
	private UICustomLabel m_value_label;
	private UITweener[] m_tweens;
	private GameObject m_target_obj;
	#endregion

	#region Public_Method
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// The tweens are collected once, so Update waits only on the tweens present at Awake.
		m_tweens = transform.GetComponentsInChildren<UITweener>();
	}

	/// <summary>
	/// 更新中
	/// </summary>
	void Update()
	{
		MovePos();

		// アニメが再生し終わったら破棄する
		foreach(UITweener tween in m_tweens)
		{
			// A tweenFactor below 1 means that tween is still running, and one running tween keeps
			// the label alive this frame. With no tweens the loop is empty and the label is
			// destroyed on its first Update.
			if( tween.tweenFactor < 1f )
			{
				return;
			}
		}

		Destroy(this.gameObject);
	}

	/// <summary>
	/// 作成
	/// </summary>
	/// <param name="type">リソースのタイプ</param>
	/// <param name="value">取得量</param>
	/// <param name="target">追尾対象オブジェクト</param>
	/// <param name="offset">中心点からの座標のオフセット値</param>
	public static void Create(RESOURCE_TYPE type, int value, GameObject target, Vector3 offset, bool is_campaign)
	{
		// プレハブ生成
		GameObject prefab = ResourceLoader.Load("Assets/Resources/Prefabs/Interfaces/Sim/resource_get.prefab") as GameObject;
		GameObject obj	  = GameObject.Instantiate(prefab) as GameObject;

		// メインカメラにぶら下げて存在座標とカメラの相対座標を固定する
		Transform parent = UIManager.GetLayerTransform(PANEL_TYPE.UI_MAIN);
		// The label is reparented into the UI layer, and its localScale is then reset so the
		// parent's scale does not resize it.
		obj.transform.parent	= parent;
		obj.transform.localScale= Vector3.one;

		// 内部にデータを渡す
		var script	= obj.GetComponent<CollectResourceValueLabel>();
		script.Setup(type, value, target, offset, is_campaign);
	}
	/// <summary>
	/// 設定
	/// </summary>
	/// <param name="type">リソースのタイプ</param>
	/// <param name="value">取得量</param>
	/// <param name="target">追尾対象オブジェクト</param>
	/// <param name="offest">中心点からの座標のオフセット値</param>
	public void Setup(RESOURCE_TYPE type, int value, GameObject target, Vector3 offest, bool is_campaign)
	{
		// リソースのアイコンと取得量を合わせて設定
		var icon		= IconTagDef.Get_24(type);
		string value_str= SimFunc.GetResourcesStr(value);
		// On a campaign, the campaign colour is applied only to the amount text, before the icon
		// tag is put in front of it.
		if( is_campaign ) {
			ColorCode.ApplyColor_String(ref value_str, ColorType.CampaignNo);
		}
		m_value_label.SetTagText(icon + value_str);
		m_target_obj	= target;

		// The label is placed right away so its first frame is not drawn at the prefab's default
		// position.
		MovePos();
	}
	#endregion

	#region Private_Method
	/// <summary>
	/// 座標変更
	/// </summary>
	void MovePos()
	{
		// ラベルのワールド座標を計算
		if (Camera.main == null)
		{
			// Without a main camera the target cannot be projected, so the label removes itself.
			Destroy(this.gameObject);
		}
		else if (m_target_obj != null)
		{
			// The target is projected into screen space with the scene camera and then back into
			// the UI camera's world space. z is set to 1 for that step and then flattened to 0 for
			// the UI plane. If the target is gone, the label stays where it last was.
			Vector3 pos = Camera.main.WorldToScreenPoint(m_target_obj.transform.position);
			pos.z = 1;
			Vector3 world_point = UIManager.MainCamera.ScreenToWorldPoint(pos);
			world_point.z = 0;

			transform.position = world_point;
		}
	}
	#endregion
}

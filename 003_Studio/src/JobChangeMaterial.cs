/*
 * Material slot for job change: SetMaterial fills a grid with one item icon per material that the
 * hero's next job level requires, each showing the owned count against the required count. Reset
 * destroys every child of the grid. SetMode clears the grid in Base mode and hides the cursor in
 * the other modes.
 */
using UnityEngine;
using Compose;
public class JobChangeMaterial : MonoBehaviour {
	[SerializeField] private GameObject m_cursor;
	[SerializeField] private UIGrid m_icon_root;

	/// <summary>
	/// モードチェンジ
	/// </summary>
	public void SetMode(ComposeSelectType type, ComposeSelectMode mode)
	{
		switch (mode)
		{
			case ComposeSelectMode.Base:
				Reset();
				m_cursor.gameObject.SetActive(true);
				break;
			case ComposeSelectMode.Material:
				m_cursor.gameObject.SetActive(false);
				break;
			case ComposeSelectMode.HeroInfo:
				m_cursor.gameObject.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// 必要素材表示
	/// </summary>
	public void SetMaterial(SvUserHeroData hero)
	{
		var svHero = BaseDataManager.GetSvHeroJobChangeData( hero.hero_id, hero.job_level + 1 );
		var iconRootTransform = m_icon_root.transform;
		//必要数分表示
		foreach(var material in svHero.materials )
		{
			//ICON ITEM設定
			var icon = IconBase.Create<ItemIcon>(IconType.Item);
			icon.SetItem(material, false);
			icon.SetButtonStyle(false);
			icon.SetNoneNumFlag(false);

			//所持数,必要数設定
			int need = 0;
			// need receives the owned count and stays 0 when the user has no record of that item.
			SvItemData item = UserDataManager.GetItemData(material.category,material.id);

			if(item != null )
			{
				need = item.num;
			}

			icon.SetJobChangeRequireNumber(need,material.num);

			// 親の指定
			var tf = icon.transform;
			tf.parent = iconRootTransform;
			tf.localPosition = Vector3.zero;
			tf.localScale = Vector3.one;
		}
		// Asks the grid to lay out the newly added children.
		m_icon_root.repositionNow = true;
	}
	

	public void Reset()
	{
		var tf = m_icon_root.transform;
		// The children are copied into an array first, so destroying them does not disturb the
		// index walk.
		var children = new Transform[tf.childCount];
		for (int i = 0, cnt = children.Length; i < cnt; ++i) {
			children[i] = tf.GetChild(i);
		}

		foreach (var child in children) {
			GameObject.Destroy(child.gameObject);
		}
	}
}

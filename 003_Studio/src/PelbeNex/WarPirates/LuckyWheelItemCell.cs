/*
 * Represents one slot on the wheel. Awake instantiates the LuckyWheelItem prefab under this
 * object, caches its icon, Select frame, glow sprite and ResultText label, and hides the frame and
 * count. SetItem stores category, id and amount and passes them to the icon; an exception from the
 * icon is reported to Crashlytics instead of propagating. ActiveItem and CloseItemEffect toggle
 * the highlight frame, while ResultCount and ResetResultCount keep the "xN" hit label.
 */
using UnityEngine;

namespace PelbeNex.WarPirates{
public class LuckyWheelItemCell : MonoBehaviour {

	[SerializeField]private LuckyWheelManager manager;
	[SerializeField]private ItemIcon icon;
	
	[SerializeField]public GameObject activeFrame;
	[SerializeField]private bool isActive;
	[SerializeField]private bool decay = false;

	[SerializeField]private int resultCount;		//
	[SerializeField]private UILabel resultText;		//

	private int item_category;
	private int itemid;
	private int itemnum;

	public string itemName="LuckyWheelItem";

	/// <summary>
	/// Read only in InitItemIcon during Awake, so it must be set in the inspector to affect the
	/// Select_1 child.
	/// </summary>
	public bool starIconActive = false;

	public UISprite activeFrame_Sprite;

	public int GetItem_Category(){
		return item_category;
	}

	public int GetItem_ItemId(){
		return itemid;
	}

	public int GetItem_ItemNum(){
		return itemnum;
	}

	private void Awake () {
		
		InitItemIcon();
		activeFrame.SetActive(false);

	}

	public void InitItemIcon(){
		// Loads the prefab from Resources on every call, giving this cell its own icon instance.
		GameObject itemIconObj =  (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Caldeza/WarPirates/Prefab/LuckyWheelItem"));
		
		// Parenting keeps the world position, so local position and scale are reset right after.
		itemIconObj.transform.parent = transform;
				
		itemIconObj.name = itemName;

		itemIconObj.transform.localPosition = Vector3.zero;
		itemIconObj.transform.localScale = Vector3.one;

		icon = itemIconObj.GetComponent<ItemIcon>();
		
		// Overwrites any serialized frame reference with the new instance's Select child.
		activeFrame = itemIconObj.transform.FindChild("Select").gameObject;
		
		activeFrame.gameObject.SetActive(false);
		activeFrame_Sprite = activeFrame.transform.FindChild("eff_stay").GetComponent<UISprite>();
		resultText = itemIconObj.transform.FindChild("ResultText").GetComponent<UILabel>();//show count
		
		resultText.gameObject.SetActive(false);
		itemIconObj.transform.FindChild("Select_1").gameObject.SetActive(starIconActive);
	}
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

			if(decay)DeActiveItem();

	}

	public void SetManager(LuckyWheelManager gameManager){
		manager = gameManager;

	}

	public void SetItem(int item_category_Value,int itemid_Value,int itemnum_Value){
		item_category = item_category_Value;
		itemid= itemid_Value;
		itemnum = itemnum_Value;

		try
		{
            icon.SetItem(item_category,itemid,itemnum);
			
		}catch(System.Exception ex){
			Fabric.Crashlytics.Crashlytics.Log(string.Format("category: {0} itemid: {1} itemnum {2}", item_category,itemid,itemnum));
			Fabric.Crashlytics.Crashlytics.SetUserIdentifier(net.caldeZa.sellaLin.gossoLoginTool.gossoGameAccount);
			Fabric.Crashlytics.Crashlytics.RecordCustomException("LuckyWheelException", "item ID invalid", ex.StackTrace);
		}

        // Called whether or not SetItem on the icon threw.
        icon.SetNoneNumFlag(true);

	}
	
	
	
	
	//item become big,with frame
	
	public void ActiveItem(){
		
		activeFrame.SetActive(true);

		if( activeFrame.activeSelf){
			activeFrame_Sprite.alpha = 255;
		}
		
	}


	public void CloseItemEffect(){
		
		activeFrame.SetActive(false);
		
	}
	
	/// <summary>
	/// After this, Update calls DeActiveItem on every frame.
	/// </summary>
	public void DeActiveItemTrigger(){
		
		activeFrame.SetActive(false);
		
		isActive = false;
		decay = true;
		
	}

	public void ResultCount(){
        // Incremented before the check, so the first call after ResetResultCount shows "x1".
        resultCount++;
		if (resultCount != 0 && resultText != null) {
			resultText.gameObject.SetActive(true);

			resultText.text = "x" + resultCount;
		}
	}
	
	public void ResetResultCount(){
		resultCount = 0;
		resultText.text = string.Empty;
		resultText.gameObject.SetActive(false);
	}
	
	private void DeActiveItem(){
	}
	
}
}

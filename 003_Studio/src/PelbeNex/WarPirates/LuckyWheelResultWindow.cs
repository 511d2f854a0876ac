/*
 * Shows the outcome of a wheel spin. Awake fills the single-result slot and each ten-result slot
 * with an instantiated LuckyWheelItem prefab, indexes the result windows by GameObject name and
 * hides the root. OnActiveWindows then opens one window by name, InitResultIcon fills it and
 * restarts each icon's scale tween with a sound, and Close hides the root again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelbeNex.WarPirates{
public class LuckyWheelResultWindow : MonoBehaviour {

    [SerializeField] List<GameObject> resultWindowsList;
    [SerializeField] GameObject playOnceIcon;
    [SerializeField] List<GameObject> playTenIconList;
    [SerializeField] GameObject rootObject; 

    [SerializeField] Dictionary<string, GameObject> resultWindowsDictionary = new Dictionary<string, GameObject>();

    void Awake()
    {
        InitItemIcon(playOnceIcon);
        InitTenItemIcon();
        for (int i = 0; i < resultWindowsList.Count; i++ )
        {
            // Keys are GameObject names, so two windows with the same name make Dictionary.Add
            // throw.
            resultWindowsDictionary.Add(resultWindowsList[i].gameObject.name, resultWindowsList[i].gameObject);
        }
        rootObject.SetActive(false);
    }

	void Start () {
	
	}

    public void InitItemIcon(GameObject obj)
    {
        GameObject LuckyWheelItem = Instantiate(Resources.Load("Caldeza/WarPirates/Prefab/LuckyWheelItem")) as GameObject;
        // Setting parent keeps the world transform, so local position and scale are reset right
        // after to place the icon at its slot's origin.
        LuckyWheelItem.transform.parent = obj.transform;
		LuckyWheelItem.name = "LuckyWheelItem";
        LuckyWheelItem.transform.localPosition = Vector3.zero;
        LuckyWheelItem.transform.localScale = Vector3.one;


        // Hides the prefab's Select, ResultText and Select_1 children.
        GameObject selectChild = LuckyWheelItem.transform.FindChild("Select").gameObject;
        selectChild.gameObject.SetActive(false);
        UILabel resultText = LuckyWheelItem.transform.FindChild("ResultText").GetComponent<UILabel>();
        resultText.gameObject.SetActive(false);
        LuckyWheelItem.transform.FindChild("Select_1").gameObject.SetActive(false);
    }

    public void InitTenItemIcon()
    {
        for (int i = 0; i < playTenIconList.Count; i++)
        {
            InitItemIcon(playTenIconList[i]);
        }
    }

    public void OnActiveWindows(string windowsName)
    {
        CloseAllWindows();
        // Every window is hidden first; an unknown name leaves them all hidden and the root as it
        // was.
        if (resultWindowsDictionary.ContainsKey(windowsName))
        {
            rootObject.SetActive(true);
            resultWindowsDictionary[windowsName].gameObject.SetActive(true);
        }
    }

    public void Close()
    {
        rootObject.SetActive(false);
    }

    public void CloseAllWindows()
    {
        for (int i = 0; i < resultWindowsList.Count; i++)
        {
            resultWindowsList[i].SetActive(false);
        }
    }

    public void InitResultIcon(int item_category, int itemid, int itemnum)
    {
        SoundShowResult();
        playOnceIcon.GetComponentInChildren<ItemIcon>().SetItem(item_category, itemid, itemnum);
        playOnceIcon.GetComponent<TweenScale>().enabled = true;
        // ResetToBeginning restarts the scale tween each time a result is shown.
        playOnceIcon.GetComponent<TweenScale>().ResetToBeginning();
        playOnceIcon.GetComponentInChildren<ItemIcon>().SetNoneNumFlag(true);
    }

    public void InitResultIcon(List<int> item_categoryList, List<int> itemidList, List<int> itemnumList)
    {
        // Fills nothing unless the three lists have equal length. It indexes playTenIconList by
        // the same position, so the lists may not be longer than the icon list.
        if (item_categoryList.Count == itemidList.Count && itemidList.Count == itemnumList.Count)
        {
            for (int i = 0; i < item_categoryList.Count; i++)
            {
                playTenIconList[i].GetComponentInChildren<ItemIcon>().SetItem(item_categoryList[i], itemidList[i], itemnumList[i]);
                playTenIconList[i].gameObject.GetComponent<TweenScale>().enabled = true;
                playTenIconList[i].gameObject.GetComponent<TweenScale>().ResetToBeginning();
                // Each sound is scheduled by method name at its icon's tween delay, so it plays
                // when that tween starts.
                Invoke("SoundShowResult", playTenIconList[i].gameObject.GetComponent<TweenScale>().delay);
                playTenIconList[i].GetComponentInChildren<ItemIcon>().SetNoneNumFlag(true);
            }
        }
    }

	void Update () {
	
	}

    void SoundShowResult()
    {
        SeManager.PlayUseGem();
    }
}
}

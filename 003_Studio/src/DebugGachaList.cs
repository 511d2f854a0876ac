/*
 * Debug list that spawns one button per gacha pack under a grid and reports the clicked pack's id
 * to the callback given to SetCallback. Each button's GameObject name holds the pack id, which the
 * click handler parses back.
 */
using System;
using UnityEngine;

public class DebugGachaList : MonoBehaviour
{
    private SvGachaPack[] gachas;

    public GameObject gacha_btn_prefab;
    public UIGrid m_grid;
    private DbgGachaButton[] m_btns;

    private Action<int> eventDoGacha;

    public DebugGachaList()
    {
    }

    public void SetItems(SvGachaPack[] gachas)
    {
        // The array is sized even when no prefab is set, leaving every slot null.
        m_btns = new DbgGachaButton[gachas.Length];
        if (gacha_btn_prefab != null)
        {
            for (int i = 0; i < gachas.Length; i++)
            {
                var obj = Instantiate(gacha_btn_prefab) as GameObject;
                m_btns[i] = new DbgGachaButton();
                m_btns[i].Set(obj, gachas[i]);
                m_btns[i].listner.onClick = OnClicked_Btn;
                m_grid.AddChild(obj.transform);
                obj.transform.localScale = Vector3.one;
            }
        }
    }

    public void SetCallback(Action<int> callback)
    {
        eventDoGacha = callback;
    }


    private class DbgGachaButton
    {
        public SvGachaPack gacha;
        public UILabel label;
        public UIEventListener listner;

        public void Set(GameObject go, SvGachaPack gacha)
        {
            this.label = go.GetComponentInChildren<UILabel>();
            // Appends the id and the state_1 discounted point, each on a new line, to whatever
            // text the prefab label already had.
            this.label.text = this.label.text + "\nガチャID:" + gacha.id.ToString() + "\nCp:" + gacha.state_1.discounted_point.ToString();
            this.listner = go.GetComponentInChildren<UIEventListener>();
            go.name = gacha.id.ToString();
            this.gacha = gacha;
        }
    }

    void OnClicked_Btn(GameObject go)
    {
        // Depends on Set having named the object with the numeric id.
        var name = int.Parse(go.name);
        eventDoGacha.Invoke(name);
    }
}

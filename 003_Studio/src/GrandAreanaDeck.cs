/*
 * Shows one deck slot: a button that reports this slot's Index to m_callback, and a grid of ship
 * icons rebuilt from an SvDeckData. A null or empty deck shows the placeholder text instead.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using Debug = UnityEngine.Debug;

public class GrandAreanaDeck : MonoBehaviour {

    public int Index;
    [SerializeField]
    protected UIEventListener m_button_deck_select;
    [SerializeField]
    protected UIGrid m_list_deck;
    [SerializeField]
    protected UILabel m_button_text;
    [SerializeField]
    protected GameObject m_deck_text;

    /// <summary>
    /// Set by the owner and called with Index on click; clicks do nothing while it is null.
    /// </summary>
    public Action<int> m_callback;

    void Start () {
        m_button_deck_select.onClick = OnClickDeckEdit;
	}

    void OnClickDeckEdit (GameObject go) {
        if(m_callback != null) {
            m_callback(Index);
        }
    }

    /// <summary>
    /// Collects the grid's current children and destroys them before adding one icon per ship;
    /// Unity destroys objects at the end of the frame, not at once.
    /// </summary>
    public void SetData(SvDeckData deck) {
        if (deck == null || deck.deck == null || deck.deck.Length == 0) {
            m_deck_text.SetActive(true);
        } else {
            m_deck_text.SetActive(false);
            var parent = m_list_deck.transform;

            List<Transform> children = new List<Transform>();
            for(int i = 0; i < parent.transform.childCount; i++)
                children.Add(parent.transform.GetChild(i));

            foreach(var item in children) {
                UnityEngine.Object.Destroy(item.gameObject);
            }
            foreach(var ship in deck.deck) {
                var obj = ShipIcon.Create();
                obj.SetSortieShip(ship, false);
                var trans = obj.transform;
                // After reparenting, the local position, rotation and scale are reset so each icon
                // starts in the grid's space, and UIGrid lays them out once repositionNow is set.
                trans.parent = parent;
                trans.localPosition = Vector3.zero;
                trans.localRotation = Quaternion.identity;
                trans.localScale = Vector3.one;
            }

            m_list_deck.repositionNow = true;
        }
    }

    public void SetButtonText(string str) {
        m_button_text.text = str;
    }

}

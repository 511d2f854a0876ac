/*
 * Holds one map location's server data, its symbol, the child transforms used as slots for ship
 * icons, and the icons placed there. AddShipNode must run before GetNextShipNode, which hands out
 * slots in child order and returns null once they run out. ClearShip destroys the icons and
 * restarts slot handout from the first slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GvGLocationWork
{
	Transform root;
	List<Transform> ship_nodes;
	List<GvGShipIcon> ships;
	IEnumerator<Transform> next_ship_node;
	SvGvGLocation location_data;
	GvGSymbol symbol;

	public GvGLocationWork(Transform root, SvGvGLocation location_data, GvGSymbol symbol)
	{
		this.root = root;
		this.location_data = location_data;
		this.symbol = symbol;

		ship_nodes = new List<Transform>();
		ships = new List<GvGShipIcon>();
	}

	public int LocationId
	{
		get
		{
			return location_data.location_id;
		}
	}

	public SvGvGLocation LocationData
	{
		get { return location_data; }
	}

	public GvGSymbol Symbol
	{
		get { return symbol; }
	}

	public int ShipLeftNum
	{
		get
		{
			// Example: ship_max 5 and ship_defeat 2 leave 3 ships.
			return location_data.ship_max - location_data.ship_defeat;
		}
	}

	public List<GvGShipIcon> ShipIcon
	{
		get { return ships; }
	}

	public void AddShipNode(Transform parent_node)
	{
		foreach(Transform child in parent_node)
		{
			ship_nodes.Add(child);
		}
		next_ship_node = ship_nodes.GetEnumerator();
	}

	public void AddShipIcon(GvGShipIcon icon)
	{
		ships.Add(icon);
	}

	public Transform GetNextShipNode()
	{
		if(next_ship_node.MoveNext())
		{
			return next_ship_node.Current;
		}
		return null;
	}

	public void ClearShip()
	{
		foreach(var icon in ships)
		{
			GameObject.Destroy(icon.gameObject);
		}
		ships.Clear();
		next_ship_node = ship_nodes.GetEnumerator();
	}
}

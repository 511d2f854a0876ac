/*
 * Serializable holders for debug account entries, each with a server name, index, account id,
 * create and update times and a memo; the collection class wraps the entry array as its only
 * field.
 */
using UnityEngine;

[System.Serializable]
public class DebugAccountDataCollection
{
	public DebugAccountData[] datas;
	
	public DebugAccountDataCollection( DebugAccountData[] datas )
	{
		this.datas = datas;
	}
}

[System.Serializable]
public class DebugAccountData
{
	public string server_name;
	public int index;
	public string account_id;
	public long create_time;
	public long update_time;
	public string memo;
	
	public DebugAccountData( string server, int index, string account )
	{
		this.server_name = server;
		this.index = index;
		this.account_id = account;
	}
}

/*
 * Plain holder pairing an account id with a memo string; it has no behavior.
 */
using UnityEngine;

public class DebugAccountReturnWork
{
	public string memo;
	public string account_id;
}

/*
 * Premium-tab page that adds only its tab id to the shared page base.
 */
using UnityEngine;

public class GachaPage_Premium : GachaPageBase
{
	public override GachaTabDef Tab{ get{ return GachaTabDef.Premium; } }
}

/*
 * Empty singleton with no members beyond a blank constructor.
 */
using UnityEngine;

public class Performance : SingletonBase<Performance>
{
	public Performance(){}
}

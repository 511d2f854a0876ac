/*
 * Four states valued zero to three in declared order, NONE through END.
 */
using UnityEngine;

namespace Studio.Battle
{
	public enum FLY_FLAG
	{
		NONE,
		WAIT,
		PLAY,
		END
	}
}

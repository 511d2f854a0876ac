/*
 * Counts the shared static free-play renewal timer down each physics step and clamps it at zero.
 */
using UnityEngine;

public class LuckyWheelFreeTimeCounter : MonoBehaviour {

	public static float renewTimer;
	public static int freeCount = 1;
	public static int maxFreeCount = 1;

	void FixedUpdate () {

		if (renewTimer > 0) {
			renewTimer-=Time.deltaTime;
				}
		else {
						renewTimer = 0;
		}

	}
}

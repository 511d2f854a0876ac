/*
 * Plays the sound named seName once, delaySec seconds after Awake.
 */
using UnityEngine;

public class PlaySe : MonoBehaviour
{
	public string seName;
	public float delaySec;

	void Awake()
	{
		Invoke("Play", delaySec);
	}

	void Play()
	{
		SeManager.PlaySE(seName);
	}
}

/*
 * Plays an opening made of timed cuts, with frames counted at 30 per second. Awake collects each
 * cut's Animation components and hides its renderers. Update then advances a clock, shows each cut
 * after its start frame and deactivates it after its end frame. IsPlaying stays true while any
 * animation in any cut is still playing its default clip.
 */
using UnityEngine;
using System;

public class OpeningPlayer : MonoBehaviour
{
	[Serializable]
	public class CutData
	{
		public GameObject obj;
		public float frameStart;
        public float frameEnd;

		public Animation[] anims;

        public bool IsPlaying {get {
            foreach (var a in anims)
            {
                if (a.IsPlaying(a.clip.name))
                {
                    return true;
                }
            }
            return false;
        }}

		public void SetMute(bool mute)
		{
			Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
			foreach (var r in renderers)
			{
				r.enabled = !mute;
			}
		}
	}

	public CutData[] cuts;

    private float currentTime = 0f;

    //フレーム基準が30fpsのため
    private float frameTime = 1f/30f;

	public bool IsPlaying {get {
        foreach (var a in cuts)
        {
            if (a.IsPlaying)
            {
                return true;
            }
        }
        return false;
    }}


	void Awake ()
	{
        //取得
        foreach (var c in cuts)
        {
			Animation[] anims = c.obj.GetComponentsInChildren<Animation>();
			c.anims = new Animation[anims.Length];
			int i = 0;
			foreach (var a in anims)
			{
				c.anims[i] = a;
				i++;
			}
            c.SetMute(true);
        }
	}

    // Update is called once per frame
    void Update()
    {
		currentTime += Time.deltaTime;
		foreach (var c in cuts) {
			// Example: frameStart 60 and frameEnd 90 give 2 s and 3 s, so the cut is visible from
			// just after 2 s until it is deactivated after 3 s.
			float start = c.frameStart * frameTime;
			float end = c.frameEnd * frameTime;

			if (currentTime > end) {
				c.obj.SetActive(false);
			}else if (currentTime > start) {
				c.SetMute(false);
			}
		}
	}
}

/*
 * Plays a press animation forward on press and backward on release, cycles through the click clips
 * one per click, and reports the next clip index to a receiver by message.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class UIAnimationStateButton : MonoBehaviour
{
	public GameObject spriteButton;
	
	public AnimationClip animationPress;
	public AnimationClip[] animationClick;
	
	public GameObject receiverObject;
	public string receiverMethod = "OnAnimationStateButtonClicked";
	
	private int state;
	private UIEventTrigger trigger;
	private UIWidget widget;
	
	// Use this for initialization
	void Start ()
	{
		NGUITools.AddWidgetCollider(gameObject);
		
		GetComponent<Animation>().AddClip(animationPress, "press");
		
		for(int i=0; i<animationClick.Length; i++)
		{
			GetComponent<Animation>().AddClip(animationClick[i], "click" + i);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnPress(bool pressed) {
		GetComponent<Animation>()["press"].speed = pressed ? 1 : -1;
		GetComponent<Animation>().Play("press");
	}
	
	void OnClick() {
		if(animationClick.Length > 0) {
			// State wraps modulo the clip count, so with three clips it runs 0, 1, 2, 0; the
			// message below carries the index the next click will play.
			GetComponent<Animation>().Play("click" + state);
			
			state++;
			state %= animationClick.Length;
		}		
		
		if(receiverObject != null)
			receiverObject.SendMessage(receiverMethod, state);
	}
}

// Stand-in for NGUI's UISprite (NGUI widget kit): keeps its sprite name; nothing is drawn.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

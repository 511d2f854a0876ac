/*
 * Makes the button open the shop window unless a tutorial is running, then disables this
 * component.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {
	[SerializeField]
	UIEventListener m_button;

	void Awake( )
	{
		if( m_button != null ) {
			m_button.onClick= (GameObject go)=>
			{
				// tutorial中起動禁止.
				if( TutorialManager.IsTutorial ) {
					return;
				}
				ShopWindow.Open(null,null);
			};
		}

		this.enabled = false;
	}
}

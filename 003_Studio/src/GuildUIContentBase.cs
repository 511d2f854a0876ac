/*
 * Base for the guild panels. Open sets this panel's background and character texture on GuildUI
 * and plays the tweens forward. Close reverses them, then polls each Update until none is playing
 * and destroys its own GameObject, which is the point GuildUI waits for before opening the next
 * panel.
 */
using UnityEngine;

// 各コンテンツの基礎
public abstract class GuildUIContentBase : MonoBehaviour {
	[SerializeField] private TweenPosition[] m_tween;

	protected abstract string BGName { get; }
	protected abstract string CharaTexName { get; }

	private Procedure m_proc = new Procedure();

	/// <summary>
	/// True while any tween that is non-null, active and enabled is running; inactive objects are
	/// ignored.
	/// </summary>
	public virtual bool IsTweenPlaying {
		get {
			foreach( var tw in m_tween ) {
				if( tw != null && tw.gameObject.activeSelf && tw.enabled == true ) { return true; }
			}
			return false; 
		}
	}

	protected GuildUI m_ui { get { return GuildUI.Instance; } }

	private void Update() {
		m_proc.Execute();
		Exec();
	}

	public virtual void Exec(){}

	public virtual void Open() {
		m_ui.SetBG( BGName );
		m_ui.SetCharaTex( CharaTexName );
		foreach( var tween in m_tween ) {
			tween.PlayForward();
		}
	}

	public virtual void Close() {
		foreach( var tween in m_tween ) {
			tween.PlayReverse();
		}
		m_proc.Func = WaitClose;
	}

	private void WaitClose() {
		if( IsTweenPlaying ) { return; }
		m_proc.Func = null;
		Destroy( gameObject );
	}
}

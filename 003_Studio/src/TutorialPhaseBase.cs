using System;
using UnityEngine;

/// <summary>
/// One tutorial phase run by TutorialManager: Begin starts it with the callback that the manager
/// saves the progress in, Update runs each frame while it is current, and End reports it finished.
/// PhaseNumber and TutorialType say which TutorialIntroDef or TutorialIngameDef entry it is.
/// </summary>
public abstract class TutorialPhaseBase
{
	/// <summary>
	/// Raised once by End.
	/// </summary>
	protected event Action eventTutorialDone;

	/// <summary>
	/// Set while the scene change that the phase starts in has not finished its fade-in.
	/// </summary>
	protected bool m_wait_fadein = false;

	public abstract int PhaseNumber { get; }
	public abstract TutorialType TutorialType { get; }

	/// <summary>
	/// Whether the server is told of the finished phase with a synchronous connection.
	/// </summary>
	public virtual bool IsSyncConnection { get { return false; } }

	public virtual void Begin(Action callbackDone)
	{
		eventTutorialDone += callbackDone;
	}

	public virtual void Update()
	{
	}

	public virtual void End()
	{
		Action done = eventTutorialDone;
		eventTutorialDone = null;
		if (done != null)
		{
			done();
		}
	}

	public virtual void SetWaitForFadein(bool wait)
	{
		m_wait_fadein = wait;
	}

	public virtual void SceneChangeFadeInDone()
	{
		m_wait_fadein = false;
	}

	/// <summary>
	/// Answers a request of the given type in place of the server while the phase runs; false
	/// lets the request go to the server.
	/// </summary>
	public virtual bool DummyCommunication(Type request_type, Action<bool, ServerWebResponse> callback)
	{
		return false;
	}

	/// <summary>
	/// The game reboots while the phase runs; it is dropped afterwards.
	/// </summary>
	public virtual void OnReboot()
	{
	}

	/// <summary>
	/// The manager drops the phase.
	/// </summary>
	public virtual void OnDestroy()
	{
	}
}

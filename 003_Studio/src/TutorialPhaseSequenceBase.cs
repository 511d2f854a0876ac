using System;
using UnityEngine;
using Drama;
using Drama.Command;

/// <summary>
/// A tutorial phase that plays the drama at DramaFilePath: its lines are played in order, and at a
/// tutorial command the phase gets the command through OnTutorialCommand and the drama waits until
/// IsTutorialCommandDone. The phase ends after the drama's last line, or on its first Update when
/// the drama does not exist.
/// </summary>
public abstract class TutorialPhaseSequenceBase : TutorialPhaseBase
{
	/// <summary>
	/// The scene object that the phase works on, when a subclass sets it.
	/// </summary>
	protected GameObject m_scene_object;

	private DramaScript m_drama = null;
	private int m_line = 0;
	private bool m_playing = false;
	private bool m_wait_command = false;

	protected abstract string DramaFilePath { get; }

	protected abstract void OnTutorialCommand(string param);

	protected abstract bool IsTutorialCommandDone();

	public override void Begin(Action callbackDone)
	{
		base.Begin(callbackDone);
		RequestDramaIfExist(DramaFilePath);
	}

	/// <summary>
	/// Loads the drama at path and plays it; without one the phase plays an empty drama.
	/// </summary>
	protected void RequestDramaIfExist(string path)
	{
		m_drama = DramaScript.Load(path);
		if (m_drama == null)
		{
			Debug.Log("[Tutorial] no drama " + path + " for phase " + PhaseNumber);
			m_drama = new DramaScript();
		}
		OnDramaLoadDone();
	}

	/// <summary>
	/// The drama is loaded: it starts from its first line.
	/// </summary>
	protected virtual void OnDramaLoadDone()
	{
		m_line = 0;
		m_playing = true;
	}

	public override void Update()
	{
		base.Update();

		// Lines run one after the other in a frame until a tutorial command has to be waited for.
		while (m_playing)
		{
			if (m_wait_command)
			{
				if (!IsTutorialCommandDone())
				{
					return;
				}
				m_wait_command = false;
			}

			if (m_line >= m_drama.lines.Count)
			{
				m_playing = false;
				End();
				return;
			}

			string line = m_drama.lines[m_line++];
			TutorialCommand command = TutorialCommand.Parse(line);
			if (command != null)
			{
				OnTutorialCommand(command.param);
				m_wait_command = true;
			}
			else
			{
				Debug.Log("[Drama] " + line);
			}
		}
	}

	protected void TutorialCommandWarning(string param)
	{
		Debug.LogWarning(string.Format("[Tutorial] phase {0}: unknown command {1}", PhaseNumber, param));
	}
}

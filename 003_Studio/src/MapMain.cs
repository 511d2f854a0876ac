using System;
using UnityEngine;

/// <summary>
/// The sea chart scene: its MapBase (m_map_func) holds the areas, hubs and courses, and MapMain
/// runs one step ("proc") at a time over them, each frame: drawing a new course, the area open
/// animation, the treasure box opening, the prologue and epilogue dramas, the sortie. While a
/// step runs the chart takes no clicks (IsProcExec).
/// </summary>
public class MapMain : SingletonBase<MapMain>
{
	public MapBase				m_map_func;
	public MapUI				m_map_ui;
	public MapCamera			m_map_camera;
	public MapCommunication		m_map_communication;
	public MapQuestList			m_map_quest_list;

	// クエストスキップ
	public bool					m_quest_skip = false;
	public int					m_quest_skip_count = 0;
	public bool					m_quest_auto_complete = false;
	public bool					m_quest_auto_error = false;

	Action		m_proc = null;

	void Start()
	{
		if ( m_map_func == null )
		{
			m_map_func = GetComponent<MapBase>();
		}
		m_map_func.m_map_main = this;
		if ( m_map_camera != null )			{ m_map_camera.m_map_main = this; }
		if ( m_map_communication != null )	{ m_map_communication.m_map_main = this; m_map_communication.m_map_func = m_map_func; }
		if ( m_map_quest_list != null )		{ m_map_quest_list.m_map_main = this; }
		// A normal or hard chart is the one the home port's map button, the chart's normal/hard switch and the
		// item box open next (they pick it by this series).
		if ( m_map_func is MapNormal )		{ PlayerPrefs.SetInt( "MAP_SERIES", m_map_func.GetMapSeries() ); }
		// The first hard area opens once the quest that opens hard mode is cleared (MapCommunication.OpenHardMode), before
		// the chart is drawn: a normal chart's normal/hard switch then shows where its hard twin is open (MapBase.ChangeAreaTitle).
		if ( m_map_communication != null )	{ m_map_communication.OpenHardMode(); }

		m_map_func.SetAreaData();
		m_map_func.InitLoad();
		m_map_func.SetInitCameraPosition();
		m_map_func.CheckMapState();

		// A cleared quest battle brings its rewards first; the rewards lead on to the new course. A PvP
		// or grand arena battle, which also marks its return, ended at the home port with its own result.
		if ( !GameWork.s_map_start_data.m_is_pvp_battle && !GameWork.s_map_start_data.m_is_ga_battle && m_map_func.CheckBackFromRTS() )
		{
			m_proc = ProcWait;
			m_map_func.ItemDetailDialog( m_map_func.ItemGotDialogClosed );
		}
		else
		{
			m_map_func.PlayAreaBGM();
			m_map_func.InsertDialog_ExceptBackFromRTS();
		}
		m_map_func.CheckIngameTutorial();
	}

	void Update()
	{
		// The ship on the chart sails its course a step each frame.
		m_map_func.m_map_ship.Exec();
		if ( m_proc != null )
		{
			m_proc();
		}
	}

	public bool IsProcExec()
	{
		return m_proc != null;
	}

	public void SetProcNull()
	{
		m_proc = null;
	}

	// 他の処理(ダイアログ、通信)の終了待ち
	void ProcWait()
	{
	}

	/// <summary>
	/// A new course is drawn little by little, then its hub opens; MapBase ends the step.
	/// </summary>
	public void SetDrawCourseInit()
	{
		m_map_func.CourseInit();
		m_proc = ProcDrawCourse;
	}

	void ProcDrawCourse()
	{
		if ( m_map_func.DrawCourseProcess() )
		{
			m_proc = ProcDrawCourseEnd;
		}
	}

	void ProcDrawCourseEnd()
	{
		// DrawCourseEndCheck may start the next course of the chain itself (SetDrawCourseInit).
		Action proc = m_proc;
		if ( m_map_func.DrawCourseEndCheck() && m_proc == proc )
		{
			m_map_func.SetNomalState();
		}
	}

	/// <summary>
	/// A newly opened area: its animation plays, the chart moves on to it and its first hub opens.
	/// </summary>
	public void SetAreaOpenAnimationStart()
	{
		m_map_func.StartAreaOpenAnimation();
		m_proc = ProcAreaOpenAnimation;
	}

	void ProcAreaOpenAnimation()
	{
		if ( m_map_func.IsPlayingStartAreaAnimation() )
		{
			return;
		}
		m_map_func.ClearStartAreaAnimation();
		m_map_func.AreaMoveNextArea();
		m_map_func.OpenFirstHub();
		m_map_func.CheckAreaState();
		m_map_func.SetNomalState();
	}

	/// <summary>
	/// A treasure hub was opened on the server: once its icon has played, its rewards are shown.
	/// </summary>
	public void SetTresureOpenWait()
	{
		m_proc = ProcTresureOpenWait;
	}

	void ProcTresureOpenWait()
	{
		if ( m_map_func.IsTresureIconPlaying() )
		{
			return;
		}
		m_proc = ProcWait;
		m_map_func.ItemDetailDialog( m_map_func.ItemGotDialogClosed, true );
	}

	/// <summary>
	/// The first hub of a newly opened area plays the area's prologue first.
	/// </summary>
	public void SetDramaStartPrologue()
	{
		m_proc = ProcWait;
		if ( PlayDrama( m_map_func.GetPrologueDrama() ) )
		{
			m_proc = ProcDramaPrologue;
		}
		else
		{
			FinishPrologue();
		}
	}

	void ProcDramaPrologue()
	{
		if ( DramaDataManager.IsFinished )
		{
			FinishPrologue();
		}
	}

	void FinishPrologue()
	{
		m_proc = null;
		m_map_func.FinishPrologueDrama();
	}

	/// <summary>
	/// The area open button: the epilogue of the last area plays, then the next area is asked for.
	/// </summary>
	public void MapOpen()
	{
		m_proc = ProcWait;
		if ( PlayDrama( m_map_func.GetEpilogueDrama() ) )
		{
			m_proc = ProcDramaEpilogue;
		}
		else
		{
			m_map_func.FinishEpilogueDrama();
		}
	}

	void ProcDramaEpilogue()
	{
		if ( DramaDataManager.IsFinished )
		{
			m_proc = ProcWait;
			m_map_func.FinishEpilogueDrama();
		}
	}

	/// <summary>
	/// The sortie was chosen: the chosen quest's battle starts.
	/// </summary>
	public void SetDramaStartBeforeRTS()
	{
		BtlStart.StartQuestBattle( QuestUtil.GetLastQuestId() );
	}

	bool PlayDrama( string drama )
	{
		if ( string.IsNullOrEmpty( drama ) )
		{
			return false;
		}
		SingletonBase<DramaDataManager>.Instance.Load( drama, true );
		return true;
	}
}

/*
 * Collects Unity log messages into a capped list while enabled, through a single instance made on
 * first use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The debug log overlay: while enabled it keeps the last LINE_MAX logged messages, newest last.
/// </summary>
public class DebugLogView
{
	private const int LINE_MAX = 100;

	private static DebugLogView s_instance = null;

	public static DebugLogView Instance
	{
		get {
			if (s_instance == null) {
				s_instance = new DebugLogView();
			}
			return s_instance;
		}
	}

	private List<string> m_lines = new List<string>();
	private bool m_enable = false;

	public void Enable(bool enable)
	{
		// Returning when the state is unchanged keeps OnLog from being subscribed twice, which
		// would store each message twice.
		if (enable == m_enable) {
			return;
		}
		m_enable = enable;
		if (enable) {
			m_lines.Clear();
			Application.logMessageReceived += OnLog;
		} else {
			Application.logMessageReceived -= OnLog;
		}
	}

	private void OnLog(string condition, string stackTrace, LogType type)
	{
		m_lines.Add(string.Format("[{0}] {1}", type, condition));
		// Adding the 101st line drops index 0, so the list holds at most 100 lines.
		if (m_lines.Count > LINE_MAX) {
			m_lines.RemoveAt(0);
		}
	}
}

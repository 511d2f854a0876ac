using System;
using System.Collections.Generic;
using System.Net.Sockets;

/// <summary>
/// The system dialog for a failed server access or download: says what failed (socket errors by
/// their Windows Sockets number) and which caller asked. With a callback its button calls it
/// (retry); without one nothing can go on, and the button reboots to the login, closing the retry
/// dialogs still open (the reboot ends the scenes whose calls they would retry).
/// </summary>
public class NetworkExceptionDialog
{
	public enum CALLER_ID
	{
		WEBACCESS_NORMAL,
		WEBACCESS_FATAL,
		ABMGR_DL,
		DLMAIN_TEXT,
	}

	// The reboot dialog now open: one reboot serves every call that failed before it.
	static SystemDialog s_reboot;
	// The retry dialogs now open.
	static readonly List<SystemDialog> s_retries = new List<SystemDialog>();

	public static void Request(CALLER_ID caller, Exception exception, Action callback = null, string button_text = null)
	{
		string message = string.Format("{0}\n({1:D2})", GetMessage(exception), (int)caller);
		if (callback == null)
		{
			if (s_reboot != null) return;
			s_reboot = SystemDialog.Open(message, null, null, Reboot, Localization.Get("DIALOG_BUTTON_OK"));
			return;
		}
		s_retries.RemoveAll(d => d == null);
		s_retries.Add(SystemDialog.Open(message, null, null, callback, button_text));
	}

	static void Reboot()
	{
		s_retries.ForEach(d => { if (d != null) d.Close(); });
		s_retries.Clear();
		SceneManager.ReDownload();
	}

	static string GetMessage(Exception exception)
	{
		for (Exception e = exception; e != null; e = e.InnerException)
		{
			SocketException socket = e as SocketException;
			if (socket == null)
				continue;
			switch (socket.ErrorCode)
			{
			case SocketExceptionErrorCode.WSAETIMEDOUT:
				return Localization.Get("ERROR_NETWORK_TIMEOUT");
			case SocketExceptionErrorCode.WSAENETUNREACH:
			case SocketExceptionErrorCode.WSAEHOSTUNREACH:
			case SocketExceptionErrorCode.WSAHOST_NOT_FOUND:
				return Localization.Get("ERROR_NETWORK_NOT_CONNECTED");
			}
		}
		return exception != null ? exception.Message : Localization.Get("ERROR_NETWORK_NOT_CONNECTED");
	}
}

using System;

/// <summary>
/// Holds the open and close callbacks; both start as no-ops so callers may invoke them unset.
/// </summary>
public class WindowResponse
{
	public enum Reply
	{
		Accept,
		Deny,
		Cancel,
	}

	public System.Action eventOpend = ()=>{};
	public System.Action<WindowResponse.Reply> eventClosed = (WindowResponse.Reply rep)=>{};
}

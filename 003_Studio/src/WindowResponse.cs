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

		// The callers name the same three answers in other words.
		Yes = Accept,
		YES = Accept,
		ACCEPT = Accept,
		OK = Accept,
		Ok = Accept,
		POSITIVE = Accept,
		PositiveInput = Accept,
		PositiveButton = Accept,
		Affirm = Accept,
		Affirmative = Accept,
		ACTION = Accept,
		No = Deny,
	}

	public System.Action eventOpend = ()=>{};
	public System.Action<WindowResponse.Reply> eventClosed = (WindowResponse.Reply rep)=>{};
}

using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The readers of the crew replies (set on board, level up, release): the common fields and the
/// player's data that each brings.
/// </summary>
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_GameSetUserCrewResponse(Dictionary<string, object> dictionary, GameSetUserCrewResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_GameLevelUpUserCrewResponse(Dictionary<string, object> dictionary, GameLevelUpUserCrewResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_GameReleaseUserCrewResponse(Dictionary<string, object> dictionary, GameReleaseUserCrewResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}
}

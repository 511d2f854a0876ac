using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The readers of the compose replies (ours, as their requests: training, evolution, job change): the
/// common fields and the player's data that each brings.
/// </summary>
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_GameTrainingUserHeroResponse(Dictionary<string, object> dictionary, GameTrainingUserHeroResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_GameEvolveUserHeroResponse(Dictionary<string, object> dictionary, GameEvolveUserHeroResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}

	public static IEnumerator ParseClass_GameJobChangeUserHeroResponse(Dictionary<string, object> dictionary, GameJobChangeUserHeroResponse target)
	{
		StringBuilder sb = new StringBuilder();

		ParseClass_ServerWebResponse(dictionary, target, ref sb);
		yield return null;

		yield break;
	}
}

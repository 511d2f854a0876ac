/*
 * Plays the free gacha result effect and reports its end. `Play(resp)` converts the drawn heroes
 * to item data, appends the response items, and starts a `GachaDirection_Free`. When that
 * finishes, `OnEnd` shows a mailbox notice if needed, clears `IsPlaying` and calls the callback
 * given to `SetEndEvent`.
 */
using UnityEngine;
using System;
using System.Collections;

public class GachaDirectionPlayer_Free : MonoBehaviour, IGachaDirectionPlayer
{
	private Action eventDirectionEnd;
	private bool is_playing = false;
	private bool exist_sent_mailbox_item;

	public bool IsPlaying
	{
		get
		{
			return is_playing;
		}
	}

	public void Play(GameGachaExecResponse resp)
	{
		exist_sent_mailbox_item = ExistSentMailBoxItem(resp);

		SvItemData[] datas = ItemUtil.ConvertUserHeroData2ItemData( resp.heroes );
		ArrayList al_items = new ArrayList( datas.Length + resp.items.Length );
		al_items.AddRange( datas );
		al_items.AddRange( resp.items );

		this.Play( al_items.ToArray( typeof(SvItemData) ) as SvItemData[] );
	}

	public void Play(SvItemData[] items)
	{
		GachaDirection_Free direction = GachaDirection_Free.Create();
		direction.Begin(items);
		direction.eventDirectionEnd += this.OnEnd;

		is_playing = true;
	}

	public void SetEndEvent(Action callback)
	{
		this.eventDirectionEnd = callback;
	}

	private void OnEnd()
	{
		if(exist_sent_mailbox_item)
		{
			UIInstantMessage.Instance.Add(Localization.Get("DIALOG_SENT_MAILBOX_CONTEXT"));
		}
		is_playing = false;
		if(eventDirectionEnd != null)
		{
			eventDirectionEnd();
		}
	}

	private bool ExistSentMailBoxItem(GameGachaExecResponse resp)
	{
		if(resp.heroes != null)
		{
			for (int i = 0; i < resp.heroes.Length; ++i)
			{
				// A hero with `user_hero_id` 0 counts as sent to the mailbox; one such hero is
				// enough.
				if(resp.heroes[i].user_hero_id == 0) { return true; }
			}
		}
		return false;
	}
}

/*
 * Runs a three-step guild search flow (Input, Result, JoinRequest) as a linear state machine over
 * m_states, indexed by each State value. Awake gives every step a back-reference and resets the
 * in-tweens of all steps except Input. NextState and BackState move one step, set up or refresh
 * the target step and play the tweens. SearchGuild stores the server's matches in Results for
 * later steps to read through SelectResult.
 */
using UnityEngine;

public class GuildSearch : MonoBehaviour
{
	public enum State
	{
		Input,
		Result,
		JoinRequest,

		Max,
	}

	[SerializeField] private GameObject[] m_target_objs;
	[SerializeField] private GuildSearchState[] m_states;
	[SerializeField] private GuildJoinRequestList m_join_req_list;

	private ConnectBase m_Connector;

	public State CurrentState { get; private set; }
	public SvGuildSearchResult[] Results { get; private set; }
	public int SelectResultIndex { get; set; }
	/// <summary>
	/// Throws if no search has succeeded yet (Results is null) or SelectResultIndex is out of
	/// range.
	/// </summary>
	public SvGuildSearchResult SelectResult { get { return Results[SelectResultIndex]; } }

	private void Awake()
	{
		CurrentState = State.Input;

		for(int i = 0; i < m_states.Length; ++i)
		{
			m_states[i].GuildSearch = this;

			if(i != (int)CurrentState)
			{
				m_states[i].ResetTween();
			}
		}

		m_Connector = new ConnectBase();
	}

	public void SetActive(bool is_active)
	{
		foreach(GameObject target_obj in m_target_objs)
		{
			target_obj.SetActive(is_active);
		}
	}

	public void NextState()
	{
		// m_states must be ordered like State, so Input is at 0, Result at 1 and JoinRequest at 2.
		int next_state_number = (int)CurrentState + 1;

		m_states[next_state_number].Setup();
		m_states[(int)CurrentState].PlayTweenOut(true);
		m_states[next_state_number].PlayTweenIn(true);

		CurrentState = (State)next_state_number;
	}

	public void BackState(bool is_reflesh)
	{
		int before_state_number = (int)CurrentState - 1;

		if(is_reflesh)
		{
			m_states[before_state_number].Reflesh();
		}

		// Plays both tweens in reverse, undoing the pair that NextState played to arrive here.
		m_states[(int)CurrentState].PlayTweenIn(false);
		m_states[before_state_number].PlayTweenOut(false);

		CurrentState = (State)before_state_number;
	}

	// 参加申請一覧はバックする時にサーバー問い合わせをするので、
	// 正しい情報を表示するためにここでクリアする
	public void ClearJoinRequestSearchResult()
	{
		m_join_req_list.ClearSearchResult();
	}

	public void SearchGuild(string guild_name, int attribute, int level_condition, int rookie_condition, int approve_status, System.Action<bool> call_back = null)
	{
		m_Connector.Request(
			GameGuildSearchRequest.Create(guild_name, attribute,
										level_condition,
										rookie_condition,
										approve_status),
			(bool success, ServerWebResponse response) =>
			{
				// すでに破棄されていたら何もしない
				if (this == null)
				{
					return;
				}
				if(success)
				{
					GameGuildSearchResponse search_response = response as GameGuildSearchResponse;

					Results = search_response.guild_data;
				}
				// Also called on failure, with false, so callers can stay on the current step.
				call_back?.Invoke(success);
			},
			false,
			true
		);
	}

	public void PlayTween(bool forward)
	{
		m_states[(int)CurrentState].PlayTweenIn(forward);
	}

	public bool IsPlayTween()
	{
		return m_states[(int)CurrentState].IsPlayTweenIn();
	}
}

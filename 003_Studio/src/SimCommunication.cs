using System.Collections.Generic;

/// <summary>
/// The home port's calls to the game server (SimMain's m_sim_com): it sends the resources
/// collected since the last call, and the cancel of a landmark's build.
/// </summary>
public class SimCommunication
{
	ConnectBase m_connector = new ConnectBase();

	/// <summary>
	/// Sends what has been collected from the producers (SimFunc.CorrectUserResource) and not yet
	/// sent, in one call; nothing when there is none.
	/// </summary>
	public void CollectResources()
	{
		Dictionary<long, int> collected = SimFunc.CollectedResources;
		if ( collected.Count == 0 )
		{
			return;
		}
		List<long> ids = new List<long>( collected.Keys );
		List<int> values = new List<int>( collected.Values );
		collected.Clear();

		// The resource ship campaign running now, if any.
		int campaign_id = 0;
		long now = TimeManager.CurrentTime;
		SvCampaignData campaign = UserDataManager.Campaign.Find( a => a.type == (int)CampaignTypeDef.SIM_RESOURCE_SHIP_RATE && a.start <= now && now < a.end );
		if ( campaign != null )
		{
			campaign_id = campaign.campaign_id;
		}
		m_connector.Request(
			GameCollectResourcesRequest.Create( m_connector.GetUnderScoreString( ids ), m_connector.GetUnderScoreString( values ), campaign_id ),
			null, true );
	}

	/// <summary>
	/// Stops the build of that landmark on the server, the collection not yet sent going first
	/// (the reply's player data would undo it on the screen).
	/// </summary>
	public void CancelUserLandmark( long user_landmark_id )
	{
		CollectResources();
		m_connector.Request( GameCancelUserLandmarkRequest.Create( user_landmark_id ), null, true );
	}
}

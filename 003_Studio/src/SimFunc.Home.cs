using System.Collections.Generic;

/// <summary>
/// The home port's production (UserDataManager.Products, one producer a RESOURCE_TYPE): what has
/// built up by now and its collection. A collection is taken into the player's data at once and
/// kept until SimCommunication.CollectResources sends it to the server.
/// </summary>
public partial class SimFunc
{
	const long HOUR_MSEC = 3600L * 1000L;

	// What has been collected and not yet sent, by user product id.
	static Dictionary<long, int> s_collected = new Dictionary<long, int>();

	/// <summary>
	/// The collections not yet sent, by user product id.
	/// </summary>
	public static Dictionary<long, int> CollectedResources
	{
		get { return s_collected; }
	}

	/// <summary>
	/// Brings the producer of that resource type up to now and gives what it holds: the producer
	/// is full (max) at max_time and fills at per_hour before that. 0 when the player has no such
	/// producer.
	/// </summary>
	public static int UpdateUserResource( int type )
	{
		SvProductAllData product;
		if ( !UserDataManager.Products.TryGetValue( type, out product ) )
		{
			return 0;
		}
		long left = product.max_time - TimeManager.CurrentTime;
		int value = product.max;
		if ( left > 0 )
		{
			// Only whole units made count: what is still missing is rounded up.
			value = product.max - (int)( ( (long)product.per_hour * left + HOUR_MSEC - 1 ) / HOUR_MSEC );
		}
		if ( value < 0 )
		{
			value = 0;
		}
		product.value = value;
		return value;
	}

	/// <summary>
	/// Collects the producer of that resource type: what it holds, times rate (a campaign), goes
	/// to the player; gold and food only up to their caps, the rest stays in the producer. Gives
	/// what the player got.
	/// </summary>
	public static int CorrectUserResource( int type, int rate )
	{
		int value = UpdateUserResource( type );
		if ( value <= 0 || rate <= 0 )
		{
			return 0;
		}
		SvProductAllData product = UserDataManager.Products[type];
		SvUserParam param = UserDataManager.Param;
		int taken = value;
		int room = int.MaxValue;
		switch ( (RESOURCE_TYPE)type )
		{
		case RESOURCE_TYPE.GOLD:
			room = param.gold_max - param.gold;
			break;
		case RESOURCE_TYPE.FOOD:
			room = param.food_max - param.food;
			break;
		}
		if ( room <= 0 )
		{
			return 0;
		}
		if ( (long)taken * rate > room )
		{
			taken = room / rate;
		}
		int gain = taken * rate;
		switch ( (RESOURCE_TYPE)type )
		{
		case RESOURCE_TYPE.GOLD:
			param.gold += gain;
			break;
		case RESOURCE_TYPE.FOOD:
			param.food += gain;
			break;
		default:
			if ( UserDataManager.Cp != null )
			{
				UserDataManager.Cp.cp_free += gain;
				UserDataManager.Cp.cp_total += gain;
			}
			break;
		}

		// The producer fills again from what is left.
		product.value = value - taken;
		if ( product.per_hour > 0 )
		{
			product.max_time = TimeManager.CurrentTime + (long)( product.max - product.value ) * HOUR_MSEC / product.per_hour;
		}
		int collected;
		s_collected.TryGetValue( product.user_product_id, out collected );
		s_collected[product.user_product_id] = collected + taken;
		return gain;
	}

	/// <summary>
	/// How many of the player's ships are placed in the home port.
	/// </summary>
	public static int GetPlacementShipCount()
	{
		int count = 0;
		foreach ( SvShipAllData ship in UserDataManager.Ships.Values )
		{
			if ( ship.placement_id > 0 )
			{
				count++;
			}
		}
		return count;
	}
}

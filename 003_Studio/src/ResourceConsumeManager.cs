/*
 * Routes spending for many currency-like resources. Consume and PlayInstruction build a per-type
 * ResourceConsumeBase through Create, keep it in a static list while it runs, configure it and
 * start its sequence. Subtract, HasEnough and IsUnderCapacity read or change the cached values in
 * UserDataManager and Guild directly. Item-definition codes are mapped onto ConsumeType for sound
 * effects and conversions. GetExchangeResult prices resources in CP, either by a linear rate or by
 * interpolating a rate table.
 */
using MasterDataTable;
using System.Collections.Generic;

/// <summary>
/// リソース消費管理クラス
/// </summary>
public class ResourceConsumeManager
{
	private static object data;
	/// <summary>
	/// Read-once hand-off slot: each get returns the stored object and clears it, so a second read
	/// without a new set yields null.
	/// </summary>
	public static object Data
	{
		get
		{
			object result = data;
			data = null;
			return result;
		}
		set
		{
			data = value;
		}
	}

	/// <summary>
	/// Holds live consume sequences so they stay referenced until finished; Consume and
	/// PlayInstruction create it through Initialize on first use.
	/// </summary>
	private static List<ResourceConsumeBase> s_consumes;

	/// <summary>
	/// インスタンスを初期化します。
	/// </summary>
	public static void Initialize()
	{
		// Lazy creation; repeated calls keep the existing list and its entries.
		if(s_consumes == null)
		{
			s_consumes = new List<ResourceConsumeBase>();
		}
	}

	/// <summary>
	/// 消費タイプをもとにインスタンスを返します。
	/// </summary>
	/// <param name="type">消費タイプ。</param>
	private static ResourceConsumeBase Create(ConsumeType type)
	{
		// Any ConsumeType without a case here yields null.
		switch(type)
		{
		case ConsumeType.Gold:
			return new GoldConsume();
		case ConsumeType.Food:
			return new FoodConsume();
		case ConsumeType.CP:
			return new CpConsume();
		case ConsumeType.Time:
			return new TimeConsume();
		case ConsumeType.Stamina:
			return new StaminaConsume();
		case ConsumeType.PvPCost:
			return new PvPCostConsume();
		case ConsumeType.GACost:
			return new GACostConsume();
		case ConsumeType.GachaPoint:
			return new GachaPointConsume();
		case ConsumeType.DecoPoint:
			return new DecoPointConsume();
		case ConsumeType.PeridotPoint:
			return new PeridotPointConsume();
		case ConsumeType.TravelPoint:
			return new TravelPointConsume();
		case ConsumeType.CommonGuildPoint:
			return new CommonGuildPointConsume();
		case ConsumeType.PlayerGuildPoint:
			return new PlayerGuildPointConsume();
		case ConsumeType.DockyardPoint:
			return new DockyardPointConsume();
		case ConsumeType.RaidKey:
			return new RaidKeyCostConsume();
		}
		return null;
	}


	/// <summary>
	/// リソースを消費します。
	/// </summary>
	/// <param name="type">消費タイプ。</param>
	/// <param name="value">消費量。</param>
	/// <param name="sequence_finished">処理終了時の処理。</param>
	/// <param name="sync_connection">通信タイミングの指定。</param>
	/// <param name="request">サーバー通信用の APIs デリゲート。</param>
	/// <param name="shortage_dialog">不足時のダイアログパラメータ。</param>
	/// <param name="responce">サーバー通信用の結果デリゲート。</param>
	/// <param name="err_handler">エラー発生時のハンドラ。</param>
	public static void Consume(ConsumeType type, int value, System.Action<bool> sequence_finished,
		bool sync_connection, ServerWebRequestFunctions request,
		System.Action<bool, ServerWebResponse> responce = null,
		UIDialogData shortage_dialog = null,
		ServerWebAccessManager.ErrorMessageHandler err_handler = null)
	{
		Initialize();
		// Finished and null entries are dropped before adding, so the list holds only sequences
		// still running plus the new one.
		s_consumes.RemoveAll(i => i == null || i.IsFinished);

		ResourceConsumeBase consume = Create(type);
		s_consumes.Add(consume);

		// Connection, dialog contexts and error handler are all set before Consume starts the
		// sequence.
		consume.SetConnection(request, responce, sync_connection);
		consume.SetDialogContexts(shortage_dialog);
		consume.SetErrorHandler(err_handler);

		consume.Consume(value, sequence_finished);
	}

	/// <summary>
	/// 演出上のリソース消費を再生します。
	/// </summary>
	/// <param name="type">消費タイプ。</param>
	/// <param name="value">消費量。</param>
	/// <param name="sequence_finished">処理終了時の処理。</param>
	/// <param name="shortage_dialog">不足時のダイアログパラメータ。</param>
	public static void PlayInstruction(ConsumeType type, int value, System.Action<bool> sequence_finished,
		UIDialogData shortage_dialog = null)
	{
		Initialize();
		// Same pruning as Consume, then a consume started with no server connection configured.
		s_consumes.RemoveAll(i => i.IsFinished);

		ResourceConsumeBase consume = Create(type);
		s_consumes.Add(consume);

		// This is a static flag shared by every consume. Consume does not reset it, so it stays
		// false for later calls until other code sets it.
		ResourceConsumeOption.s_auto_subtract = false;
		consume.SetDialogContexts(shortage_dialog);
		consume.Consume(value, sequence_finished);
	}

	/// <summary>
	/// リソースを減算します。
	/// </summary>
	/// <param name="resource">リソース種類。</param>
	/// <param name="value">減算量。</param>
	public static void Subtract(ConsumeType resource, int value)
	{
		// Does nothing until user data is loaded.
		if (UserDataManager.IsReady == false)
		{
			return;
		}
		
		// Each case subtracts and clamps at zero; for example gold 50 minus 80 gives -30, which is
		// stored as 0. Time and unlisted types fall through unchanged.
		switch (resource)
		{
			case ConsumeType.Gold:
				UserDataManager.Param.gold -= value;
				if(UserDataManager.Param.gold < 0)
				{
					UserDataManager.Param.gold = 0;
				}
				break;
			
			case ConsumeType.Food:
				UserDataManager.Param.food -= value;
				if(UserDataManager.Param.food < 0)
				{
					UserDataManager.Param.food = 0;
				}
				break;
			
			case ConsumeType.CP:
				UserDataManager.Cp.cp_total -= value;
				if(UserDataManager.Cp.cp_total < 0)
				{
					UserDataManager.Cp.cp_total = 0;
				}
				break;
			case ConsumeType.Stamina:
				UserDataManager.Param.stamina -= value;
				if(UserDataManager.Param.stamina < 0)
				{
					UserDataManager.Param.stamina = 0;
				}
				break;
			case ConsumeType.PvPCost:
				UserDataManager.Param.pvp_cost -= value;
				if(UserDataManager.Param.pvp_cost < 0)
				{
					UserDataManager.Param.pvp_cost = 0;
				}
				break;
			case ConsumeType.GACost:
				UserDataManager.Param.ga_cost -= value;
				if(UserDataManager.Param.ga_cost < 0)
				{
					UserDataManager.Param.ga_cost = 0;
				}
				break;
			case ConsumeType.GachaPoint:
				UserDataManager.Param.free_gacha_point -= value;
				if(UserDataManager.Param.free_gacha_point < 0)
				{
					UserDataManager.Param.free_gacha_point = 0;
				}
				break;
			case ConsumeType.DecoPoint:
				UserDataManager.Param.deco_point -= value;
				if (UserDataManager.Param.deco_point < 0)
				{
					UserDataManager.Param.deco_point = 0;
				}
				break;
			case ConsumeType.PeridotPoint:
				UserDataManager.Param.peridot_point -= value;
				if (UserDataManager.Param.peridot_point < 0)
				{
					UserDataManager.Param.peridot_point = 0;
				}
				break;
			case ConsumeType.TravelPoint:
				UserDataManager.Param.travel_point -= value;
				if (UserDataManager.Param.travel_point < 0)
				{
					UserDataManager.Param.travel_point = 0;
				}
				break;
			case ConsumeType.CommonGuildPoint:
				// Guild points change only while the guild data exists; otherwise the call is a
				// no-op.
				if (Guild.GuildData != null)
				{
					Guild.GuildData.guild_header.guild_point -= value;
					if (Guild.GuildData.guild_header.guild_point < 0)
					{
						Guild.GuildData.guild_header.guild_point = 0;
					}
				}
				break;
			case ConsumeType.PlayerGuildPoint:
				if (Guild.MyGuildMemberData != null)
				{
					Guild.MyGuildMemberData.guild_point -= value;
					if (Guild.MyGuildMemberData.guild_point < 0)
					{
						Guild.MyGuildMemberData.guild_point = 0;
					}
				}
				break;
			case ConsumeType.DockyardPoint:
				UserDataManager.Param.dockyard_point -= value;
				if (UserDataManager.Param.dockyard_point < 0)
				{
					UserDataManager.Param.dockyard_point = 0;
				}
				break;

			case ConsumeType.RaidKey:
				// Item 90 is the raid key item.
				SvItemData item_data = UserDataManager.GetItemData(90);
				// A missing raid key item record leaves nothing to subtract.
				if(null != item_data)
				{
					item_data.num -= value;
					if(item_data.num < 0)
					{
						item_data.num = 0;
					}
				}
				break;
		}
	}

	/// <summary>
	/// 消費時のSEを再生します。
	/// </summary>
	/// <param name="item_type">リソース種類(アイテム定義と互換)。</param>
	public static void PlayConsumeSe(int item_type)
	{
		// Codes the converter does not recognise become Gold, so they play the gold sound.
		ConsumeType consume = ConvertConsumeTypeFromItemDef(item_type);

		PlayConsumeSe(consume);
	}

	/// <summary>
	/// 消費時のSEを再生します。
	/// </summary>
	/// <param name="type">リソース種類。</param>
	public static void PlayConsumeSe(ConsumeType type)
	{
		// This global switch mutes all consume sounds.
		if (ResourceConsumeOption.s_play_se == false)
		{
			return;
		}

		// Only CP, Gold and Food have sounds; every other type plays nothing.
		switch(type)
		{
			case ConsumeType.CP:
				SeManager.PlayUseGem();
				break;

			case ConsumeType.Gold:
				SeManager.PlaySE("SIM_01");
				break;

			case ConsumeType.Food:
				SeManager.PlaySE("SIM_02");
				break;
		}
	}

	/// <summary>
	/// リソースの消費が可能かどうか
	/// </summary>
	/// <param name="type">消費タイプ。</param>
	/// <param name="value">消費量。</param>
	public static bool HasEnough(ConsumeType resource, int value)
	{
		// True when the held amount is at least value; for example stamina 10 with value 10 passes
		// and value 11 fails. Time returns false. So do guild points without loaded guild data, a
		// missing raid key record and unlisted types.
		switch (resource)
		{
			case ConsumeType.Gold:
				return value <= UserDataManager.Param.gold;
			case ConsumeType.Food:
				return value <= UserDataManager.Param.food;
			case ConsumeType.CP:
				return value <= UserDataManager.Cp.cp_total;
			case ConsumeType.Stamina:
				return value <= UserDataManager.Param.stamina;
			case ConsumeType.PvPCost:
				return value <= UserDataManager.Param.pvp_cost;
			case ConsumeType.GACost:
				return value <= UserDataManager.Param.ga_cost;
			case ConsumeType.GachaPoint:
				return value <= UserDataManager.Param.free_gacha_point;
			case ConsumeType.DecoPoint:
				return value <= UserDataManager.Param.deco_point;
			case ConsumeType.PeridotPoint:
				return value <= UserDataManager.Param.peridot_point;
			case ConsumeType.TravelPoint:
				return value <= UserDataManager.Param.travel_point;
			case ConsumeType.CommonGuildPoint:
				return (Guild.GuildData != null && value <= Guild.GuildData.guild_header.guild_point);
			case ConsumeType.PlayerGuildPoint:
				return (Guild.MyGuildMemberData != null && value <= Guild.MyGuildMemberData.guild_point);
			case ConsumeType.DockyardPoint:
				return value <= UserDataManager.Param.dockyard_point;
			case ConsumeType.Time:
				return false;
			
			case ConsumeType.RaidKey:
				SvItemData item_data = UserDataManager.GetItemData(90);
				return (null != item_data) && (value <= item_data.num);
		}

		return false;
	}

	/// <summary>
	/// 指定のリソースが容量内かどうか
	/// </summary>
	public static bool IsUnderCapacity(ConsumeType resource, int value)
	{
		// Only Gold and Food are checked against their maximums; every other type counts as within
		// capacity.
		switch (resource)
		{
			case ConsumeType.Gold:
				return value <= UserDataManager.Param.gold_max;
			case ConsumeType.Food:
				return value <= UserDataManager.Param.food_max;
		}
		return true;
	}

	/// <summary>
	/// 指定のアイテム定義をConsume型に変換する
	/// </summary>
	public static ConsumeType ConvertConsumeTypeFromItemDef(int item_def)
	{
		// Item-definition codes without a case, code 1 included, fall back to Gold.
		switch (item_def)
		{
			case 2:
				return ConsumeType.Food;
			case 3:
				return ConsumeType.CP;
			case 26:
				return ConsumeType.GachaPoint;
			case 27:
				return ConsumeType.DecoPoint;
			case 29:
				return ConsumeType.PeridotPoint;
			case 32:
				return ConsumeType.TravelPoint;
			case 34:
				return ConsumeType.CommonGuildPoint;
			case 33:
				return ConsumeType.PlayerGuildPoint;
			case 36:
				return ConsumeType.DockyardPoint;
			case 90:
				return ConsumeType.RaidKey;
		}
		return ConsumeType.Gold;
	}

	/// <summary>
	/// 指定のアイテム定義が Consume型に変換できるか
	/// </summary>
	public static bool CanConvertConsumeTypeFromItemDef(int item_def)
	{
		// Lists the codes accepted as convertible; any other code returns false.
		switch (item_def)
		{
			case 1:
			case 2:
			case 3:
			case 26:
			case 27:
			case 29:
			case 32:
			case 33:
			case 34:
				return true;
		}
		return false;
	}

	/// <summary>
	/// CPとりかえすぎぃ を取得する
	/// </summary>
	/// <param name="type">交換先の資源</param>
	/// <param name="convertAmount">交換最のリソース</param>
	/// <returns>交換できるCP数</returns>
	public static int GetExchangeResult(ExchangeType type, double convertAmount)
	{
		int calculatedCP = 0;

		// Gold and Food use the rate table and Time uses the linear rate; any other type returns 0
		// CP.
		switch (type)
		{
			case ExchangeType.GOLD:
			case ExchangeType.FOOD:
				calculatedCP = GetExchangeCpByRate(convertAmount);
				break;
				
			case ExchangeType.TIME:
				calculatedCP = GetExchangeCpByLinear(type, convertAmount);
				break;

			default :
				break;
		}
		return calculatedCP;
	}
	/// <summary>
	/// Looks up the exchange row keyed by the ExchangeType's integer value and uses its rate.
	/// </summary>
	private static int GetExchangeCpByLinear(ExchangeType type, double convertAmount)
	{
		//1用意されているexchangeData配列から目的のデータを抽出
		SvResourceExchangeData targetData = BaseDataManager.GetResourceExchangeData((int)type);

		int rate = targetData.rate;
		return CalcExchangeCpByLinear(convertAmount, rate);
	}
	private static int CalcExchangeCpByLinear(double convertAmount, int rate)
	{
		// Rounds up so any fraction costs a whole CP: 125 with rate 60 is 2.08, which returns 3.
		double needCP = convertAmount/rate;

		//端数切り上げ
		return (int)(System.Math.Ceiling(needCP));
	}

	private static int GetExchangeCpByRate(double convertAmount)
	{
		SvResourceCpRateData[] resourceCpTable = BaseDataManager.GetResourceCpRateData();

		return CalcExchangeCpByRate(convertAmount, resourceCpTable);
	}
	private static int CalcExchangeCpByRate(double convertAmount, SvResourceCpRateData[] rcrbList)
	{
		// Zero or negative amounts cost nothing.
		if (convertAmount <= 0)
		{
			return 0;
		}

		//1用意されているexchangeData配列をforeachで回し、（コスト数*rateに最初にひっかかったやつを使用）
		int lastNum = rcrbList.Length - 1;
		// Starts at the last row's CP. That value is returned when the amount lies above the last
		// row's resource, and also when no row's resource is below the amount.
		int needCP = rcrbList[lastNum].cp;
		// Scans from the last row downward and stops at the first row whose resource is below the
		// amount.
		for (int i = lastNum; 0 <= i; --i)
		{
			SvResourceCpRateData rcrb = rcrbList[i];
			if (rcrb.resource < convertAmount)
			{
				// Between two rows the cost is interpolated linearly. With rows (1000, 10) and
				// (5000, 30), barRate is 4000/20 = 200 resource per CP, so 3000 gives 10 +
				// 2000/200 = 20 CP, rounded up.
				if(i != lastNum)
				{
					SvResourceCpRateData nextRcrb = rcrbList[i + 1];
					double barDiffRes = nextRcrb.resource - rcrb.resource;
					int barDiffCp = nextRcrb.cp - rcrb.cp;
					double barRate = barDiffRes / barDiffCp;

					double remainingResAmount = convertAmount - rcrb.resource;
					double exResCp = remainingResAmount / barRate;

					double totalExchangeCp = (double)rcrb.cp + exResCp;

					//端数切り上げ
					needCP = (int)(System.Math.Ceiling(totalExchangeCp));
				}
				// Ends the scan once a matching row is found, whether or not it was the last row.
				break;
			}
		}

		return needCP;
	}
}

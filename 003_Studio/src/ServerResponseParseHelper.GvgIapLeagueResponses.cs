/*
 * Turns decoded server responses, held as string-keyed dictionaries, into typed response objects
 * for guild-versus-guild battles, in-app purchases, landmarks, leagues and login. Every method
 * here is an iterator, so calling it runs nothing by itself. Each MoveNext runs one parse step and
 * stops at the next yield return null, which lets a coroutine runner spread the work over several
 * frames. Each method first fills the shared response fields through ParseClass_ServerWebResponse,
 * then reads the keys of its own type in a fixed order, writing straight into the target's fields
 * by ref. If enumeration stops early or a helper throws, the target keeps only what was written up
 * to that step.
 */
using System.Text;
using System.Collections.Generic;

public partial class ServerResponseParseHelper
{
    ///////////////////////////////////////////////////////// Guild_Vs_Guild /////////////////////////////////////////////////////////

    public static System.Collections.IEnumerator ParseClass_GameGvgClearDeckResponse(Dictionary<string, object> dictionary, GameGvgClearDeckResponse target)
    {
        // The builder exists only for this enumeration, and every helper below gets the same
        // instance by ref. Whatever the helpers put into it stays inside this one parse and is not
        // returned to the caller.
        StringBuilder logText = new StringBuilder();

        // Shared response fields are filled before any key specific to this type, so they are
        // already set when the first yield hands control back.
        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        // This method yields four times, so a caller stepping once per frame needs five MoveNext
        // calls before all three specific fields are set; the fifth call returns false.
        yield return null;
        // Because target.update_defenders is passed by ref, the helper writes the field itself; C#
        // cannot pass a property by ref, so this member must stay a field.
        ParseStructArray_SvGvGDefender(dictionary, "update_defenders", ref target.update_defenders, ref logText);
        yield return null;
        // The same two limit keys are read by ParseClass_GameGvgLocationResponse into fields of
        // the same names.
        ParseInt(dictionary, "defense_deck_limit", ref target.defense_deck_limit, ref logText);
        yield return null;
        ParseInt(dictionary, "location_deck_limit", ref target.location_deck_limit, ref logText);
        yield return null;
    }

    /// <summary>
    /// Fills the shared fields and then the single result value, with two yields, so three MoveNext
    /// calls finish it.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgEndBattleResponse(Dictionary<string, object> dictionary, GameGvgEndBattleResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        // Through the ref the helper writes target.result itself, whether it fills the value in
        // place or assigns a new one.
        ParseStruct_SvGuildChainQuestResultData(dictionary, "result", ref target.result, ref logText);
        yield return null;
    }

    /// <summary>
    /// Reads the battle log list together with max_count, which comes from its own key and is not
    /// derived from the list's length.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgGetBattleLogResponse(Dictionary<string, object> dictionary, GameGvgGetBattleLogResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvGvgBattleLog(dictionary, "logs", ref target.logs, ref logText);
        yield return null;
        // max_count is parsed after logs, so after the second MoveNext the logs are already set
        // while max_count still holds its earlier value.
        ParseInt(dictionary, "max_count", ref target.max_count, ref logText);
        yield return null;
    }

    /// <summary>
    /// Reads the location's defense decks, the two deck limits and a bonus given as a color id with
    /// its float value. It yields six times, so seven MoveNext calls finish it.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgLocationResponse(Dictionary<string, object> dictionary, GameGvgLocationResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvGvGMenberDefenseData(dictionary, "location_decks", ref target.location_decks, ref logText);
        yield return null;
        ParseInt(dictionary, "defense_deck_limit", ref target.defense_deck_limit, ref logText);
        yield return null;
        ParseInt(dictionary, "location_deck_limit", ref target.location_deck_limit, ref logText);
        yield return null;
        // bonus_color goes through ParseInt and bonus_value through ParseFloat, because a ref
        // argument must match the helper's parameter type exactly. The ready and start battle
        // responses read the same pair.
        ParseInt(dictionary, "bonus_color", ref target.bonus_color, ref logText);
        yield return null;
        ParseFloat(dictionary, "bonus_value", ref target.bonus_value, ref logText);
        yield return null;
    }

    /// <summary>
    /// Reads the phase, its time window, both guilds, the map and its update log. Its ten yields
    /// mean eleven MoveNext calls before help_url and map_logs are filled.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgMapResponse(Dictionary<string, object> dictionary, GameGvgMapResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "phase_id", ref target.phase_id, ref logText);
        yield return null;
        // start_time and end_time go through ParseLong, so both target fields must be long for the
        // ref arguments to compile.
        ParseLong(dictionary, "start_time", ref target.start_time, ref logText);
        yield return null;
        ParseLong(dictionary, "end_time", ref target.end_time, ref logText);
        yield return null;
        // Both guilds use the same struct helper under different keys, and the second lookup uses
        // the string enmy_guild exactly as written.
        ParseStruct_SvGvGGuild(dictionary, "my_guild", ref target.my_guild, ref logText);
        yield return null;
        ParseStruct_SvGvGGuild(dictionary, "enmy_guild", ref target.enmy_guild, ref logText);
        yield return null;
        ParseStruct_SvGvGMap(dictionary, "map_data", ref target.map_data, ref logText);
        yield return null;
        ParseLong(dictionary, "last_gvg_access", ref target.last_gvg_access, ref logText);
        yield return null;
        ParseString(dictionary, "help_url", ref target.help_url, ref logText);
        yield return null;
        // map_logs is the last step, so it is the only field still unset after the tenth MoveNext.
        ParseStructArray_SvGvgMapUpdate(dictionary, "map_logs", ref target.map_logs, ref logText);
        yield return null;
    }

    /// <summary>
    /// Reads the next enemy fleet, its placement, name, boss flag, round, attack id and win
    /// conditions. The keys nearly match the start battle response, but this one has no end_round,
    /// save_data or bonus pair.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgNextBattleResponse(Dictionary<string, object> dictionary, GameGvgNextBattleResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref target.enemy_ships, ref logText);
        yield return null;
        // Position and direction come as three separate float keys rather than one struct, and
        // each fills its own field.
        ParseFloat(dictionary, "enemy_pos_x", ref target.enemy_pos_x, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_pos_y", ref target.enemy_pos_y, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_dir", ref target.enemy_dir, ref logText);
        yield return null;
        ParseString(dictionary, "enemy_name", ref target.enemy_name, ref logText);
        yield return null;
        // is_boss is an int field filled by ParseInt, not a bool, so callers compare it as a
        // number.
        ParseInt(dictionary, "is_boss", ref target.is_boss, ref logText);
        yield return null;
        ParseInt(dictionary, "round", ref target.round, ref logText);
        yield return null;
        ParseInt(dictionary, "attack_id", ref target.attack_id, ref logText);
        yield return null;
        ParseStructArray_SvVictoryCondition(dictionary, "victory_conditions", ref target.victory_conditions, ref logText);
        yield return null;
    }

    /// <summary>
    /// The longest parse in this group: sixteen yields, so seventeen MoveNext calls before every
    /// field is set.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgReadyBattleResponse(Dictionary<string, object> dictionary, GameGvgReadyBattleResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        // first_ships is a single round value, while follow_ships further down is an array of the
        // same round type read by the array helper.
        ParseStruct_SvGuildChainRoundData(dictionary, "first_ships", ref target.first_ships, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_pos_x", ref target.enemy_pos_x, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_pos_y", ref target.enemy_pos_y, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_dir", ref target.enemy_dir, ref logText);
        yield return null;
        ParseInt(dictionary, "round", ref target.round, ref logText);
        yield return null;
        ParseInt(dictionary, "end_round", ref target.end_round, ref logText);
        yield return null;
        ParseInt(dictionary, "attack_id", ref target.attack_id, ref logText);
        yield return null;
        // The hero ids and ship ids used so far arrive as two separate long-array keys, and each
        // call writes only its own field.
        ParseLongArray(dictionary, "used_hero_id_list", ref target.used_hero_id_list, ref logText);
        yield return null;
        ParseLongArray(dictionary, "used_ship_id_list", ref target.used_ship_id_list, ref logText);
        yield return null;
        ParseStruct_SvGuildChainSaveData(dictionary, "save_data", ref target.save_data, ref logText);
        yield return null;
        ParseStructArray_SvGuildChainRoundData(dictionary, "follow_ships", ref target.follow_ships, ref logText);
        yield return null;
        // Current and maximum stamina are two independent ints, and this parse does not relate one
        // to the other.
        ParseInt(dictionary, "gvg_stamina", ref target.gvg_stamina, ref logText);
        yield return null;
        ParseInt(dictionary, "gvg_stamina_max", ref target.gvg_stamina_max, ref logText);
        yield return null;
        ParseInt(dictionary, "bonus_color", ref target.bonus_color, ref logText);
        yield return null;
        ParseFloat(dictionary, "bonus_value", ref target.bonus_value, ref logText);
        yield return null;
    }

    /// <summary>
    /// Reads the updated deck and the defender list that goes with it; the defenders key and helper
    /// are the same as in the clear deck response.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgSetDeckResponse(Dictionary<string, object> dictionary, GameGvgSetDeckResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStruct_SvGvGDefenseDeckData(dictionary, "update_deck", ref target.update_deck, ref logText);
        yield return null;
        ParseStructArray_SvGvGDefender(dictionary, "update_defenders", ref target.update_defenders, ref logText);
        yield return null;
    }

    /// <summary>
    /// Reads the opening enemy fleet and battle setup, with fourteen yields, so fifteen MoveNext
    /// calls finish it.
    /// </summary>
    public static System.Collections.IEnumerator ParseClass_GameGvgStartBattleResponse(Dictionary<string, object> dictionary, GameGvgStartBattleResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvShipAllData(dictionary, "enemy_ships", ref target.enemy_ships, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_pos_x", ref target.enemy_pos_x, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_pos_y", ref target.enemy_pos_y, ref logText);
        yield return null;
        ParseFloat(dictionary, "enemy_dir", ref target.enemy_dir, ref logText);
        yield return null;
        ParseString(dictionary, "enemy_name", ref target.enemy_name, ref logText);
        yield return null;
        ParseInt(dictionary, "is_boss", ref target.is_boss, ref logText);
        yield return null;
        ParseInt(dictionary, "round", ref target.round, ref logText);
        yield return null;
        // end_round is read here as in the ready response, so both responses fill it alongside
        // round.
        ParseInt(dictionary, "end_round", ref target.end_round, ref logText);
        yield return null;
        ParseInt(dictionary, "attack_id", ref target.attack_id, ref logText);
        yield return null;
        ParseStructArray_SvVictoryCondition(dictionary, "victory_conditions", ref target.victory_conditions, ref logText);
        yield return null;
        // save_data uses the same helper and key as the ready battle response.
        ParseStruct_SvGuildChainSaveData(dictionary, "save_data", ref target.save_data, ref logText);
        yield return null;
        ParseInt(dictionary, "bonus_color", ref target.bonus_color, ref logText);
        yield return null;
        ParseFloat(dictionary, "bonus_value", ref target.bonus_value, ref logText);
        yield return null;
    }

    ///////////////////////////////////////////////////////// IAP /////////////////////////////////////////////////////////

    public static System.Collections.IEnumerator ParseClass_AppleCompleteIapPurchaseAppleResponse(Dictionary<string, object> dictionary, AppleCompleteIapPurchaseAppleResponse target)
    {
        // Reads the completion result as cp, cp_destination, msg and stat; the Google completion
        // parse below reads the same four keys in the same order.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "cp", ref target.cp, ref logText);
        yield return null;
        ParseInt(dictionary, "cp_destination", ref target.cp_destination, ref logText);
        yield return null;
        ParseString(dictionary, "msg", ref target.msg, ref logText);
        yield return null;
        ParseInt(dictionary, "stat", ref target.stat, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_AppleStartIapPurchaseAppleResponse(Dictionary<string, object> dictionary, AppleStartIapPurchaseAppleResponse target)
    {
        // Reads whether parental confirmation is needed, plus item_id and uniq_id.
        // need_parental_confirm is an int field, not a bool.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref logText);
        yield return null;
        ParseString(dictionary, "item_id", ref target.item_id, ref logText);
        yield return null;
        ParseString(dictionary, "uniq_id", ref target.uniq_id, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_DbgDbgCpShopExecResponse(Dictionary<string, object> dictionary, DbgDbgCpShopExecResponse target)
    {
        // Only the shared fields are parsed, so the first MoveNext sets everything and the second
        // returns false.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameNotifyCpShopOfferConfirmedResponse(Dictionary<string, object> dictionary, GameNotifyCpShopOfferConfirmedResponse target)
    {
        // Like the other responses that carry only shared fields, a single yield separates the
        // parse from the end of enumeration.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GoogleCompleteIapPurchaseGoogleResponse(Dictionary<string, object> dictionary, GoogleCompleteIapPurchaseGoogleResponse target)
    {
        // Reads the same keys in the same order as the Apple completion parse. The two methods
        // stay separate because each ref must point at a field of its own target type.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "cp", ref target.cp, ref logText);
        yield return null;
        ParseInt(dictionary, "cp_destination", ref target.cp_destination, ref logText);
        yield return null;
        ParseString(dictionary, "msg", ref target.msg, ref logText);
        yield return null;
        ParseInt(dictionary, "stat", ref target.stat, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GoogleStartIapPurchaseGoogleResponse(Dictionary<string, object> dictionary, GoogleStartIapPurchaseGoogleResponse target)
    {
        // Mirrors the Apple start parse key for key, writing into the Google response type.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "need_parental_confirm", ref target.need_parental_confirm, ref logText);
        yield return null;
        ParseString(dictionary, "item_id", ref target.item_id, ref logText);
        yield return null;
        ParseString(dictionary, "uniq_id", ref target.uniq_id, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_IapConfirmIapUnderAgeResponse(Dictionary<string, object> dictionary, IapConfirmIapUnderAgeResponse target)
    {
        // Reads the same item_id and uniq_id pair as the start-purchase responses, but without
        // need_parental_confirm.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseString(dictionary, "item_id", ref target.item_id, ref logText);
        yield return null;
        ParseString(dictionary, "uniq_id", ref target.uniq_id, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_IapCpProductListResponse(Dictionary<string, object> dictionary, IapCpProductListResponse target)
    {
        // Reads the product array and then monthly_card_deadline as a long, so the deadline is
        // still unset after the second MoveNext.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvProductID(dictionary, "product_list", ref target.product_list, ref logText);
        yield return null;
        ParseLong(dictionary, "monthly_card_deadline", ref target.monthly_card_deadline, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_IapUserAgeChangeExecResponse(Dictionary<string, object> dictionary, IapUserAgeChangeExecResponse target)
    {
        // Reads a single int limit after the shared fields.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "limit", ref target.limit, ref logText);
        yield return null;
    }

    ///////////////////////////////////////////////////////// Landmark /////////////////////////////////////////////////////////

    public static System.Collections.IEnumerator ParseClass_GameBuildUserLandmarkResponse(Dictionary<string, object> dictionary, GameBuildUserLandmarkResponse target)
    {
        // Reads the id of the landmark just built as a long; the immediate-build response below
        // reads no such id.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseLong(dictionary, "user_landmark_id", ref target.user_landmark_id, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameCancelUserLandmarkResponse(Dictionary<string, object> dictionary, GameCancelUserLandmarkResponse target)
    {
        // Cancel, immediate build and upgrade all parse only the shared fields, so their targets
        // hold nothing beyond those after enumeration.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetUserLandmarkResponse(Dictionary<string, object> dictionary, GameGetUserLandmarkResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvLandmarkAllData(dictionary, "landmarks", ref target.landmarks, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameImmediateBuildUserLandmarkResponse(Dictionary<string, object> dictionary, GameImmediateBuildUserLandmarkResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameUpgradeUserLandmarkResponse(Dictionary<string, object> dictionary, GameUpgradeUserLandmarkResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLeagueMenuResponse(Dictionary<string, object> dictionary, GameGetLeagueMenuResponse target)
    {
        // One SvLeagueMenu helper fills two fields, pvp and ga, from two keys of the same shape.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStruct_SvLeagueMenu(dictionary, "pvp", ref target.pvp, ref logText);
        yield return null;
        ParseStruct_SvLeagueMenu(dictionary, "ga", ref target.ga, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLeaguePlayerInfoResponse(Dictionary<string, object> dictionary, GameGetLeaguePlayerInfoResponse target)
    {
        // Reads the last attack time, the league history and three parties. The parties are three
        // separate keys parsed one after another, not a nested array.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseLong(dictionary, "last_attack_time", ref target.last_attack_time, ref logText);
        yield return null;
        ParseStructArray_SvUserLeagueData(dictionary, "history", ref target.history, ref logText);
        yield return null;
        ParseStructArray_SvShipAllData(dictionary, "party1", ref target.party1, ref logText);
        yield return null;
        ParseStructArray_SvShipAllData(dictionary, "party2", ref target.party2, ref logText);
        yield return null;
        ParseStructArray_SvShipAllData(dictionary, "party3", ref target.party3, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLeagueRankingResponse(Dictionary<string, object> dictionary, GameGetLeagueRankingResponse target)
    {
        // Reads only the ranking player array; the term response below reads the same key with the
        // same helper.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvLeagueRankingPlayer(dictionary, "ranking_players", ref target.ranking_players, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLeagueRankingRewardResponse(Dictionary<string, object> dictionary, GameGetLeagueRankingRewardResponse target)
    {
        // Reads the reward list as an array of ranking rewards.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvLeagueRankingReward(dictionary, "reward_list", ref target.reward_list, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLeagueReplayLogResponse(Dictionary<string, object> dictionary, GameGetLeagueReplayLogResponse target)
    {
        // Reads the replay log array after the shared fields.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvLeagueReplayLog(dictionary, "replay_logs", ref target.replay_logs, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLeagueResultResponse(Dictionary<string, object> dictionary, GameGetLeagueResultResponse target)
    {
        // Reads one result value under the key result.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStruct_SvLeagueResult(dictionary, "result", ref target.result, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLeagueTermResponse(Dictionary<string, object> dictionary, GameGetLeagueTermResponse target)
    {
        // Reads terms, ranking players and rank_info as a plain string. With one yield for the
        // shared fields and three for these keys, five MoveNext calls finish it.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvLeagueTerm(dictionary, "terms", ref target.terms, ref logText);
        yield return null;
        ParseStructArray_SvLeagueRankingPlayer(dictionary, "ranking_players", ref target.ranking_players, ref logText);
        yield return null;
        ParseString(dictionary, "rank_info", ref target.rank_info, ref logText);
        yield return null;
    }

    ///////////////////////////////////////////////////////// Login /////////////////////////////////////////////////////////

    public static System.Collections.IEnumerator ParseClass_CommonAccountTransferResponse(Dictionary<string, object> dictionary, CommonAccountTransferResponse target)
    {
        // Both account transfer parses read only the shared fields.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_CommonAccountTransferPasswordRegistResponse(Dictionary<string, object> dictionary, CommonAccountTransferPasswordRegistResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_DbgDbgRegistAccountResponse(Dictionary<string, object> dictionary, DbgDbgRegistAccountResponse target)
    {
        // Reads an account_id string; the regular register response below also reads account_uuid.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseString(dictionary, "account_id", ref target.account_id, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameConcentToKiyakuResponse(Dictionary<string, object> dictionary, GameConcentToKiyakuResponse target)
    {
        // Parses only the shared fields for the consent call.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameLoginResponse(Dictionary<string, object> dictionary, GameLoginResponse target)
    {
        // Reads tutorial state, the consent flag, server time and login rewards. intro_tutorial is
        // an int, while ingame_tutorial goes through ParseLong, so the two tutorial fields have
        // different types.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "intro_tutorial", ref target.intro_tutorial, ref logText);
        yield return null;
        ParseLong(dictionary, "ingame_tutorial", ref target.ingame_tutorial, ref logText);
        yield return null;
        ParseInt(dictionary, "borrowed_num", ref target.borrowed_num, ref logText);
        yield return null;
        ParseInt(dictionary, "kiyaku_consent", ref target.kiyaku_consent, ref logText);
        yield return null;
        // server_time is read after the tutorial and consent values, so code that looks at it
        // mid-parse sees the earlier value.
        ParseLong(dictionary, "server_time", ref target.server_time, ref logText);
        yield return null;
        ParseStructArray_SvItemData(dictionary, "item_reward_list", ref target.item_reward_list, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameRegistAccountResponse(Dictionary<string, object> dictionary, GameRegistAccountResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseString(dictionary, "account_id", ref target.account_id, ref logText);
        yield return null;
        ParseString(dictionary, "account_uuid", ref target.account_uuid, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLoginBonusResponse(Dictionary<string, object> dictionary, GameGetLoginBonusResponse target)
    {
        // received_bonus is a single SvLoginBonus and bonus_calendar an array of the same type,
        // each read by its own struct or array helper.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStruct_SvLoginBonus(dictionary, "received_bonus", ref target.received_bonus, ref logText);
        yield return null;
        ParseStructArray_SvLoginBonus(dictionary, "bonus_calendar", ref target.bonus_calendar, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetLoginBonusSpecialResponse(Dictionary<string, object> dictionary, GameGetLoginBonusSpecialResponse target)
    {
        // Reads the special bonus list under the key bonus.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStructArray_SvLoginBonusSpecial(dictionary, "bonus", ref target.bonus, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameLuckywheelInitResponse(Dictionary<string, object> dictionary, GameLuckywheelInitResponse target)
    {
        // These keys use camelCase names such as playOnceCost, unlike the snake_case keys
        // elsewhere. Each string must match the server's key exactly.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "result", ref target.result, ref logText);
        yield return null;
        ParseInt(dictionary, "playOnceCost", ref target.playOnceCost, ref logText);
        yield return null;
        ParseInt(dictionary, "playTenCost", ref target.playTenCost, ref logText);
        yield return null;
        ParseInt(dictionary, "freeplayRemainCount", ref target.freeplayRemainCount, ref logText);
        yield return null;
        ParseInt(dictionary, "freeplayMaxCount", ref target.freeplayMaxCount, ref logText);
        yield return null;
        // luckywheelFreeNextRecTs is the only long among these fields and goes through ParseLong;
        // the other scalar fields are ints.
        ParseLong(dictionary, "luckywheelFreeNextRecTs", ref target.luckywheelFreeNextRecTs, ref logText);
        yield return null;
        ParseStructArray_SvItemData(dictionary, "lwbList", ref target.lwbList, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameLuckywheelResultResponse(Dictionary<string, object> dictionary, GameLuckywheelResultResponse target)
    {
        // resultIndex is read as an int array and is the only field specific to this response.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseIntArray(dictionary, "resultIndex", ref target.resultIndex, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameLuckywheelResultBoardResponse(Dictionary<string, object> dictionary, GameLuckywheelResultBoardResponse target)
    {
        // Reads a result code, board names as a string array and board items as an item array. The
        // two arrays come from separate keys, and nothing here ties their lengths together.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "result", ref target.result, ref logText);
        yield return null;
        ParseStringArray(dictionary, "resultBoardNameList", ref target.resultBoardNameList, ref logText);
        yield return null;
        ParseStructArray_SvItemData(dictionary, "resultBoardList", ref target.resultBoardList, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameOpenIdBindResponse(Dictionary<string, object> dictionary, GameOpenIdBindResponse target)
    {
        // Reads ret as an int and then the openIdData array.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseInt(dictionary, "ret", ref target.ret, ref logText);
        yield return null;
        ParseStructArray_OpenIdData(dictionary, "openIdData", ref target.openIdData, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameOpenidLoginResponse(Dictionary<string, object> dictionary, GameOpenidLoginResponse target)
    {
        // Reads only account_id after the shared fields.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseString(dictionary, "account_id", ref target.account_id, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetUserOptionsResponse(Dictionary<string, object> dictionary, GameGetUserOptionsResponse target)
    {
        // Reads the option value; the matching set response parses only the shared fields.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseStruct_SvOptionData(dictionary, "option", ref target.option, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameSetUserOptionsResponse(Dictionary<string, object> dictionary, GameSetUserOptionsResponse target)
    {
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
    }

    public static System.Collections.IEnumerator ParseClass_GameGetUserPreDownloadBonusResponse(Dictionary<string, object> dictionary, GameGetUserPreDownloadBonusResponse target)
    {
        // Reads preIds as an int array, with two yields in all, so three MoveNext calls finish it.
        StringBuilder logText = new StringBuilder();

        ParseClass_ServerWebResponse(dictionary, target, ref logText);
        yield return null;
        ParseIntArray(dictionary, "preIds", ref target.preIds, ref logText);
        yield return null;
    }
}

/*
 * Declares the int-backed enums, delegate signatures, interfaces and string constants that other
 * code in the program uses to name targets, modes, menu choices and asset paths; none of it holds
 * state or runs logic. Every enum names int as its underlying type, and several pack related
 * choices into numbered blocks, so the numeric layout noted on each type matters whenever a value
 * is cast to or from int. The interfaces only fix the members an implementer must provide, and the
 * delegates only fix call signatures. Any behaviour comes from the types that implement or supply
 * them.
 */
using UnityEngine;

/// <summary>
/// Values run in fixed blocks: 0 and 1 stand alone, 2-16 and 17-31 each hold a base member, then
/// its CHARA and SHIPOBJ forms, each followed by four colour variants, and 32-62 repeat 1-31
/// shifted by 31. For example, RANDOM_TEKI_CHARA_RED is 25 and ALL_TEKI_CHARA_RED is 25 + 31 = 56.
/// Inserting or reordering members shifts every later number and changes what any stored or cast
/// int means.
/// </summary>
public enum FLY_TGT_TYPE : int
{
    TARGET = 0,
    RANDOM = 1,
    RANDOM_MIKATA = 2,
    RANDOM_MIKATA_GREEN = 3,
    RANDOM_MIKATA_BLUE = 4,
    RANDOM_MIKATA_RED = 5,
    RANDOM_MIKATA_WHITE = 6,
    RANDOM_MIKATA_CHARA = 7,
    RANDOM_MIKATA_CHARA_GREEN = 8,
    RANDOM_MIKATA_CHARA_BLUE = 9,
    RANDOM_MIKATA_CHARA_RED = 10,
    /// <summary>
    /// Each side's block is offset by 15: RANDOM_TEKI (17) is RANDOM_MIKATA (2) + 15, and
    /// RANDOM_TEKI_SHIPOBJ_WHITE (31) is RANDOM_MIKATA_SHIPOBJ_WHITE (16) + 15.
    /// </summary>
    RANDOM_MIKATA_CHARA_WHITE = 11,
    RANDOM_MIKATA_SHIPOBJ = 12,
    RANDOM_MIKATA_SHIPOBJ_GREEN = 13,
    RANDOM_MIKATA_SHIPOBJ_BLUE = 14,
    RANDOM_MIKATA_SHIPOBJ_RED = 15,
    RANDOM_MIKATA_SHIPOBJ_WHITE = 16,
    RANDOM_TEKI = 17,
    RANDOM_TEKI_GREEN = 18,
    RANDOM_TEKI_BLUE = 19,
    RANDOM_TEKI_RED = 20,
    RANDOM_TEKI_WHITE = 21,
    RANDOM_TEKI_CHARA = 22,
    RANDOM_TEKI_CHARA_GREEN = 23,
    RANDOM_TEKI_CHARA_BLUE = 24,
    RANDOM_TEKI_CHARA_RED = 25,
    RANDOM_TEKI_CHARA_WHITE = 26,
    RANDOM_TEKI_SHIPOBJ = 27,
    RANDOM_TEKI_SHIPOBJ_GREEN = 28,
    RANDOM_TEKI_SHIPOBJ_BLUE = 29,
    RANDOM_TEKI_SHIPOBJ_RED = 30,
    RANDOM_TEKI_SHIPOBJ_WHITE = 31,
    ALL = 32,
    ALL_MIKATA = 33,
    ALL_MIKATA_GREEN = 34,
    ALL_MIKATA_BLUE = 35,
    ALL_MIKATA_RED = 36,
    ALL_MIKATA_WHITE = 37,
    ALL_MIKATA_CHARA = 38,
    ALL_MIKATA_CHARA_GREEN = 39,
    ALL_MIKATA_CHARA_BLUE = 40,
    ALL_MIKATA_CHARA_RED = 41,
    ALL_MIKATA_CHARA_WHITE = 42,
    ALL_MIKATA_SHIPOBJ = 43,
    ALL_MIKATA_SHIPOBJ_GREEN = 44,
    ALL_MIKATA_SHIPOBJ_BLUE = 45,
    ALL_MIKATA_SHIPOBJ_RED = 46,
    ALL_MIKATA_SHIPOBJ_WHITE = 47,
    ALL_TEKI = 48,
    ALL_TEKI_GREEN = 49,
    ALL_TEKI_BLUE = 50,
    ALL_TEKI_RED = 51,
    ALL_TEKI_WHITE = 52,
    ALL_TEKI_CHARA = 53,
    ALL_TEKI_CHARA_GREEN = 54,
    ALL_TEKI_CHARA_BLUE = 55,
    ALL_TEKI_CHARA_RED = 56,
    ALL_TEKI_CHARA_WHITE = 57,
    ALL_TEKI_SHIPOBJ = 58,
    ALL_TEKI_SHIPOBJ_GREEN = 59,
    ALL_TEKI_SHIPOBJ_BLUE = 60,
    ALL_TEKI_SHIPOBJ_RED = 61,
    ALL_TEKI_SHIPOBJ_WHITE = 62,
    /// <summary>
    /// From 63 on, members come in six stat groups of six (MIKATA, MIKATA_CHARA, MIKATA_SHIPOBJ,
    /// TEKI, TEKI_CHARA, TEKI_SHIPOBJ), so a value is 63 + 6 × group + position.
    /// MIN_ATK_TEKI_SHIPOBJ, in group 5 at position 5, is 63 + 30 + 5 = 98.
    /// </summary>
    MAX_HP_MIKATA = 63,
    MAX_HP_MIKATA_CHARA = 64,
    MAX_HP_MIKATA_SHIPOBJ = 65,
    MAX_HP_TEKI = 66,
    MAX_HP_TEKI_CHARA = 67,
    MAX_HP_TEKI_SHIPOBJ = 68,
    MIN_HP_MIKATA = 69,
    MIN_HP_MIKATA_CHARA = 70,
    MIN_HP_MIKATA_SHIPOBJ = 71,
    MIN_HP_TEKI = 72,
    MIN_HP_TEKI_CHARA = 73,
    MIN_HP_TEKI_SHIPOBJ = 74,
    MAX_DISTANCE_MIKATA = 75,
    MAX_DISTANCE_MIKATA_CHARA = 76,
    MAX_DISTANCE_MIKATA_SHIPOBJ = 77,
    MAX_DISTANCE_TEKI = 78,
    MAX_DISTANCE_TEKI_CHARA = 79,
    MAX_DISTANCE_TEKI_SHIPOBJ = 80,
    MIN_DISTANCE_MIKATA = 81,
    MIN_DISTANCE_MIKATA_CHARA = 82,
    MIN_DISTANCE_MIKATA_SHIPOBJ = 83,
    MIN_DISTANCE_TEKI = 84,
    MIN_DISTANCE_TEKI_CHARA = 85,
    MIN_DISTANCE_TEKI_SHIPOBJ = 86,
    MAX_ATK_MIKATA = 87,
    MAX_ATK_MIKATA_CHARA = 88,
    MAX_ATK_MIKATA_SHIPOBJ = 89,
    MAX_ATK_TEKI = 90,
    MAX_ATK_TEKI_CHARA = 91,
    MAX_ATK_TEKI_SHIPOBJ = 92,
    MIN_ATK_MIKATA = 93,
    MIN_ATK_MIKATA_CHARA = 94,
    MIN_ATK_MIKATA_SHIPOBJ = 95,
    MIN_ATK_TEKI = 96,
    MIN_ATK_TEKI_CHARA = 97,
    MIN_ATK_TEKI_SHIPOBJ = 98,
    /// <summary>
    /// MAX equals the count of members before it (0 through 98), not a target kind of its own.
    /// </summary>
    MAX = 99,
}

public enum FLY_TYPE : int
{
    NORMAL = 0,
    TARGET = 1,
    TARGET_POS = 2,
    TARGET_OWNER = 3,
    TARGET_BOM = 4,
    TARGET_TAP = 5,
    TARGET_XZ = 6,
}

public enum FRIEND_NAME_TYPE : int
{
    NONE = 0,
    FRIEND = 1,
    HELPER = 2,
}

/// <summary>
/// NONE is 0, so a field of this type that was never assigned starts as NONE.
/// </summary>
public enum FormationSetMode : int
{
    NONE = 0,
    SELECT_SHIP = 1,
    MOVE_SHIP = 2,
    BUILD_TEMP = 3,
    DRAG_BUILD = 4,
    MOVE_TEMP = 5,
    DOCK_OUT = 6,
    DRAG_DOCK_OUT = 7,
    REPLACE = 8,
}

/// <summary>
/// Members form a 3 × 3 grid where value = 3 × side + kind. Side is 0 for ALL, 1 for MIKATA and 2
/// for TEKI; kind is 0 for any, 1 for CHARA and 2 for SHIPOBJ. ALL_TEKI_SHIPOBJ is 3 × 2 + 2 = 8.
/// </summary>
public enum GET_LIVE_BTL_OBJECT_TYPE : int
{
    ALL = 0,
    ALL_CHARA = 1,
    ALL_SHIPOBJ = 2,
    ALL_MIKATA = 3,
    ALL_MIKATA_CHARA = 4,
    ALL_MIKATA_SHIPOBJ = 5,
    ALL_TEKI = 6,
    ALL_TEKI_CHARA = 7,
    ALL_TEKI_SHIPOBJ = 8,
}

public enum GRID_JUMP_FLAG : int
{
    NONE = 0,
    START = 1,
    END = 2,
}

public enum GRID_PANEL_TYPE : int
{
    SHIP = 0,
    OSEAN = 1,
    OUT = 2,
}

/// <summary>
/// The two members are 0 and 1 but the type is an int enum, so a bool must be mapped explicitly,
/// for example cond ? ON : OFF.
/// </summary>
public enum GUARD_MUKOU : int
{
    OFF = 0,
    ON = 1,
}

public delegate string GUIDFromPathDelegate(string guid);

public enum GachaBannerDef : int
{
    None = 0,
    HeroPickup = 1,
    Slide = 2,
    Single = 3,
    Narrow = 4,
}

public enum GachaDirectionDef : int
{
    TreasureBox = 0,
    HeroAppear = 1,
}

/// <summary>
/// As a delegate type it can hold several handlers combined with +=, and each one is invoked in
/// turn with the same pack and count.
/// </summary>
public delegate void GachaExecEventHolder(SvGachaPack pack, int count);

public enum GachaTabDef : int
{
    Tutorial = 0,
    Premium = 1,
    Free = 2,
    Ticket = 3,
    Guarantee = 4,
}

/// <summary>
/// Shares member names with GachaTabDef and GachaTypeDef but not their numbers, so a cast between
/// these types does not keep the meaning. (GachaTabDef)GachaType.Premium is 0, which is
/// GachaTabDef.Tutorial. Convert by name or by explicit cases.
/// </summary>
public enum GachaType : int
{
    Premium = 0,
    Free = 1,
    Tutorial = 2,
}

/// <summary>
/// Numbering starts at 1, so default(GachaTypeDef), the value of an unset field, is 0 and matches
/// no named member.
/// </summary>
public enum GachaTypeDef : int
{
    Tutorial = 1,
    Normal = 2,
    Premium = 3,
    Area = 4,
    StartDash = 5,
    Stepup = 6,
    Box = 7,
}

public delegate string GetAssetPathDelegate(UnityEngine.Object asset);

/// <summary>
/// Each path is a const, so its value is copied into every assembly that references it at compile
/// time, and editing it requires rebuilding those assemblies. TREASURE_DETAILS, SHOP_CELL and
/// ASSETBUNDLE_DOWNLOAD carry no file extension, unlike the others.
/// </summary>
public static class CaldeZaUIPrefabName
{
    public const string TREASURE_DIALOG = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/treasure_dialog.prefab";
    public const string TREASURE_RESULT_DIALOG = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/treasureResult_dialog.prefab";
    public const string OPTION_SNS_LOGIN = "Assets/Resources/Caldeza/WarPirates/Prefab/option_sns_login.prefab";
    public const string TREASURE_DETAILS = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/treasure_details";
    public const string LUCKY_WHEEL = "Assets/Resources/Caldeza/WarPirates/Prefab/LuckyWheel.prefab";
    public const string GACHA_NEW = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Gacha/GachaUIRoot.prefab";
    public const string GOSSO = "Assets/Resources/Caldeza/WarPirates/Prefab/gosso/gosso_Login_ui.prefab";
    public const string GOVIP = "Assets/Resources/Caldeza/WarPirates/Prefab/sim_govip_info_window.prefab";
    public const string PRIVACY_POLICY = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/privacy_policy.prefab";
    public const string EULA = "Assets/Resources/Caldeza/WarPirates/Prefab/Interfaces/Common/eula.prefab";
    public const string SHOP_CELL = "Assets/Resources/Caldeza/WarPirates/Prefab/shop_cell_coll";
    public const string ASSETBUNDLE_DOWNLOAD = "Assets/Resources/Caldeza/WarPirates/Prefab/AssetbundleDownload_list";
}

/// <summary>
/// NONE is -1, so the default 0 of an unset field is GUILD_POINT, not NONE; an empty choice has to
/// be assigned explicitly.
/// </summary>
public enum GuildRankingCountTypeDef : int
{
    NONE = -1,
    GUILD_POINT = 0,
    GUILD_CHAIN_POINT = 1,
    GUILD_GVG_POINT = 2,
}

/// <summary>
/// The members are -1, 0 and 1, so a sign test tells them apart. The default value of an unset
/// field is NO_HIT_BOTH_FLY_OK, not NO_HIT.
/// </summary>
public enum HIT_FLY_OBJ_TYPE : int
{
    NO_HIT = -1,
    NO_HIT_BOTH_FLY_OK = 0,
    HIT = 1,
}

/// <summary>
/// Apart from MYSELF (0) and MAX (101), members sit in four blocks of 25: MIKATA (1-25), TEKI
/// (26-50), ALL (51-75) and MYSHIP (76-100). Each block lists the same 25 suffixes in the same
/// order, so matching members differ by 25: MIKATA_CHARA_FLY is 8, TEKI_CHARA_FLY 33, ALL_CHARA_FLY
/// 58 and MYSHIP_CHARA_FLY 83.
/// </summary>
public enum HIT_TGT : int
{
    MYSELF = 0,
    MIKATA = 1,
    MIKATA_ATTACK = 2,
    MIKATA_CHARA = 3,
    MIKATA_CHARA_SWORD = 4,
    MIKATA_CHARA_GUNNER = 5,
    MIKATA_CHARA_GIANT = 6,
    MIKATA_CHARA_THIEF = 7,
    MIKATA_CHARA_FLY = 8,
    MIKATA_CHARA_CASTER = 9,
    MIKATA_CHARA_KNIGHT = 10,
    MIKATA_CHARA_CANNONEER = 11,
    MIKATA_CHARA_GREEN = 12,
    MIKATA_CHARA_BLUE = 13,
    MIKATA_CHARA_RED = 14,
    MIKATA_CHARA_WHITE = 15,
    MIKATA_SHIPOBJ = 16,
    MIKATA_SHIPOBJ_ATTACK = 17,
    MIKATA_SHIPOBJ_RESOURCE = 18,
    MIKATA_SHIPOBJ_OBJECT = 19,
    MIKATA_SHIPOBJ_GREEN = 20,
    MIKATA_SHIPOBJ_BLUE = 21,
    MIKATA_SHIPOBJ_RED = 22,
    MIKATA_SHIPOBJ_WHITE = 23,
    MIKATA_SHIPOBJ_BASE = 24,
    MIKATA_SHIPOBJ_ADD = 25,
    TEKI = 26,
    TEKI_ATTACK = 27,
    TEKI_CHARA = 28,
    TEKI_CHARA_SWORD = 29,
    TEKI_CHARA_GUNNER = 30,
    TEKI_CHARA_GIANT = 31,
    TEKI_CHARA_THIEF = 32,
    TEKI_CHARA_FLY = 33,
    TEKI_CHARA_CASTER = 34,
    TEKI_CHARA_KNIGHT = 35,
    TEKI_CHARA_CANNONEER = 36,
    TEKI_CHARA_GREEN = 37,
    TEKI_CHARA_BLUE = 38,
    TEKI_CHARA_RED = 39,
    TEKI_CHARA_WHITE = 40,
    TEKI_SHIPOBJ = 41,
    TEKI_SHIPOBJ_ATTACK = 42,
    TEKI_SHIPOBJ_RESOURCE = 43,
    TEKI_SHIPOBJ_OBJECT = 44,
    TEKI_SHIPOBJ_GREEN = 45,
    TEKI_SHIPOBJ_BLUE = 46,
    TEKI_SHIPOBJ_RED = 47,
    TEKI_SHIPOBJ_WHITE = 48,
    TEKI_SHIPOBJ_BASE = 49,
    TEKI_SHIPOBJ_ADD = 50,
    ALL = 51,
    ALL_ATTACK = 52,
    ALL_CHARA = 53,
    ALL_CHARA_SWORD = 54,
    ALL_CHARA_GUNNER = 55,
    ALL_CHARA_GIANT = 56,
    ALL_CHARA_THIEF = 57,
    ALL_CHARA_FLY = 58,
    ALL_CHARA_CASTER = 59,
    ALL_CHARA_KNIGHT = 60,
    ALL_CHARA_CANNONEER = 61,
    ALL_CHARA_GREEN = 62,
    ALL_CHARA_BLUE = 63,
    ALL_CHARA_RED = 64,
    ALL_CHARA_WHITE = 65,
    ALL_SHIPOBJ = 66,
    ALL_SHIPOBJ_ATTACK = 67,
    ALL_SHIPOBJ_RESOURCE = 68,
    ALL_SHIPOBJ_OBJECT = 69,
    ALL_SHIPOBJ_GREEN = 70,
    ALL_SHIPOBJ_BLUE = 71,
    ALL_SHIPOBJ_RED = 72,
    ALL_SHIPOBJ_WHITE = 73,
    ALL_SHIPOBJ_BASE = 74,
    ALL_SHIPOBJ_ADD = 75,
    MYSHIP = 76,
    MYSHIP_ATTACK = 77,
    MYSHIP_CHARA = 78,
    MYSHIP_CHARA_SWORD = 79,
    MYSHIP_CHARA_GUNNER = 80,
    MYSHIP_CHARA_GIANT = 81,
    MYSHIP_CHARA_THIEF = 82,
    MYSHIP_CHARA_FLY = 83,
    MYSHIP_CHARA_CASTER = 84,
    MYSHIP_CHARA_KNIGHT = 85,
    MYSHIP_CHARA_CANNONEER = 86,
    MYSHIP_CHARA_GREEN = 87,
    MYSHIP_CHARA_BLUE = 88,
    MYSHIP_CHARA_RED = 89,
    MYSHIP_CHARA_WHITE = 90,
    MYSHIP_SHIPOBJ = 91,
    MYSHIP_SHIPOBJ_ATTACK = 92,
    MYSHIP_SHIPOBJ_RESOURCE = 93,
    MYSHIP_SHIPOBJ_OBJECT = 94,
    MYSHIP_SHIPOBJ_GREEN = 95,
    MYSHIP_SHIPOBJ_BLUE = 96,
    MYSHIP_SHIPOBJ_RED = 97,
    MYSHIP_SHIPOBJ_WHITE = 98,
    MYSHIP_SHIPOBJ_BASE = 99,
    MYSHIP_SHIPOBJ_ADD = 100,
    MAX = 101,
}

public enum HUKI_MUKI_TYPE : int
{
    CHARA_ROT = 0,
    CIRCLE = 1,
}

/// <summary>
/// An implementer stores its own neighbour links, so through these two properties an object can be
/// in only one list at a time. Both links are settable so that list code can splice items in and
/// out.
/// </summary>
public interface IEZLinkedListItem<T>
{
    T prev { get; set; }
    T next { get; set; }
}

/// <summary>
/// IsPlaying has only a getter in this contract, so callers can poll it but only the implementer
/// changes it.
/// </summary>
public interface IGachaDirectionPlayer
{
    bool IsPlaying { get; }
    void Play(GameGachaExecResponse resp);
    void SetEndEvent(System.Action callback);
}

/// <summary>
/// An implementer must supply both Play overloads: the inherited one taking a GameGachaExecResponse
/// and this one taking hero and unlock arrays.
/// </summary>
public interface IGachaDirectionPlayer_Premium : IGachaDirectionPlayer
{
    void Play(SvUserHeroData[] heroes, SvUnlockData[] new_flags);
}

public enum IKARI_TGT : int
{
    NONE = 0,
    TEKI = 1,
}

/// <summary>
/// Init, Login and Logout take params object[], so callers may pass any number of values of any
/// type. The compiler checks neither count nor types, and each implementer must cast and validate
/// what it receives.
/// </summary>
public interface IPlatform
{
    bool initialize { get; set; }
    string token { get; set; }
    void Init(params object[] objs);
    void Login(params object[] objs);
    void Logout(params object[] objs);
}

/// <summary>
/// ServerType can be set from outside while CurrentRequest is read-only, so only the implementer
/// decides which request is current.
/// </summary>
public interface IServerWebAccessControl
{
    SERVER_TYPE ServerType { get; set; }
    ServerWebRequest CurrentRequest { get; }
    bool Receive(ServerWebRequest oWebRequest);
    void Abort(ServerWebRequest oWebRequest);
    System.Net.CookieCollection GetCookieCollection();
}

/// <summary>
/// Declares its own prev and next links, typed as ISpriteAnimatable. This matches the shape of
/// IEZLinkedListItem&lt;ISpriteAnimatable&gt; without inheriting it, so a type implementing one is
/// not accepted where the other is required.
/// </summary>
public interface ISpriteAnimatable
{
    bool StepAnim(float time);
    ISpriteAnimatable prev { get; set; }
    ISpriteAnimatable next { get; set; }
}

public enum ITEM_USAGE : int
{
    NONE = 0,
    USE = 1,
    SCOUT = 2,
    UPGRADE = 3,
    PUB = 4,
    TRAINING = 5,
}

public interface IUseCamera
{
    void SetCamera();
    void SetCamera(UnityEngine.Camera c);
    UnityEngine.Camera RenderCamera { get; set; }
}

public enum JUMP_SHIP_OCEAN : int
{
    SHIP_TO_SHIP = 0,
    SHIP_TO_OCEAN = 1,
    OCEAN_TO_SHIP = 2,
}

/// <summary>
/// The declared return type is UnityEngine.Object whatever Type is passed, so callers must cast the
/// result to the type they asked for.
/// </summary>
public delegate UnityEngine.Object LoadAssetDelegate(string path, System.Type type);

/// <summary>
/// Numbering starts at 1, so an unset field holds 0, which is no named hub type.
/// </summary>
public enum MAP_HUB_TYPE : int
{
    HUB = 1,
    TREASURE = 2,
    TOWN = 3,
    PVP = 4,
    TREASURE_GOLD = 5,
    TREASURE_GOLD_LARGE = 6,
    FRIEND_SHARE = 7,
    GUILD_CHAIN = 8,
    CHEST_EVENT = 9,
}

/// <summary>
/// MAP01 is 0, so each value is the map number minus one, and MAX (7) equals the number of maps.
/// </summary>
public enum MAP_ID : int
{
    MAP01 = 0,
    MAP02 = 1,
    MAP03 = 2,
    MAP04 = 3,
    MAP05 = 4,
    MAP06 = 5,
    MAP07 = 6,
    MAX = 7,
}

public enum MAP_SERIES : int
{
    NORMAL = 1,
    EVENT = 2,
    EXPEDITION = 3,
}

/// <summary>
/// MAX equals the member count (3 here, 10 in MAST_YARD_SET_NODE), so it works as an array length
/// or loop bound over the nodes.
/// </summary>
public enum MAST_NODE : int
{
    MAST_NULL0 = 0,
    MAST_NULL1 = 1,
    MAST_NULL2 = 2,
    MAX = 3,
}

public enum MAST_STATE : int
{
    NONE = 0,
    GO_UP = 1,
    FIGHT = 2,
    GO_YARD_POINT = 3,
    WAIT = 4,
    FINISH = 5,
}

public enum MAST_YARD_SET_NODE : int
{
    MAST_YARD_SET_NULL0 = 0,
    MAST_YARD_SET_NULL1 = 1,
    MAST_YARD_SET_NULL2 = 2,
    MAST_YARD_SET_NULL3 = 3,
    MAST_YARD_SET_NULL4 = 4,
    MAST_YARD_SET_NULL5 = 5,
    MAST_YARD_SET_NULL6 = 6,
    MAST_YARD_SET_NULL7 = 7,
    MAST_YARD_SET_NULL8 = 8,
    MAST_YARD_SET_NULL9 = 9,
    MAX = 10,
}

/// <summary>
/// MAX (4) counts NONE as well as the three attack kinds.
/// </summary>
public enum MOTION_ATTACK_TYPE : int
{
    NONE = 0,
    ATTACK = 1,
    SKILL = 2,
    COUNTER_ATTACK = 3,
    MAX = 4,
}

public enum NO_TIME_STOP_TYPE : int
{
    NONE = 0,
    MOTION_ONLY = 1,
    ALL = 2,
}

public enum OBJ_FIND_TYPE : int
{
    ALL = 0,
    SAME_SHIP = 1,
    OPPOSITE_SHIP = 2,
    SHIP = 3,
    MY_SHIP = 4,
}

public enum OBJ_PART_TYPE : int
{
    BOTTOM = 0,
    CENTER = 1,
    TOP = 2,
    MAX = 3,
}

/// <summary>
/// Google is 0, so it is also the value of an unset field of this type.
/// </summary>
[System.Flags]
public enum OPENID_TYPE : int
{
    Google = 0,
    FaceBook = 1,
}

/// <summary>
/// Unlike HIT_TGT, the blocks here are not evenly spaced. Values 6-33 group each colour with its
/// CHARA and SHIPOBJ forms (MIKATA_GREEN 6, MIKATA_GREEN_CHARA 7, MIKATA_GREEN_SHIPOBJ 8). The unit
/// classes at 48-77 run in tens per side and include HEALER and SHIELD, which HIT_TGT does not
/// have.
/// </summary>
public enum PASSIVE_TGT : int
{
    NONE = 0,
    MYSELF = 1,
    MIKATA = 2,
    MIKATA_CHARA = 3,
    MIKATA_SHIPOBJ = 4,
    MIKATA_SHIPCANNON = 5,
    MIKATA_GREEN = 6,
    MIKATA_GREEN_CHARA = 7,
    MIKATA_GREEN_SHIPOBJ = 8,
    MIKATA_BLUE = 9,
    MIKATA_BLUE_CHARA = 10,
    MIKATA_BLUE_SHIPOBJ = 11,
    MIKATA_RED = 12,
    MIKATA_RED_CHARA = 13,
    MIKATA_RED_SHIPOBJ = 14,
    MIKATA_WHITE = 15,
    MIKATA_WHITE_CHARA = 16,
    MIKATA_WHITE_SHIPOBJ = 17,
    TEKI = 18,
    TEKI_CHARA = 19,
    TEKI_SHIPOBJ = 20,
    TEKI_SHIPCANNON = 21,
    TEKI_GREEN = 22,
    TEKI_GREEN_CHARA = 23,
    TEKI_GREEN_SHIPOBJ = 24,
    TEKI_BLUE = 25,
    TEKI_BLUE_CHARA = 26,
    TEKI_BLUE_SHIPOBJ = 27,
    TEKI_RED = 28,
    TEKI_RED_CHARA = 29,
    TEKI_RED_SHIPOBJ = 30,
    TEKI_WHITE = 31,
    TEKI_WHITE_CHARA = 32,
    TEKI_WHITE_SHIPOBJ = 33,
    MYSHIP_SHIPOBJ = 34,
    MYSHIP_CHARA = 35,
    MYSHIP_GREEN = 36,
    MYSHIP_GREEN_CHARA = 37,
    MYSHIP_GREEN_SHIPOBJ = 38,
    MYSHIP_BLUE = 39,
    MYSHIP_BLUE_CHARA = 40,
    MYSHIP_BLUE_SHIPOBJ = 41,
    MYSHIP_RED = 42,
    MYSHIP_RED_CHARA = 43,
    MYSHIP_RED_SHIPOBJ = 44,
    MYSHIP_WHITE = 45,
    MYSHIP_WHITE_CHARA = 46,
    MYSHIP_WHITE_SHIPOBJ = 47,
    MIKATA_SWORD = 48,
    MIKATA_GUNNER = 49,
    MIKATA_GIANT = 50,
    MIKATA_THIEF = 51,
    MIKATA_FLY = 52,
    MIKATA_CASTER = 53,
    MIKATA_HEALER = 54,
    MIKATA_KNIGHT = 55,
    MIKATA_SHIELD = 56,
    MIKATA_CANNONEER = 57,
    TEKI_SWORD = 58,
    TEKI_GUNNER = 59,
    TEKI_GIANT = 60,
    TEKI_THIEF = 61,
    TEKI_FLY = 62,
    TEKI_CASTER = 63,
    TEKI_HEALER = 64,
    TEKI_KNIGHT = 65,
    TEKI_SHIELD = 66,
    TEKI_CANNONEER = 67,
    MYSHIP_SWORD = 68,
    MYSHIP_GUNNER = 69,
    MYSHIP_GIANT = 70,
    MYSHIP_THIEF = 71,
    MYSHIP_FLY = 72,
    MYSHIP_CASTER = 73,
    MYSHIP_HEALER = 74,
    MYSHIP_KNIGHT = 75,
    MYSHIP_SHIELD = 76,
    MYSHIP_CANNONEER = 77,
    MAX = 78,
}

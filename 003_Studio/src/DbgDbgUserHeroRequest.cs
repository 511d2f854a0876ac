/*
 * Builds the POST request for dbg/DbgUserHero.do. Create stores eleven UserHero values, and the
 * private constructor binds RequestFactory and ResponseFactory to the base class delegates.
 * RequestFactory then passes NetworkContext.commonURL to RequestFactory_Common, which posts every
 * value as a form field in a ServerWebRequest tagged "DbgDbgUserHero". ResponseFactory supplies
 * the DbgDbgUserHeroResponse that parses the reply.
 */
using UnityEngine;

public class DbgDbgUserHeroRequest : ServerWebRequestFunctions
{

    //POST dbg/DbgUserHero.do

    //リクエストパラメータ
    public long id;     //変更したい使用英雄のUserHero.id 固定3
    public int hero_id;         //UserHero.hero_idを指定する
    public long user_ship_id;   //UserHero.user_ship_idを指定する
    public long defense_user_ship_id;      //UserHero.defense_user_ship_idを指定する
    public int level;     //UserHero.levelを指定する 固定2
    public int rarity;      //UserHero.rarityを指定する
    public int evolve_count;    //英雄の進化回数
    public int exp;     //UserHero.expを指定する
    public int slot_num;    //UserHero.slot_numを指定する
    public int is_locked;   //英雄ロックフラグ 0:ロックなし 1:ロックあり
    public string update;        //変更項目を指定 item:兵装 all:全て


    //Constructor
    private DbgDbgUserHeroRequest(long id, int hero_id, long user_ship_id, long defense_user_ship_id, int level, int rarity, int evolve_count, int exp, int slot_num, int is_locked, string update)
    {
        // These delegates let code that holds only the ServerWebRequestFunctions base build this
        // endpoint's web request and its response object.
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);

        this.id = id;
        this.hero_id = hero_id;
        this.user_ship_id = user_ship_id;
        this.defense_user_ship_id = defense_user_ship_id;
        this.level = level;
        this.rarity = rarity;
        this.evolve_count = evolve_count;
        this.exp = exp;
        this.slot_num = slot_num;
        this.is_locked = is_locked;
        this.update = update;
    }

    /// <summary>
    /// This is the only way to get an instance, as the constructor is private; the values are
    /// stored unchanged and nothing checks them.
    /// </summary>
    public static DbgDbgUserHeroRequest Create(long id, int hero_id, long user_ship_id, long defense_user_ship_id, int level, int rarity, int evolve_count, int exp, int slot_num, int is_locked, string update)
    {
        return new DbgDbgUserHeroRequest(id, hero_id, user_ship_id, defense_user_ship_id, level, rarity, evolve_count, exp, slot_num, is_locked, update);
    }

	//URL設定が共通のものはServerWebAccessManagerWebAPI.csに記載。
	public ServerWebRequest RequestFactory_Common(
		 ServerResponseDelegate rspDelegate
		,ServerResponseDelegate rspErrDelegate
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		,ServerWebRequestFunctions funcs
		,string stBaseURL
		)
	{
		// No separator is inserted, so stBaseURL must already end where the path can follow
		// directly.
		string url = stBaseURL + "dbg/DbgUserHero.do";

		WWWForm wwwform = new WWWForm();
		// Numbers are posted as their ToString text, so id 3 and level 2 become id=3 and level=2;
		// all eleven fields are sent whatever update holds.
		wwwform.AddField("id", this.id.ToString() );
		wwwform.AddField("hero_id", this.hero_id.ToString() );
		wwwform.AddField("user_ship_id", this.user_ship_id.ToString() );
		wwwform.AddField("defense_user_ship_id", this.defense_user_ship_id.ToString() );
		wwwform.AddField("level", this.level.ToString() );
		wwwform.AddField("rarity", this.rarity.ToString() );
		wwwform.AddField("evolve_count", this.evolve_count.ToString() );
		wwwform.AddField("exp", this.exp.ToString() );
		wwwform.AddField("slot_num", this.slot_num.ToString() );
		wwwform.AddField("is_locked", this.is_locked.ToString() );
		// update is the one value posted as given rather than converted from a number.
		wwwform.AddField("update", this.update );

		// The tag matches the __type that DbgDbgUserHeroResponse sets in its constructor.
		ServerWebRequest web = new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "DbgDbgUserHero" , funcs);
		web.sessionExist = true;
        web.ServerType = SERVER_TYPE.SIM;

		return web;
	}
	 //Request ファクトリ
	public ServerWebRequest RequestFactory(
		 ServerResponseDelegate rspDelegate
		,ServerResponseDelegate rspErrDelegate
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandler
		,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal
		,ServerWebRequestFunctions funcs
		)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}

    //Response ファクトリ
    public static ServerWebResponse ResponseFactory()
    {
        // A new object is returned on each call, so replies to separate requests are parsed into
        // separate instances.
        return new DbgDbgUserHeroResponse();
    }
}

/*
 * Builds the form POST for "game/NotifyCpShopOfferConfirmed.do", which sends only a list of offer
 * uids. Create stores the array, and the constructor binds the inherited delegates to this class's
 * factories. RequestFactory_Common adds each uid as a repeated "offer_item_uids" field, and
 * RequestFactory uses NetworkContext.commonURL as given. The reply is parsed into
 * GameNotifyCpShopOfferConfirmedResponse.
 */
using System;
using UnityEngine;

public class GameNotifyCpShopOfferConfirmedRequest : ServerWebRequestFunctions
{
	public long[]		offer_item_uids;
	private GameNotifyCpShopOfferConfirmedRequest( long[] offer_item_uids )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.offer_item_uids = offer_item_uids;
	}
	
	public static GameNotifyCpShopOfferConfirmedRequest Create( long[] offer_item_uids )
	{
		return new GameNotifyCpShopOfferConfirmedRequest( offer_item_uids );
	}
	
	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs,
		string						stBaseURL )
	{
		string stURL = stBaseURL + "game/NotifyCpShopOfferConfirmed.do";
		
		WWWForm wwwForm = new WWWForm();
		// With a null or empty array the loop is skipped and the form is posted with no fields at
		// all. The null check also keeps Array.ForEach from throwing.
		if(offer_item_uids != null && offer_item_uids.Length > 0)
		{
			// Each uid is its own field under one name, so { 10, 11 } posts offer_item_uids=10 and
			// offer_item_uids=11 in that order.
			Array.ForEach(offer_item_uids, a => wwwForm.AddField("offer_item_uids", a.ToString()));
		}
		
		ServerWebRequest request = new ServerWebRequest(stURL, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameNotifyCpShopOfferConfirmed", funcs);
		request.sessionExist = true;
		request.ServerType = SERVER_TYPE.SIM;
		return request;
	}
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate				rspDelegate,
		ServerResponseDelegate				rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler	errmsgHandlerFatal,
		ServerWebRequestFunctions			funcs )
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.commonURL);
	}
	
	public static ServerWebResponse ResponseFactory() { return new GameNotifyCpShopOfferConfirmedResponse(); }
}

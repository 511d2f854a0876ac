/*
 * Implements the reward step for AtomManager by sending the scheme to the server through a
 * ConnectBase. It then tells the base class whether the stored scheme may be discarded. Both the
 * busy check and the readiness check follow the connection state. Readiness also requires the sim
 * to be in PLAY and no tutorial to be running.
 */
using UnityEngine;
using System;

public class AtomManagerJack : AtomManager 
{
    public static bool hoge = false;
    
    public override bool AtomReward( string urlScheme, Action<bool> resultCallback )
    {
        // Only platform_id from this login info is sent with the request.
        LoginUtil.LoginInfo login_info = new LoginUtil.LoginInfo(string.Empty, 1);

        m_connect.Request(AtomAtomRewardRequest.Create(urlScheme,login_info.platform_id, string.Empty),
            (bool success, ServerWebResponse resp)=>
            {
                // Success shows a confirmation dialog and reports true, so the scheme is erased.
                if(success)
                {
                    //成功のダイアログ表示
                    DialogMessage.Open( DialogBase.Type.Confirm, Localization.Get("ATOM_REWARD_CONTEXT"), Localization.Get("ATOM_REWARD_TITLE"), Localization.Get("DIALOG_BUTTON_OK"), string.Empty,(Action)null,null, NGUIText.Alignment.Left, UIAnchor.Side.Center, PANEL_TYPE.UI_DIALOG, true );
                    resultCallback(true);
                }
                else
                {
                    // Most failure codes report true, so the scheme is erased and never resent.
                    // These include the duplicate, limit and invite codes, the connection,
                    // parameter and internal errors, and any unlisted code. Only the gift-box-full
                    // code and -4 report false, which keeps the scheme for a later resume.
                    switch(resp.res_code)
                    {
                        case ResCode.ATOM_REWARD_CAMP_DOUBLE:
                        case ResCode.ATOM_REWARD_CAMP_MAX_REACHED:
                            resultCallback(true);
                            break;

                        case ResCode.ATOM_REWARD_CAMP_NO_REWARD:
                            resultCallback(true);
                            break;

                        case ResCode.ATOM_REWARD_INVITE_MYSELF:
                        case ResCode.ATOM_REWARD_INVITE_ALREADY_INVITED:
                        case ResCode.ATOM_REWARD_INVITE_EACH_OTHER:
                        case ResCode.ATOM_REWARD_INVITE_INVITER_NOT_EXIST:
                        case ResCode.ATOM_REWARD_INVITE_MAX:
                            resultCallback(true);
                            break;

                        case -2:
                        case -1:
                        case ResCode.ATOM_SERVER_CONNECTION_ERROR:
                        case ResCode.ATOM_SERVER_PARAMETER_NG:
                        case ResCode.ATOM_REWARD_INTERNAL_ERROR:
                            resultCallback(true);
                            break;

                        case ResCode.ATOM_REWARD_GIFTBOX_FULL:
                            resultCallback(false);
                            break;

                        case -4:
                            resultCallback(false);
                            break;
                            
                        default:
                            {
                                resultCallback(true);
                            }break;
                    }
                }
            }, false,true);
            // Always true, so the base class pauses its steps until the callback decides what
            // happens to the scheme.
            return true;
    }

    public override bool IsRequestBusy()
    {
        return m_connect.IsConnecting;
    }

    public override bool IsRewardProcessReady()
    {
        /* チュートリアル中禁止 */
        if( TutorialManager.IsTutorial ) return false;
        
        /* SIMの描写終了時は禁止*/
        if( SimMain.GetSimMain() == null || SimMain.GetSimMain().CrntSequence != SIM_SEQ.PLAY ) return false;
        
        // Once both guards pass, readiness means no request is in flight, so SendURLScheme waits
        // out a pending request.
        return !m_connect.IsConnecting;
    }

    private ConnectBase m_connect = new ConnectBase();

}

/*
 * Runs the PvP ranking end sequence: a reward direction, a reward dialog, the present box, then a
 * dialog for the next ranking period that can open the ranking window. Check calls CheckTest. The
 * first call builds a fixed response and starts the sequence, and each later call only sets IsDone
 * and returns false. GetPvPRewardInfo handles a server response: it stores the next end time and
 * margin in PlayerPrefs, and GetCheckType reads them back to choose among a first check, a reward
 * check and none. All state is static and shared across calls.
 */
using UnityEngine;
using System;

public class PvPRankingRewardInfo
{
    private const string PREFS_KEY_RANKING_END_TIME = "RANKING_END_TIME";
    private const string PREFS_KEY_RANKING_END_MARGIN_SEC = "RANKING_END_MARGIN_SEC";

    /// <summary>
    /// Set to true when the sequence ends: the next-ranking dialog is declined, or the ranking
    /// window it opens is closed.
    /// </summary>
    public static bool IsDone { get; private set; }

    private static ConnectBase m_Connector = new ConnectBase();

    /// <summary>
    /// First: no stored end time, or one that cannot be parsed; RewardCheck: stored end plus margin
    /// is in the past; None: otherwise.
    /// </summary>
    private enum CheckType
    {
        None = 0,
        First,
        RewardCheck,
    }

    /// <summary>
    /// Returns true only when the sequence was started on this call.
    /// </summary>
    public static bool Check()
    {
        return CheckTest();
    }

    private static void GetPvPRewardInfo(int is_first)
    {
        m_Connector.Request(GameGetPvPRewardInfoRequest.Create(is_first), (success, resp) =>
        {
            if (success)
            {
                GameGetPvPRewardInfoResponse res = (GameGetPvPRewardInfoResponse)resp;

                // With is_first 0 the dialogs run: the reward direction if there is at least one
                // item, else the next-ranking dialog straight away. With is_first 1 only the times
                // are stored and IsDone is set.
                if (is_first == 0)
                {
                    if (res.reward != null && res.reward.items != null && res.reward.items.Length > 0)
                    {
                        StartRankingBonusDirection(res);
                    }
                    else
                    {
                        OpenNextRankingDialog(res);
                    }
                }

                PlayerPrefs.SetString(PREFS_KEY_RANKING_END_TIME, res.next_end.ToString());

                int end_margin = res.next_end_margin;

                // Negative margins are stored as zero; for example, -30 becomes "0".
                end_margin = end_margin <= 0 ? 0 : end_margin;

                PlayerPrefs.SetString(PREFS_KEY_RANKING_END_MARGIN_SEC, end_margin.ToString());

                if (is_first == 1)
                {
                    IsDone = true;
                }
            }
        }, false, true);
    }

    private static CheckType GetCheckType()
    {
        string end_time = PlayerPrefs.GetString(PREFS_KEY_RANKING_END_TIME, "NONE");

        if (end_time == "NONE")
        {
            return CheckType.First;
        }

        long time = 1;

        if (!long.TryParse(end_time, out time))
        {
            return CheckType.First;
        }

        int margin_sec = 0;
        string end_margin_sec = PlayerPrefs.GetString(PREFS_KEY_RANKING_END_MARGIN_SEC, "NONE");
        // A missing key leaves the margin at zero, and a value that cannot be parsed also gives
        // zero.
        if (end_margin_sec != "NONE" && !int.TryParse(end_margin_sec, out margin_sec))
        {
            margin_sec = 0;
        }

        // 終了時間が現在時間より過去の場合は補填報酬のチェック
        DateTime end = TimeUtil.GetDateTime(time);

        // Example: an end time of 12:00 with a margin of 300 seconds gives a reward check only
        // after 12:05.
        end = end.AddSeconds(margin_sec);

        if (end < TimeUtil.Now)
        {
            return CheckType.RewardCheck;
        }

        return CheckType.None;
    }

    private static void StartRankingBonusDirection(GameGetPvPRewardInfoResponse res)
    {
        System.Action<WindowResponse.Reply> callback = (WindowResponse.Reply reply) =>
        {
            OpenGetRankingRwardDialog(res);
        };

        string direction = string.Format(Localization.Get("RANKING_BONUS_DIRECTION_RANK"), res.rank);

        // The callback runs when the direction finishes and opens the reward dialog.
        MapQuestClearDirection dir = MapQuestClearDirection.Open(false, false, 0, 0, callback, direction, 0);

        dir.SetRewards(res.reward.items);

        dir.SetSeasonText(GetRankingName());
    }

    /// <summary>
    /// ranking_type is not used; the PvP name is always returned.
    /// </summary>
    private static string GetRankingName(int ranking_type = 0)
    {
        return Localization.Get("RANKING_BONUS_DIRECTION_NAME_PVP");
    }

    private static void OpenGetRankingRwardDialog(GameGetPvPRewardInfoResponse res)
    {
        UIDialogData dialog_data = new UIDialogData(
            Localization.Get("RANKING_END_DIALOG_TITLE"),
            string.Format(Localization.Get("RANKING_END_DIALOG_CONTEXT"), res.rank),
            DialogBase.Type.Confirm,
            Localization.Get("RANKING_END_DIALOG_BUTTON")
            );

        System.Action<WindowResponse.Reply> callback = (WindowResponse.Reply reply) =>
        {
            // Both replies end at OpenNextRankingDialog: ACCEPT goes through the present box
            // first, and any other reply goes there directly.
            if (reply == WindowResponse.Reply.ACCEPT)
            {
                OpenPresentBoxWindow(res);
            }
            else
            {
                OpenNextRankingDialog(res);
            }
        };

        DialogMessage.Open(dialog_data, null, callback);
    }

    private static void OpenPresentBoxWindow(GameGetPvPRewardInfoResponse res)
    {
        PresentBoxWindow window = PresentBoxWindow.CreateAndOpen();

        // The next-ranking dialog opens only after the present box is closed.
        window.ClosedDelegate += () =>
        {
            OpenNextRankingDialog(res);
        };
    }

    private static void OpenNextRankingDialog(GameGetPvPRewardInfoResponse res)
    {
        DateTime date_time = TimeUtil.GetDateTime(res.next_start);
        // Month, day and hour are written without zero padding.
        string start = date_time.ToString("yyyy/M/d H:mm");

        string end = TimeUtil.GetDateTime(res.next_end).ToString("yyyy/M/d H:mm");

        UIDialogData dialog_data = new UIDialogData(
            Localization.Get("RANKING_START_DIALOG_TITLE"),
            string.Format(Localization.Get("RANKING_START_DIALOG_CONTEXT"), start, end),
            DialogBase.Type.Confirm,
            Localization.Get("RANKING_START_DIALOG_BUTTON")
            );

        System.Action<WindowResponse.Reply> callback = (WindowResponse.Reply reply) =>
        {
            if (reply == WindowResponse.Reply.ACCEPT)
            {
                var ranking_window = RankingWindow.OpenPlayerRanking(RankingCountTypeDef.PVP_POINT, RankingPvpTabDef.ALLSERVER);

                ranking_window.eventVisitFriend += () =>
                {
                    // Visiting a friend from the ranking window stops dialog insertion.
                    SingletonBase<DialogInsertionManager>.Instance.StopInsertion();
                };

                ranking_window.eventClose += () =>
                {
                    IsDone = true;
                };
            }
            else
            {
                IsDone = true;
            }
        };

        DialogMessage.Open(dialog_data, null, callback);
    }

    #region Debug

    private static bool IsOnce = false;

    private static bool CheckTest()
    {
        // Later calls finish the sequence at once without opening anything.
        if (IsOnce)
        {
            IsDone = true;
            return false;
        }

        IsOnce = true;
        IsDone = false;

        GameGetPvPRewardInfoResponse res = new GameGetPvPRewardInfoResponse();
        res.rank = 100000;
        res.next_start = 1;
        res.next_end = 1;
        res.reward = new SvRankingReward();

        res.reward.items = new SvItemData[]
        {
            new SvItemData()
            {
                category = 27,
                id = 0,
                num = 750
            },
            new SvItemData()
            {
                category = 18,
                id = 10201120,
                num = 5
            },
        };


        // This takes the same branch as the server callback does for is_first 0.
        if (res.reward != null && res.reward.items != null && res.reward.items.Length > 0)
        {
            StartRankingBonusDirection(res);
        }
        else
        {
            OpenNextRankingDialog(res);
        }

        return true;
    }

    #endregion
}

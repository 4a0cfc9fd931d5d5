/*
 * Holds one achievement entry and fills one drag-menu slot from it. Init copies the entry, then
 * InnerInit looks up the localized texts and the achievement configuration, builds the description
 * and reward text, and picks the trigger text or button and the background color from the state
 * and the id. The claim button posts the id to the server and, on success, shows a message and
 * reloads the achievement menu. The buy button opens the store with a reload callback. ItemTrigger
 * switches each slot between a subtitle label and a button that sends a method name as a message.
 */
using System;
using System.Linq;
using Assets.Scripts.Menu.DragMenuBase;
using SimpleJson;
using UnityEngine;

namespace Assets.Scripts.Menu.MenuAchievement.SubPanel
{
    /// <summary>
    /// The constructor sets only ID and DataState; CurrentProcess and Threshold stay at zero unless
    /// they are assigned through their fields.
    /// </summary>
    class AchievementDragSlotData
    {
        /// <summary>
        /// InnerInit branches on these three values. NotAvailable shows progress, a subtitle or a
        /// buy button; Available shows the claim button; Completed shows the not-ok subtitle with
        /// the claimed color.
        /// </summary>
        public enum State
        {
            NotAvailable = 0,
            Available,
            Completed
        }

        public int CurrentProcess;

        public State DataState;

        public int ID;

        public int Threshold;

        public AchievementDragSlotData(int id, State state)
        {
            ID = id;
            DataState = state;
        }

        /// <summary>
        /// Determine is this achievementID are from DailyActivity or Achievement Upgrade.
        /// </summary>
        /// <param name="achievementID"></param>
        /// <returns>YES if this ID takes from the DailyActiviity or Achievement Upgrade</returns>
        public static bool IsInHardCodeCategory(int achievementID)
        {
            // The two hardcoded ids count at once, without a configuration lookup. Any other id
            // counts only when a configuration row with that ID has a nonzero SingleMode.
            if (achievementID == (int)HardcodeAchievementID.FinalUpgradeLevel || achievementID == (int)HardcodeAchievementID.DailyActivityForFinalFixedTimeStamp)
            {
                return true;
            }

            return StaticConfigure.ins.achievementConfigure.Any(achievementConfigure => achievementID == achievementConfigure.ID && achievementConfigure.SingleMode != 0);
        }

        /// <summary>
        /// The two hardcoded ids map to fixed categories. For other ids, the first configuration
        /// row with a matching ID supplies its SingleMode cast to AchievementCategory. When no row
        /// matches, FirstOrDefault returns the enum's default, the value 0.
        /// </summary>
        public static AchievementCategory HardcodeCategory(int achievementID)
        {
            if (achievementID == (int)HardcodeAchievementID.FinalUpgradeLevel)
            {
                return AchievementCategory.AchievementForXUpgradeLevel;
            }

            if (achievementID == (int)HardcodeAchievementID.DailyActivityForFinalFixedTimeStamp)
            {
                return AchievementCategory.DailyActivityForFixedTimeStamp;
            }

            return StaticConfigure.ins.achievementConfigure.Where(
                    achievementConfigure => achievementID == achievementConfigure.ID)
                .Select(achievementConfigure => (AchievementCategory) achievementConfigure.SingleMode).FirstOrDefault();
        }
    }

    /// <summary>
    /// Slot that shows one achievement entry; the public properties keep the values copied from
    /// that entry.
    /// </summary>
    class UIAchievementSlot : BaseSlotControl<AchievementDragSlotData>
    {
        public UISprite Background;
        public UILabel LabelDescription;
        public UILabel LabelRewardDescrtion;
        public UILabel LabelTitle;
        public UITexture IconSprite;

        /// <summary>
        /// Serialized trigger that shows either the subtitle, the action button, or both for this
        /// slot.
        /// </summary>
        public ItemTrigger TiggerElement;

        /// <summary>
        /// Color groups used by InnerInit: Top1 for ids in IsInHardCodeCategory, Top2 for the
        /// monthly user id, and Normal for all other ids. The two NotYet colors and the in-process
        /// color share one value.
        /// </summary>
        private static readonly Color32 DefaultTop1ReadyBackgroundColor = new Color32(0, 255, 160, 255);
        private static readonly Color32 DefaultTop1NotYetBackgroundColor = new Color32(66, 172, 202, 143);
        private static readonly Color32 DefaultTop2ReadyBackgroundColor = new Color32(0, 255 - 22, 255, 255);
        private static readonly Color32 DefaultTop2NotYetBackgroundColor = new Color32(66, 172, 202, 143);
        private static readonly Color32 DefaultNormalInprocessBackgroundColor = new Color32(66, 172, 202, 143);
        private static readonly Color32 DefaultNormalClaimedBackgroundColor = new Color32(0, 255, 255, 255);

        public int CurrentProcess { get; private set; }

        public AchievementDragSlotData.State CurrentState { get; private set; }

        public int CurrentID { get; private set; }

        public int CurrentDefaultThreshold { get; private set; }

        /// <summary>
        /// One entry per slot, so DragSlotsControl builds one slot per entry; for example, 7
        /// entries give Ceiling(7 / 1) = 7 slots.
        /// </summary>
        public override int DefaultItemNumberInASlot
        {
            get { return 1; }
        }

        /// <summary>
        /// The base call hides the slot and sets its index and name. The loop reads only index 0,
        /// so the list must hold at least one entry, and the grouping in DragSlotsControl passes
        /// exactly one. The entry's Threshold is not copied; the threshold comes from configuration
        /// in InnerInit.
        /// </summary>
        public override void Init(int slotIndex, System.Collections.Generic.List<AchievementDragSlotData> rewardDataList)
        {
            base.Init(slotIndex, rewardDataList);

            for (int i = 0; i < DefaultItemNumberInASlot; i++)
            {
                CurrentProcess = rewardDataList[i].CurrentProcess;
                CurrentState = rewardDataList[i].DataState;
                CurrentID = rewardDataList[i].ID;
            }

            InnerInit();
        }

        private void InnerInit()
        {
            // Localization keys carry the id padded to three digits; for example, id 7 gives
            // Achievement_ID007_TITLE.
            var tmpTitle = Localization.instance.Get(string.Format("Achievement_ID{0:000}_TITLE", CurrentID));
            var tmpDescription = Localization.instance.Get(string.Format("Achievement_ID{0:000}_DESCRIPTION", CurrentID));
            var tmpRewardDescription = Localization.instance.Get(string.Format("Achievement_ID{0:000}_REWARD_DESCRIPTION_EXT", CurrentID));
            var tmpSubTitleNotOk = Localization.instance.Get(string.Format("Achievement_ID{0:000}_SUBTITLE_NOTOK", CurrentID));

            var tmpIconName = string.Empty;
            // The configuration row is matched on the absolute value of CurrentID, so a negative
            // id finds its positive counterpart. When no row matches, the icon name stays empty
            // and the texts stay as fetched.
            var tmpConfigure =
                StaticConfigure.ins.achievementConfigure.FirstOrDefault(
                    configure => configure.ID == Mathf.Abs(CurrentID));

            if (tmpConfigure != null)
            {
                tmpIconName = tmpConfigure.Icon;
                // For the two hardcoded ids, CurrentDefaultThreshold is not updated here, and the
                // description and reward text are left unformatted.
                if (CurrentID != (int)HardcodeAchievementID.FinalUpgradeLevel && CurrentID != (int)HardcodeAchievementID.DailyActivityForFinalFixedTimeStamp)
                {
                    CurrentDefaultThreshold = tmpConfigure.Parameter1;
                    // The localized description is used as a format string. Fixed-timestamp daily
                    // activities fill {0} and {1} with Parameter1 and Parameter2, upgrade-level
                    // achievements fill {0} with Parameter1, and the formatted result is passed to
                    // Localization again as a key.
                    if (AchievementDragSlotData.HardcodeCategory(CurrentID) == AchievementCategory.DailyActivityForFixedTimeStamp)
                    {
                        tmpDescription = Localization.instance.Get(string.Format(tmpDescription, tmpConfigure.Parameter1, tmpConfigure.Parameter2));
                    }
                    else if (AchievementDragSlotData.HardcodeCategory(CurrentID) == AchievementCategory.AchievementForXUpgradeLevel)
                    {
                        tmpDescription = Localization.instance.Get(string.Format(tmpDescription, tmpConfigure.Parameter1));
                    }

                    // An empty or whitespace-only reward text is replaced with the common reward
                    // prefix. Up to three rewards follow it, taken from the first reward row whose
                    // ID equals the configuration's RewardID.
                    if (String.IsNullOrEmpty(tmpRewardDescription.Trim()))
                    {
                        tmpRewardDescription = Localization.instance.Get("Achievement_REWARD_COMMON_DESCRIPTION");
                        foreach (var rewardConfigure in StaticConfigure.ins.achievementRewardIndexConfigure)
                        {
                            if (rewardConfigure.ID == tmpConfigure.RewardID)
                            {
                                var isRewardShown = false;
                                // A type of -1 marks an unused reward. Each used type selects a
                                // format string; for example, type 3 with value 50 reads
                                // Achievement_REWARDID003_DESCRIPTION and fills {0} with 50.
                                // isRewardShown adds ", " between rewards.
                                if (rewardConfigure.Reward0Type != -1)
                                {
                                    isRewardShown = true;
                                    var tmpSingleRewardDescription = Localization.instance.Get(string.Format("Achievement_REWARDID{0:000}_DESCRIPTION", rewardConfigure.Reward0Type));
                                    tmpSingleRewardDescription = string.Format(tmpSingleRewardDescription, rewardConfigure.Reward0Value);
                                    tmpRewardDescription += tmpSingleRewardDescription;
                                }
                                if (rewardConfigure.Reward1Type != -1)
                                {
                                    if (isRewardShown)
                                    {
                                        tmpRewardDescription += ", ";
                                    }
                                    isRewardShown = true;
                                    var tmpSingleRewardDescription = Localization.instance.Get(string.Format("Achievement_REWARDID{0:000}_DESCRIPTION", rewardConfigure.Reward1Type));
                                    tmpSingleRewardDescription = string.Format(tmpSingleRewardDescription, rewardConfigure.Reward1Value);
                                    tmpRewardDescription += tmpSingleRewardDescription;
                                }
                                if (rewardConfigure.Reward2Type != -1)
                                {
                                    if (isRewardShown)
                                    {
                                        tmpRewardDescription += ", ";
                                    }
                                    var tmpSingleRewardDescription = Localization.instance.Get(string.Format("Achievement_REWARDID{0:000}_DESCRIPTION", rewardConfigure.Reward2Type));
                                    tmpSingleRewardDescription = string.Format(tmpSingleRewardDescription, rewardConfigure.Reward2Value);
                                    tmpRewardDescription += tmpSingleRewardDescription;
                                }
                                // Only the first reward row with a matching ID is used.
                                break;
                            }
                        }
                    }
                }
            }

            SetMainUI(tmpIconName, tmpTitle, tmpDescription, tmpRewardDescription);

            // Hardcoded-category ids show their not-ok subtitle. The monthly user id shows a buy
            // button to players who are not monthly players and the subtitle to those who are. All
            // other ids show progress as "process / threshold", for example "3 / 10".
            if (CurrentState == AchievementDragSlotData.State.NotAvailable)
            {
                if (AchievementDragSlotData.IsInHardCodeCategory(CurrentID))
                {
                    TiggerElement.Set(tmpSubTitleNotOk);
                    SetBackgroundColor(DefaultTop1NotYetBackgroundColor);
                }
                else if (CurrentID == (int)HardcodeAchievementID.DailyActivityForMonthlyUser)
                {
                    if (!Singleton<PlayerInfoManager>.ins.LocalPlayer.profile.IsMonthlyPlayer)
                    {
                        TiggerElement.Set(Localization.instance.Get("Achievement_BUTTONTITLE_BUY"), "OnBuyMonthlyPlayer");
                        SetBackgroundColor(DefaultTop2NotYetBackgroundColor);
                    }
                    else
                    {
                        TiggerElement.Set(tmpSubTitleNotOk);
                        SetBackgroundColor(DefaultTop2NotYetBackgroundColor);
                    }
                }
                else
                {
                    TiggerElement.Set(CurrentProcess + " / " + CurrentDefaultThreshold);
                    SetBackgroundColor(DefaultNormalInprocessBackgroundColor);
                }
            }
            else if (CurrentState == AchievementDragSlotData.State.Available)
            {
                // Every Available entry gets the claim button; only the background color depends
                // on the id group.
                TiggerElement.Set(Localization.instance.Get("Achievement_BUTTONTITLE_OK"), "OnClaimAchievement");
                if (AchievementDragSlotData.IsInHardCodeCategory(CurrentID))
                {
                    SetBackgroundColor(DefaultTop1ReadyBackgroundColor);
                }
                else if (CurrentID == (int)HardcodeAchievementID.DailyActivityForMonthlyUser)
                {
                    SetBackgroundColor(DefaultTop2ReadyBackgroundColor);
                }
                else
                {
                    SetBackgroundColor(DefaultNormalInprocessBackgroundColor);
                }
            }
            else if (CurrentState == AchievementDragSlotData.State.Completed)
            {
                TiggerElement.Set(tmpSubTitleNotOk);
                SetBackgroundColor(DefaultNormalClaimedBackgroundColor);
            }
        }

        /// <summary>
        /// Called by name through the button's UIButtonMessage. It opens the store with 2 as the
        /// second argument and a callback that reloads the achievement menu.
        /// </summary>
        public void OnBuyMonthlyPlayer()
        {
            Debug.LogWarning(">>>>>>OnBuyMonthylPlayer:"+ CurrentID);

            Singleton<MenuStore>.ins.Show(() => Singleton<MenuAchievement>.ins.Reload(), 2);
        }

        /// <summary>
        /// Called by name through the button. It shows the connecting overlay, then requests the
        /// reward with CurrentID sent as nID, and CallBackOfClaimAchievement handles the reply.
        /// </summary>
        public void OnClaimAchievement()
        {
            Debug.LogWarning(">>>>>>OnClaimAchievement:" + CurrentID);

            Singleton<MenuConnecting>.ins.Show();
            MonoSingleton<WWWConnect>.ins.Request("area.achieveHandler.getAchievementReward",
                new JsonObject { { "nID", CurrentID } }, E_SignalType.OnClaimAchievement,
                CallBackOfClaimAchievement);
        }

        /// <summary>
        /// The overlay is hidden before the error check, so it closes on failure as well. When
        /// StandardErrorHandler returns true the method stops; otherwise it shows the claimed
        /// message and reloads the menu so the slot shows its new state.
        /// </summary>
        private void CallBackOfClaimAchievement(JsonObject response)
        {
            Singleton<MenuConnecting>.ins.Hide();

            if (ErrorCodeExtension.StandardErrorHandler(response, null))
            {
                return;
            }

            Singleton<MenuMessageBox>.ins.Show(Localization.instance.Get("Achievement_CLAIMED"), string.Empty, UIWidget.Pivot.Center, null, 0, E_ModalLayer.System);
            Singleton<MenuAchievement>.ins.Reload();

        }

        private void SetMainUI(string iconName, string title, string description, string rewardDescription)
        {
            UIItemIcon96.SetTexture(IconSprite, iconName);
            LabelTitle.text = title;
            LabelDescription.text = description;
            LabelRewardDescrtion.text = rewardDescription;
        }

        private void SetBackgroundColor(Color32 color32)
        {
            Background.color = color32;
        }

        /// <summary>
        /// Each Set overload chooses what is visible and where: the subtitle alone at position 1,
        /// the button alone at that same position 1, or both at their second positions.
        /// </summary>
        [Serializable]
        public class ItemTrigger
        {
            public UILabel ItemTriggerSubTitle;

            public ButtonObject TriggerObject;

            [Serializable]
            public class ButtonObject
            {
                public UILabel ButtonLabel;

                public UIButtonMessage ButtonTigger;

                /// <summary>
                /// functionName is the method UIButtonMessage will call on click, for example
                /// "OnClaimAchievement" as set by InnerInit.
                /// </summary>
                public void Enable(string title, string functionName, Vector3 localPosition)
                {
                    ButtonLabel.text = title;
                    ButtonTigger.functionName = functionName;
                    ButtonTigger.transform.localPosition = localPosition;

                    ButtonTigger.gameObject.SetActive(true);
                }

                public void Disable()
                {
                    ButtonTigger.gameObject.SetActive(false);

                }
            }

            private static readonly Vector3 DefaultSubTitlePostion1 = new Vector3(300, -3, 0);
            private static readonly Vector3 DefaultSubTitlePostion2 = new Vector3(255, 28, -10);
            
            /// <summary>
            /// The lone button takes the same place as the lone subtitle, because the one-part
            /// overloads show only one of them.
            /// </summary>
            private static readonly Vector3 DefaultButtonPostion1 = DefaultSubTitlePostion1;
            private static readonly Vector3 DefaultButtonPostion2 = new Vector3(300, 16, 0);
            
            private void EnableSubTitle(string title, Vector3 localPosition)
            {
                ItemTriggerSubTitle.text = title;
                ItemTriggerSubTitle.transform.localPosition = localPosition;
                
                ItemTriggerSubTitle.gameObject.SetActive(true);
            }

            private void DisableSubTitle()
            {
                ItemTriggerSubTitle.gameObject.SetActive(false);
            }

            public void Set(string subTitle)
            {
                EnableSubTitle(subTitle, DefaultSubTitlePostion1);

                TriggerObject.Disable();
            }

            public void Set(string buttonTitle, string functionName)
            {
                DisableSubTitle();

                TriggerObject.Enable(buttonTitle, functionName, DefaultButtonPostion1);
            }

            public void Set(string subTitle, string buttonTitle, string functionName)
            {
                EnableSubTitle(subTitle, DefaultSubTitlePostion2);
                TriggerObject.Enable(buttonTitle, functionName, DefaultButtonPostion2);
            }
        }
    }
}

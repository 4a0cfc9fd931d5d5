/*
 * Drives the achievement menu's four tabs. The daily activity and achievement tabs fetch a
 * progress string from the server, while the backpack and business gift tabs hand off to MenuBag
 * with a callback that reopens this menu. Both server callbacks turn the flags string into one
 * state per configure ID, keep only shown configure entries of their own sub type, and list just
 * one entry from a staged category. They then pass the slots in key order to InitData. InitData
 * fills and shows the sub-controller before setting the highlight, so the highlight marks whose
 * data is on screen.
 */
namespace Assets.Scripts.Menu.MenuAchievement {
    using SimpleJson;
    using Assets.Scripts.Menu.MenuAchievement.SubPanel;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using UnityEngine;

    internal class UIAchievementController : MenuRootController {
        /// <summary>
        /// Panel that lists the slots; it is disabled before each tab switch that passes the guard
        /// and filled again by InitData.
        /// </summary>
        public UIAchievementSubController AchievementControl;
        public ButtonHighlightObject HighlightObject;

        /// <summary>
        /// Returns early when the backpack tab is already current. The callback passed to
        /// MenuBag.Show reopens MenuAchievement with a null argument.
        /// </summary>
        public void OnClickBackpack() {
            if (this.HighlightObject.CurrentHighlight == ButtonHighlightObject.HighlightID.Backpack) {
                return;
            }
            this.AchievementControl.Disable();
            this.HighlightObject.Highlight(ButtonHighlightObject.HighlightID.Backpack);
            Singleton<MenuBag>.ins.Show(delegate {
                Singleton<MenuAchievement>.ins.Show(null);
            });
        }

        /// <summary>
        /// Like OnClickBackpack, but opens the bag through ShowGift and highlights the business
        /// gift tab.
        /// </summary>
        public void OnClickBusinessGift() {
            if (this.HighlightObject.CurrentHighlight == ButtonHighlightObject.HighlightID.BusinessGift) {
                return;
            }
            this.AchievementControl.Disable();
            this.HighlightObject.Highlight(ButtonHighlightObject.HighlightID.BusinessGift);
            Singleton<MenuBag>.ins.ShowGift(delegate {
                Singleton<MenuAchievement>.ins.Show(null);
            });
        }

        public void OnClickClose() {
            Singleton<MenuAchievement>.ins.Close();
        }

        /// <summary>
        /// The highlight is cleared to None before the request, so every tab marker and the title
        /// stay hidden until CallBackOfRefreshDailyActivity reaches InitData. It uses the same list
        /// endpoint as the achievement tab; only the callback differs.
        /// </summary>
        public void OnClickDailyActivity() {
            if (this.HighlightObject.CurrentHighlight == ButtonHighlightObject.HighlightID.DailyActivity) {
                return;
            }
            this.HighlightObject.Highlight(ButtonHighlightObject.HighlightID.None);
            this.AchievementControl.Disable();
            Singleton<MenuConnecting>.ins.Show();
            MonoSingleton<WWWConnect>.ins.Request("area.achieveHandler.getAchievementList", new JsonObject(),
                    E_SignalType.OnRefreshAchievement, this.CallBackOfRefreshDailyActivity);
        }

        public void OnClickAchievement() {
            if (this.HighlightObject.CurrentHighlight == ButtonHighlightObject.HighlightID.Achievement) {
                return;
            }
            this.HighlightObject.Highlight(ButtonHighlightObject.HighlightID.None);
            this.AchievementControl.Disable();
            Singleton<MenuConnecting>.ins.Show();
            MonoSingleton<WWWConnect>.ins.Request("area.achieveHandler.getAchievementList", new JsonObject(),
                    E_SignalType.OnRefreshAchievement, this.CallBackOfRefreshAchievement);
        }

        /// <summary>
        /// Refetches the list for whichever of the two server-backed tabs is current and does
        /// nothing on Backpack, BusinessGift or None. The branches repeat the click handlers
        /// without their early-return guard, since that guard would block a reload of the current
        /// tab.
        /// </summary>
        public void ReloadCurrentAchievement() {
            if (this.HighlightObject.CurrentHighlight == ButtonHighlightObject.HighlightID.Achievement) {
                this.HighlightObject.Highlight(ButtonHighlightObject.HighlightID.None);
                this.AchievementControl.Disable();
                Singleton<MenuConnecting>.ins.Show();
                MonoSingleton<WWWConnect>.ins.Request("area.achieveHandler.getAchievementList", new JsonObject(),
                        E_SignalType.OnRefreshAchievement, this.CallBackOfRefreshAchievement);
            } else if (this.HighlightObject.CurrentHighlight == ButtonHighlightObject.HighlightID.DailyActivity) {
                this.HighlightObject.Highlight(ButtonHighlightObject.HighlightID.None);
                this.AchievementControl.Disable();
                Singleton<MenuConnecting>.ins.Show();
                MonoSingleton<WWWConnect>.ins.Request("area.achieveHandler.getAchievementList", new JsonObject(),
                        E_SignalType.OnRefreshAchievement, this.CallBackOfRefreshDailyActivity);
            }
        }

        /// <summary>
        /// Builds the achievement tab's slots. An error reply hides the connecting overlay and
        /// shows nothing. A reply without flags, or with a character that does not parse as a
        /// number, returns with the panel still disabled.
        /// </summary>
        private void CallBackOfRefreshAchievement(JsonObject response) {
            if (response.StandardErrorHandler()) {
                Singleton<MenuConnecting>.ins.Hide();
                return;
            }
            object flagsValue;
            if (!response.TryGetValue("flags", out flagsValue)) {
                return;
            }
            List<int> states = new List<int>();
            try {
                // Each character is one state, and its position gives the configure ID. For
                // example, flags "0120" gives states [0,1,2,0] for IDs 1 to 4. Convert.ToInt16
                // throws on a non-digit, which lands in the catch.
                string flags = flagsValue.ToString().Trim();
                for (int j = 0; j < flags.Length; j++) {
                    states.Add(Convert.ToInt16(flags[j].ToString(CultureInfo.InvariantCulture)));
                }
            } catch {
                return;
            }
            Dictionary<int, int> slotStates = new Dictionary<int, int>();
            bool upgradeLevelListed = false;
            // For each ID every configure entry is scanned, and only shown entries of the
            // achievement sub type with that ID become slots. Dictionary.Add throws on a repeated
            // key, so one shown entry per ID is expected.
            for (int k = 0; k < states.Count; k++) {
                int id = k + 1;
                foreach (AchievementConfigure configure in StaticConfigure.ins.achievementConfigure) {
                    if (((configure.IsShow == 1) && (configure.ID == id)) && (configure.SubType == (int) AchievementSubType.Achievement)) {
                        // Upgrade-level entries form a chain of which only one slot is listed.
                        // Completed ones are skipped: the break leaves only this ID's configure
                        // scan, and the next ID is tried. The first one not completed is listed,
                        // and later upgrade-level entries are then ignored.
                        if (AchievementDragSlotData.HardcodeCategory(configure.ID) == AchievementCategory.AchievementForXUpgradeLevel) {
                            if (!upgradeLevelListed) {
                                if (states[k] == (int) AchievementDragSlotData.State.Completed) {
                                    break;
                                }
                                upgradeLevelListed = true;
                                slotStates.Add(configure.ID, states[k]);
                            }
                        } else {
                            slotStates.Add(configure.ID, states[k]);
                        }
                    }
                }
            }
            // When every upgrade-level entry is completed, none is listed, and the final
            // upgrade-level ID is added as completed so the chain still shows one slot.
            if (!upgradeLevelListed) {
                slotStates.Add((int) HardcodeAchievementID.FinalUpgradeLevel, (int) AchievementDragSlotData.State.Completed);
            }
            // Dictionary enumeration order is not guaranteed, so a key-ordered copy is built to
            // set slot order; a single entry is kept as is.
            if (slotStates.Count > 1) {
                slotStates = (from pair in slotStates
                    orderby pair.Key
                    select pair).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
            // Slots are created from the key-ordered pairs, so the panel receives them by
            // ascending ID.
            List<AchievementDragSlotData> slotDatas = (from pair in slotStates select new AchievementDragSlotData(pair.Key, (AchievementDragSlotData.State) pair.Value)).ToList();
            this.InitData(ButtonHighlightObject.HighlightID.Achievement, slotDatas);
        }

        /// <summary>
        /// Builds the daily activity tab's slots with the same parsing and error paths as
        /// CallBackOfRefreshAchievement; only the sub type filter and the staged category rule
        /// differ.
        /// </summary>
        private void CallBackOfRefreshDailyActivity(JsonObject response) {
            if (response.StandardErrorHandler()) {
                Singleton<MenuConnecting>.ins.Hide();
                return;
            }
            object flagsValue;
            if (!response.TryGetValue("flags", out flagsValue)) {
                return;
            }
            List<int> states = new List<int>();
            try {
                string flags = flagsValue.ToString().Trim();
                for (int j = 0; j < flags.Length; j++) {
                    states.Add(Convert.ToInt16(flags[j].ToString(CultureInfo.InvariantCulture)));
                }
            } catch {
                return;
            }
            Dictionary<int, int> slotStates = new Dictionary<int, int>();
            bool timedEntryListed = false;
            for (int k = 0; k < states.Count; k++) {
                int id = k + 1;
                foreach (AchievementConfigure configure in StaticConfigure.ins.achievementConfigure) {
                    if (((configure.IsShow == 1) && (configure.ID == id)) && (configure.SubType == (int) AchievementSubType.DailyActivity)) {
                        // At most one fixed-time entry is listed. Completed ones are skipped, and
                        // the first one not completed whose Parameter2 is still above the server
                        // hour is listed. At hour 13, for example, a pending entry with Parameter2
                        // 12 is passed over and one with 18 is listed.
                        if (AchievementDragSlotData.HardcodeCategory(configure.ID) == AchievementCategory.DailyActivityForFixedTimeStamp) {
                            if (!timedEntryListed) {
                                if (states[k] == (int) AchievementDragSlotData.State.Completed) {
                                    break;
                                }
                                if (ServerTime.Now.Hour < configure.Parameter2) {
                                    timedEntryListed = true;
                                    slotStates.Add(configure.ID, states[k]);
                                    break;
                                }
                            }
                        } else {
                            slotStates.Add(configure.ID, states[k]);
                        }
                    }
                }
            }
            // If no fixed-time entry qualifies, because all are completed or their hours have
            // passed, the final fixed-time ID is added as completed.
            if (!timedEntryListed) {
                slotStates.Add((int) HardcodeAchievementID.DailyActivityForFinalFixedTimeStamp, (int) AchievementDragSlotData.State.Completed);
            }
            if (slotStates.Count > 1) {
                slotStates = (from pair in slotStates
                    orderby pair.Key
                    select pair).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
            List<AchievementDragSlotData> slotDatas = (from pair in slotStates select new AchievementDragSlotData(pair.Key, (AchievementDragSlotData.State) pair.Value)).ToList();
            this.InitData(ButtonHighlightObject.HighlightID.DailyActivity, slotDatas);
        }

        /// <summary>
        /// Fills the panel before showing it, and sets the highlight last so the tab marker and
        /// titles change only once the new slots are in place.
        /// </summary>
        private void InitData(ButtonHighlightObject.HighlightID highlightId, List<AchievementDragSlotData> slotDatas) {
            this.AchievementControl.Init(slotDatas);
            this.AchievementControl.Show();
            this.HighlightObject.Highlight(highlightId);
        }

        /// <summary>
        /// Serializable so its GameObject and label references can be assigned on the owning
        /// component in the Unity inspector.
        /// </summary>
        [Serializable]
        public class ButtonHighlightObject {
            public GameObject Achievement;
            public GameObject Backpack;
            public GameObject BusinessGift;
            public GameObject DailyActivity;
            public UILabel MainTitle;
            public UILabel SubTitle;
            public GameObject TitleObject;

            /// <summary>
            /// CurrentHighlight is recorded first, so it matches the argument even for None. None
            /// hides all four markers and TitleObject. Any other ID activates only its own marker,
            /// sets both localized titles and shows TitleObject.
            /// </summary>
            public void Highlight(HighlightID highlightId) {
                this.CurrentHighlight = highlightId;
                if (highlightId == HighlightID.None) {
                    this.DailyActivity.SetActive(false);
                    this.Achievement.SetActive(false);
                    this.BusinessGift.SetActive(false);
                    this.Backpack.SetActive(false);
                    this.TitleObject.SetActive(false);
                } else {
                    if (highlightId == HighlightID.DailyActivity) {
                        this.DailyActivity.SetActive(true);
                        this.Achievement.SetActive(false);
                        this.BusinessGift.SetActive(false);
                        this.Backpack.SetActive(false);
                        this.MainTitle.text = Localization.instance.Get("Achievement_MAIN_DAILYACTIVITY_TITLE");
                        this.SubTitle.text = Localization.instance.Get("Achievement_SUB_DAILYACTIVITY_TITLE");
                    }
                    if (highlightId == HighlightID.Achievement) {
                        this.DailyActivity.SetActive(false);
                        this.Achievement.SetActive(true);
                        this.BusinessGift.SetActive(false);
                        this.Backpack.SetActive(false);
                        this.MainTitle.text = Localization.instance.Get("Achievement_MAIN_ACHIEVEMENT_TITLE");
                        this.SubTitle.text = Localization.instance.Get("Achievement_SUB_ACHIEVEMENT_TITLE");
                    }
                    if (highlightId == HighlightID.BusinessGift) {
                        this.DailyActivity.SetActive(false);
                        this.Achievement.SetActive(false);
                        this.BusinessGift.SetActive(true);
                        this.Backpack.SetActive(false);
                        this.MainTitle.text = Localization.instance.Get("Achievement_MAIN_BUSSINESSGIFT_TITLE");
                        this.SubTitle.text = Localization.instance.Get("Achievement_SUB_BUSSINESSGIFT_TITLE");
                    }
                    if (highlightId == HighlightID.Backpack) {
                        this.DailyActivity.SetActive(false);
                        this.Achievement.SetActive(false);
                        this.BusinessGift.SetActive(false);
                        this.Backpack.SetActive(true);
                        this.MainTitle.text = Localization.instance.Get("Achievement_MAIN_BACKPACK_TITLE");
                        this.SubTitle.text = Localization.instance.Get("Achievement_SUB_BACKPACK_TITLE");
                    }
                    this.TitleObject.SetActive(true);
                }
            }

            /// <summary>
            /// Starts as None, the enum's default, until Highlight is called. The controller's
            /// guards compare against it to ignore clicks on the current tab.
            /// </summary>
            public HighlightID CurrentHighlight { get; private set; }

            public enum HighlightID {
                None,
                DailyActivity,
                Achievement,
                BusinessGift,
                Backpack
            }
        }
    }
}

/*
 * Numeric codes for sorting achievements into categories and subtypes, plus a few fixed
 * achievement IDs.
 */
namespace Assets.Scripts.Menu.MenuAchievement.SubPanel
{
    internal enum AchievementCategory
    {
        /// <summary>
        /// Every value is written out, so each member keeps its number even if the list is
        /// reordered.
        /// </summary>
        None = 0,
        DailyActivityForFixedTimeStamp = 1,
        AchievementForXUpgradeLevel = 2,
        AchievementSingleMode3 = 3,
        AchievementSingleMode4 = 4,
        AchievementSingleMode5 = 5,
        AchievementSingleMode6 = 6,
        AchievementSingleMode7 = 7,
        AchievementSingleMode8 = 8,
        AchievementSingleMode9 = 9,
        AchievementSingleMode10 = 10,
    }

    internal enum AchievementSubType
    {
        None = 0,
        DailyActivity = 1,
        Achievement = 2,
    }

    /// <summary>
    /// Fixed IDs that mix negative and positive numbers, so they do not follow the category
    /// numbering.
    /// </summary>
    internal enum HardcodeAchievementID
    {
        FinalUpgradeLevel = -4,
        DailyActivityForFinalFixedTimeStamp = -1,
        DailyActivityForMonthlyUser = 3,
    }
}

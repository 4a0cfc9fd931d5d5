namespace Assets.Scripts.Menu.MenuDailyReward
{
    public enum InnerSlotItemData
    {
        /// <summary>
        /// Values run 0 to 3 in declared order.
        /// </summary>
        NotActivated, //!< Not Activated
        Available, //!< Available
        Retroactive, //!< Can be claimed later
        Claimed, //!< Claimed
    }
}

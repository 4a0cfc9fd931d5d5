/*
 * Fills the detail labels of one formula. Initiate looks up the formula and the local player
 * through DataCenter and keeps both, and ExpressData builds the label texts from them. Held
 * amounts therefore reflect the player's items at the moment ExpressData runs. Material and
 * product lines are joined with newlines, and each item is named through the item table.
 */
using UnityEngine;

/// <summary>
/// Detail of the formula picked in the list: name, description, what it requires (alchemy
/// level, time, success chance, money), its materials with the amounts the player holds, and the
/// items it can give with their chances. Initiate must run before ExpressData.
/// </summary>
public class FormulaDetailController : BasePanelController
{
    private static FormulaDetailController mInstance = null;

    public UILabel mDetailName;
    public UILabel mDetailDesc;
    public UILabel mDetailRequire;
    public UILabel mDetailMaterials;
    public UILabel mDetailProducts;

    private FormulaConfigure mFormulaInfo;
    private PlayerInfo mPlayerInfo;

    public static FormulaDetailController Instance()
    {
        return mInstance;
    }

    void Awake()
    {
        mInstance = this;
        mCachedTrans = gameObject.transform;
    }

    public void Initiate(long formulaId)
    {
        DataCenter dataCenter = SingletonProvider<DataCenter>.Instance;
        mFormulaInfo = dataCenter.GetFormulaFromId(formulaId);
        mPlayerInfo = dataCenter.PlayerInfo;
    }

    public void ExpressData()
    {
        FormulaConfigure f = mFormulaInfo;
        mDetailName.text = Localization.instance.Get(f.FormulaName);
        mDetailDesc.text = Localization.instance.Get(f.FormulaDescription);
        // The localized format string receives the alchemy level, time, chance and money as {0} to
        // {3}, in that order.
        mDetailRequire.text = string.Format(Localization.instance.Get("pam_formula_require"),
            f.RequireAlchemyLevel, f.RequireTime, f.Chance, f.RequireCurrency);

        // Empty material and product slots have id 0.
        long[] materialIds = { f.Material1ID, f.Material2ID, f.Material3ID, f.Material4ID, f.Material5ID, f.Material6ID, f.Material7ID };
        int[] materialCounts = { f.Material1Count, f.Material2Count, f.Material3Count, f.Material4Count, f.Material5Count, f.Material6Count, f.Material7Count };
        string materials = string.Empty;
        for (int i = 0; i < materialIds.Length; i++)
        {
            // Only the id is checked here. GetFormulaProductMax additionally skips slots whose
            // count is 0 or less.
            if (materialIds[i] == 0)
            {
                continue;
            }
            ItemInfo owned = mPlayerInfo.items.Find(x => x.configid == materialIds[i]);
            // Each line reads name, held amount, slash, required count. For example, a slot
            // needing 3 of an item the player holds 5 of shows "Name 5/3", and an item the player
            // does not hold shows 0.
            materials += (materials.Length > 0 ? "\n" : string.Empty) + GetItemName(materialIds[i])
                + " " + (owned == null ? 0 : owned.amount) + "/" + materialCounts[i];
        }
        mDetailMaterials.text = materials;

        long[] productIds = { f.Item1Id, f.Item2Id, f.Item3Id, f.Item4Id };
        int[] productChances = { f.Item1Chance, f.Item2Chance, f.Item3Chance, f.Item4Chance };
        string products = string.Empty;
        for (int i = 0; i < productIds.Length; i++)
        {
            if (productIds[i] == 0)
            {
                continue;
            }
            // Chances are printed as stored, so a chance of 25 shows as "Name 25%". They are not
            // rescaled to sum to 100.
            products += (products.Length > 0 ? "\n" : string.Empty) + GetItemName(productIds[i]) + " " + productChances[i] + "%";
        }
        mDetailProducts.text = products;
    }

    private static string GetItemName(long itemId)
    {
        ItemConfigure conf = StaticConfigure.ins.items.Find(x => x.ItemId == itemId);
        // An item with no table row shows its raw id, so the line is never left blank.
        return conf == null ? itemId.ToString() : Localization.instance.Get(conf.ItemName);
    }
}

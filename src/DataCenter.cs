using System;

/// <summary>
/// Reads over the design tables and the local player, reached as SingletonProvider&lt;DataCenter&gt;.Instance.
/// </summary>
public class DataCenter
{
    public AlchemyLevelNeedExp[] AlchemyLevelNeedExp
    {
        get { return StaticConfigure.ins.alchemyExp; }
    }

    public PlayerInfo PlayerInfo
    {
        get { return Singleton<PlayerInfoManager>.ins.LocalPlayer; }
    }

    public FormulaConfigure GetFormulaFromId(long formulaId)
    {
        return StaticConfigure.ins.formulas.Find(x => x.FormulaId == formulaId);
    }

    /// <summary>
    /// How many times the formula can be made from the materials the player holds.
    /// </summary>
    public int GetFormulaProductMax(long formulaId)
    {
        FormulaConfigure formula = GetFormulaFromId(formulaId);
        long[] ids = { formula.Material1ID, formula.Material2ID, formula.Material3ID, formula.Material4ID,
                       formula.Material5ID, formula.Material6ID, formula.Material7ID };
        int[] counts = { formula.Material1Count, formula.Material2Count, formula.Material3Count, formula.Material4Count,
                         formula.Material5Count, formula.Material6Count, formula.Material7Count };
        int max = int.MaxValue;
        for (int i = 0; i < ids.Length; i++) {
            if (ids[i] == 0 || counts[i] <= 0) {
                continue;
            }
            ItemInfo item = PlayerInfo.items.Find(x => x.configid == ids[i]);
            max = Math.Min(max, item == null ? 0 : item.amount / counts[i]);
        }
        return max == int.MaxValue ? 0 : max;
    }

    /// <summary>
    /// Local mode: the role the player just named becomes the local player.
    /// </summary>
    public void CreateRole()
    {
        Global global = SingletonProvider<Global>.Instance;
        PlayerInfo.profile.name = global.mInputName;
        PlayerInfo.profile.career = global.mSelectRoleId;
    }
}

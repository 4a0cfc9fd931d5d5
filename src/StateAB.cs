using System.Collections.Generic;

public enum StateAB
{
    /// <summary>
    /// None is 0; the screens follow from 1.
    /// </summary>
    None = 0,
    List,//一覧
    Detail,//詳細
    Log,//ログ
    Reward,//報酬
}

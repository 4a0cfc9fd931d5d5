using UnityEngine;

public enum RoleId
{
    /// <summary>
    /// 0 is invalid; the boss is 1 and players are 2 to 4.
    /// </summary>
    None = 0,   // invalid
    Role0 = 1,  // Boss
    Role1 = 2,  // Player1
    Role2 = 3,  // Player2
    Role3 = 4,  // Player3
}

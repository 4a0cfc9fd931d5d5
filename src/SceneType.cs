public enum SceneType
{
    /// <summary>
    /// Values 0 to 3.
    /// </summary>
    NormalType = 0,//Normaltype
    LenrnType = 1, //Lenrntype
    ActivityType = 2,//Lenrntype
    MissionType=3,//炼成Lenrntype
}

/*
 * Input for a level and experience gain animation, built by MaidInfo.GetLevelExpAnimData.
 */
using UnityEngine;
using CodeTitans.JSon;

[JSonSerializable]
public class LevelExpAnimData
{
    [JSonMember]
    public int initLevel;
    [JSonMember]
    public int initExp;
    [JSonMember]
    public int[] nextLevelExpArray;
    [JSonMember]
    public int gainedExp;
}

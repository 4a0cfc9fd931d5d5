/*
 * JSON wrapper whose PVP entity list stays empty when absent.
 */
using UnityEngine;
using CodeTitans.JSon;

[JSonSerializable]
public class PVPEntityResponse
{
    [JSonMember(SuppressThrowWhenMissing=true)]
    public PVPEntity[] pvpEntities = new PVPEntity[0];
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the four avatars of the create-role stage (avatar i starts in slot i) and puts them
/// back on their slots after they have turned.
/// </summary>
public class RoleFactory
{
    private static RoleFactory mInstance;

    private static readonly Vector3[] SLOT_POS = {
        new Vector3(0f, 0f, 0f), new Vector3(240f, 40f, 10f), new Vector3(0f, 80f, 20f), new Vector3(-240f, 40f, 10f),
    };

    public List<RoleController> mRoles = new List<RoleController>();

    public static RoleFactory Instance()
    {
        if (mInstance == null) {
            mInstance = new RoleFactory();
        }
        return mInstance;
    }

    public void Init(Transform root)
    {
        mRoles.Clear();
        for (int i = 1; i <= 4; i++) {
            GameObject go = new GameObject("Role" + i);
            go.transform.parent = root;
            go.AddComponent<UISprite>();
            RoleController rc = go.AddComponent<RoleController>();
            rc.CurrentPosIndex = i;
            rc.LightOrDark(i == 1);
            rc.DoSelect(i == 1);
            mRoles.Add(rc);
        }
        ResetRoles();
    }

    public void ResetRoles()
    {
        foreach (RoleController rc in mRoles) {
            rc.transform.localPosition = SLOT_POS[rc.CurrentPosIndex - 1];
        }
    }
}

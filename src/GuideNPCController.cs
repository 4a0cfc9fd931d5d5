using UnityEngine;

/// <summary>
/// The NPC of the "Prefabs/GuideNPC" prefab, set up from a GuideNPC: name, photo (a maid's from
/// Maid512, else from NPC512), facing and dialogue frame side; it starts silent.
/// </summary>
public class GuideNPCController : NPCController
{
    public void InitWithGuideNPC(GuideNPC npc)
    {
        m_id = npc.nId;
        m_lbName.text = Localization.instance.Get(npc.Name);
        if (npc.mIsMaid) {
            Singleton<CKResCache>.ins.LoadMaid512(npc.Photo, res => m_photo.mainTexture = res.m_obj as Texture);
        } else {
            UINPCIcon512.SetTexture(m_photo, npc.Photo);
        }
        m_photo.alpha = 0f;
        ChangeToward(npc.toward);
        ChangeContentDirection(npc.mDialogueFrameToward != 2);
        m_lbContent.gameObject.SetActive(false);
    }
}

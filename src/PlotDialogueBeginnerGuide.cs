using System;
using UnityEngine;

/// <summary>
/// Plays a plot section of the beginner guide (the BeginnerGuidePlot tables) in MenuPlot. Each
/// line brings on the NPCs it names and sends the others off, and its speakers type the line out.
/// A tap shows the whole line, the next tap goes on; after the last line the NPCs leave, the menu
/// hides and onEnd runs.
/// </summary>
public class PlotDialogueBeginnerGuide
{
    private SectionInfoConf m_section;
    private int m_line;
    private Action m_onEnd;

    public void Show(int id, Action onEnd)
    {
        m_section = StaticConfigure.ins.sections.Find(x => x.SectionId == id);
        m_line = 0;
        m_onEnd = onEnd;
        Singleton<MenuPlot>.ins.Show(true);
        GameObject stage = Singleton<MenuPlot>.ins.Controller.gameObject;
        NPCFactory.Instance().Init(stage.transform);
        BackgroundTransform.Instance().Translate(m_section.Background);
        UIEventListener.Get(stage).onClick = go => OnClick();
        ShowLine();
    }

    private void ShowLine()
    {
        SectionContentConf content = StaticConfigure.ins.sectionContents.Find(x => x.SectionId == m_section.SectionId && x.ContentId == m_section.StartContentId + m_line);
        NPCFactory factory = NPCFactory.Instance();
        factory.QuitDisplayNPC(factory.GetNPCSIdAccNPCSIdString(content.NPCId));
        NPCController[] npcs = factory.GetNPCSControllerAccNPCSIdString(content.NPCId, factory.GetNPCSIdAccNPCSIdString(content.NPCPositionIndex),
            factory.GetNPCSIdAccNPCSIdString(content.NPCTowardFlag), factory.GetNPCSIdAccNPCSIdString(content.DialogueFrameTowardFlag), factory.GetNPCSIdAccNPCSIdString(content.NPCNameFlag));
        foreach (NPCController npc in npcs)
        {
            if (!factory.AllDisplayNPC.Contains(npc))
            {
                factory.AddToDisplayNPC(npc);
                npc.AppearOrQuit(false);
            }
        }
        factory.ChangeDisplayNPCState(factory.GetNPCSIdAccNPCSIdString(content.ParticipateNPCId));
        foreach (NPCController npc in factory.TalkingNPCs)
        {
            npc.Talk(Localization.instance.Get(content.Content));
        }
        factory.ChangeTalkingNPCZValue();
    }

    private void OnClick()
    {
        bool typing = false;
        foreach (NPCController npc in NPCFactory.Instance().TalkingNPCs)
        {
            ContentAppear content = npc.m_lbContent.GetComponent<ContentAppear>();
            if (content.LoopFlag)
            {
                content.EndAppear();
                typing = true;
            }
        }
        if (typing)
        {
            return;
        }
        if (++m_line < m_section.ContentCount)
        {
            ShowLine();
            return;
        }
        NPCFactory.Instance().QuitDisplayNPC(new int[0]);
        UIEventListener.Get(Singleton<MenuPlot>.ins.Controller.gameObject).onClick = null;
        Singleton<MenuPlot>.ins.Hide();
        if (m_onEnd != null)
        {
            m_onEnd();
        }
    }
}

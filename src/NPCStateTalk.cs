/*
 * Talk state for an NPC state machine; every handler is empty and OnMessage returns false.
 */
using UnityEngine;

public class NPCStateTalk : State<NPCController>
{
    public NPCStateTalk(){}
	
    public override void Enter(NPCController pNPCController) {}
    public override void Execute(NPCController pNPCController) {}
    public override void Exit(NPCController pNPCController) { }
    public override bool OnMessage(NPCController pNPCController, Telegraph telegraph) { return false; }
	
	private void Update(){}
}

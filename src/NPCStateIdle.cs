/*
 * Idle state for an NPC state machine; every handler is empty and OnMessage never handles a
 * message.
 */
using UnityEngine;

public class NPCStateIdle : State<NPCController>
{
	public NPCStateIdle(){}
	
    public override void Enter(NPCController pNPCController) {}
    public override void Execute(NPCController pNPCController) {}
    public override void Exit(NPCController pNPCController) { }
    public override bool OnMessage(NPCController pNPCController, Telegraph telegraph) { return false; }
	
	private void Update(){}
}

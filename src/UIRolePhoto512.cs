/*
 * Builds a texture name from the expression's char and the role index, then applies it.
 */
using UnityEngine;

public class UIRolePhoto512
{
	public static void SetTexture(UITexture texture,int role_index,NPCExpression expression)
	{
		string npc_name = "npc_player_"+(char)expression+"_"+role_index;
		UINPCIcon512.SetTexture(texture,npc_name);
	}
}

/*
 * Builds each game state from its type, makes it current, logs its name and runs its OnEnter; the
 * previous state is dropped with no exit call.
 */
using System;
using UnityEngine;

//*************************************************************************
/// <summary>
/// Holds the current game state and switches between states.
/// </summary>
//*************************************************************************
public class GameStateManager : MonoSingleton<GameStateManager>
{
    private GameState m_curState = null;

    public GameState CurState
    {
        get { return m_curState; }
    }

    public void ChangeToState(Type stateType)
    {
        m_curState = Activator.CreateInstance(stateType) as GameState;
        Debug.Log("Enter game state " + stateType.Name);
        // m_curState is set before OnEnter, so a state that changes state inside OnEnter, as
        // GS_Tutorial does, leaves the newer state current.
        m_curState.OnEnter();
    }
}

using UnityEngine;

/// <summary>
/// Data of the game's stages, set up when the lobby opens. Nothing in the game reads it yet, so
/// Init has nothing to load.
/// </summary>
public class GameStageData : MonoSingleton<GameStageData>
{
    public void Init()
    {
    }
}

/// <summary>
/// Audio kinds numbered from 0: background music, sound effects and voice.
/// </summary>
public enum E_AudioType
{
    BGM = 0,
    SFX,
    VOX,
}

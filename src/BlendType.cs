/// <summary>
/// Blend mode codes 0 to 3: CutOff, AlphaBlend, Mutil2X and One.
/// </summary>
public enum BlendType
{
    CutOff           = 0,
    AlphaBlend       = 1,
    Mutil2X          = 2,
    One 	         = 3,
}

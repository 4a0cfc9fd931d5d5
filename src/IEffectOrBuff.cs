/// <summary>
/// Common data for an effect or buff: an id, a target, two counts and four float parameters.
/// </summary>
public interface IEffectOrBuff
{
    int id { get; set; }
    int target { get; set; }
    int number { get; set; }
    int number2 { get; set; }
    float paramA { get; set; }
    float paramB { get; set; }
    float paramX { get; set; }
    float paramY { get; set; }
}

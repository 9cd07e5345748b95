/// <summary>
/// Three coin layouts valued 0 to 2: ParabolicCurve_V, ParabolicCurve_H and Line.
/// </summary>
public enum CoinGeneratorType
{
    ParabolicCurve_V,
    ParabolicCurve_H,
    Line,
}

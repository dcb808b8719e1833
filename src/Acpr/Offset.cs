namespace BriroDor.Measurements.Acpr;

/// <summary>
/// The six offset channels of an ACP measurement, A nearest to the carrier. The value is the
/// index into the per-offset parameter arrays and maps to a letter by adding it to 'A', so the
/// members run from 0 without gaps.
/// </summary>
public enum Offset
{
    A = 0,
    B = 1,
    C = 2,
    D = 3,
    E = 4,
    F = 5,
}

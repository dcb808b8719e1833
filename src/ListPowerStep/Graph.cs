namespace BriroDor.Measurements.Common;

/// <summary>
/// Imported by ListPowerStep/GsmListPowerStep.cs under a name that none of its code uses; no
/// member is called.
/// </summary>
public class Graph
{
}

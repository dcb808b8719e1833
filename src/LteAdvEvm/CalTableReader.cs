namespace BriroDor.Measurements.LteAdvCommon;

/// <summary>
/// Imported by LteAdvEvm/TraceDataHelper.20.cs under a name that none of its code uses; no
/// member is called.
/// </summary>
public class CalTableReader
{
}

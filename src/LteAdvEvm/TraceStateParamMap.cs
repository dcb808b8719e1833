namespace BriroDor.Measurements.LteAdvEvm;

/// <summary>
/// Imported by LteAdvEvm/TraceDataHelper.17.cs under a name that none of its code uses; no
/// member is called.
/// </summary>
public class TraceStateParamMap
{
}

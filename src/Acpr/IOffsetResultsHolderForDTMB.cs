namespace BriroDor.Measurements;

/// <summary>
/// The DTMB offset results of an ACP measurement, as the results holder keeps them; no member
/// is read through it.
/// </summary>
public interface IOffsetResultsHolderForDTMB
{
}

namespace BriroDor.Measurements.CodeDomainWcdma;

/// <summary>
/// Message codes; the W-CDMA code domain group is imported under an alias that no code uses.
/// </summary>
public class MessageCode
{
    // The SCPI errors posted when an action cannot run in the present state and when a folder cannot be made.
    public const global::Keysight.Ccl.Api.ScpiStatusNumber NotSupported = global::Keysight.Ccl.Api.ScpiStatusNumber.ExecutionError;
    public const global::Keysight.Ccl.Api.ScpiStatusNumber DirNotFoundErr = global::Keysight.Ccl.Api.ScpiStatusNumber.FILE_NAME_NOT_FOUND;

    public static class CodeDomainWcdma
    {
    }
}

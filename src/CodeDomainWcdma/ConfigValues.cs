namespace BriroDor.Measurements.VSA;

/// <summary>
/// Configuration value sets of the VSA engine that the W-CDMA code domain measurement imports
/// under aliases that no code of it uses.
/// </summary>
public class ConfigValues
{
    public enum WXvalue
    {
    }

    public enum X2value
    {
    }

    public enum Bvalue
    {
    }

    public enum LTEvalue
    {
    }
}

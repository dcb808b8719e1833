namespace BriroDor.Measurements.LteAdvEvm;

/// <summary>
/// The configuration dialogs of the LTE-Advanced modulation analysis, imported by the measurement
/// under aliases that no code of it uses.
/// </summary>
public class LteAdvConfig
{
    public class LteAdvCommonDialog
    {
    }

    public class LteAdvDemodDialog
    {
    }
}

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Data dictionary keys of the MSR carrier radio format settings.
    /// </summary>
    public static class MsrRadioFormatKeyConstants
    {
        public const string CarrierRadioFormat = "CarrierRadioFormat";
    }
}

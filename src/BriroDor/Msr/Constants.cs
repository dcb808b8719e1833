namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Constants shared by the MSR measurements.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Data dictionary keys of the MSR carrier settings.
        /// </summary>
        public static class Name
        {
            public const string MsrRFBW = "MsrRFBW";
            public const string CarrierAllocation = "CarrierAllocation";
            public const string AllocationBreakPoint = "AllocationBreakPoint";
            public const string NonContiguousMeasRegion = "InterferenceRegion";
        }
    }
}

namespace BriroDor.Measurements
{
    /// <summary>
    /// Names shared by the EMI measurements.
    /// </summary>
    public static class EMI
    {
        /// <summary>
        /// Data dictionary keys, which also name the dependency infos registered for them.
        /// </summary>
        public static class Names
        {
            public const string PerMHzState = "PerMHzState";
        }
    }
}

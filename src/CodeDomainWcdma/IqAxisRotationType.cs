namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// I/Q axis rotation
    /// </summary>
    public enum IqAxisRotationType
    {
        /// <summary>0 degrees</summary>
        ZERO = 0,
        /// <summary>+45 degrees</summary>
        PLUS45 = 1,
        /// <summary>+90 degrees</summary>
        PLUS90 = 2,
        /// <summary>+135 degrees</summary>
        PLUS135 = 3,
        /// <summary>+180 degrees</summary>
        PLUS180 = 4,
        /// <summary>-135 degrees</summary>
        MINUS135 = 5,
        /// <summary>-90 degrees</summary>
        MINUS90 = 6,
        /// <summary>-45 degrees</summary>
        MINUS45 = 7
    }
}

namespace BriroDor.Measurements.Lte.FddScp
{
    /// <summary>
    /// Values start at 1; each choice's pA includes a 6 dB power offset.
    /// </summary>
    public enum PDSCHCellSpecificRatio
    {
        /// <summary>
        /// pB = 1 or 5;pA value is including 6dB power offset
        /// </summary>
        pB_pA_1 = 1,
        /// <summary>
        /// P_B = 0;pA value is including 6dB power offset
        /// </summary>
        P_B_0 = 2,
        /// <summary>
        /// P_B = 1;pA value is including 6dB power offset
        /// </summary>
        P_B_1 = 3,
        /// <summary>
        /// P_B = 2;pA value is including 6dB power offset
        /// </summary>
        P_B_2 = 4,
        /// <summary>
        /// P_B = 3;pA value is including 6dB power offset
        /// </summary>
        P_B_3 = 5
    }

    /// <summary>
    /// The value is a list position, not the subframe count: FourSubframes is 3.
    /// </summary>
    public enum PRSNumOfConsecutiveDLSubframesType
    {
        OneSubframe = 1,
        TwoSubframes,
        FourSubframes,
        SixSubframes
    }

    /// <summary>
    /// Starts at 1 here but at 0 in the time-division enum of the same name, so the two must not be
    /// cast into each other.
    /// </summary>
    public enum PhichDuration
    {
        /// <summary>
        /// (DCI Format is 0/0A/0B/1A/1B/1C/1D/2/2A/2B/3/3A)
        /// </summary>
        Normal = 1,
        /// <summary>
        /// (DCI Format is 7/10)
        /// </summary>
        Extended
    }

    /// <summary>
    /// The Ng factor for PHICH allocation, from 1/6 up to 2; it starts at 1 here and at 0 in the
    /// time-division enum.
    /// </summary>
    public enum PhichAllocation
    {
        Alloc1_6 = 1,
        Alloc1_2,
        Alloc1,
        Alloc2
    }

    /// <summary>
    /// Starts at 1 here and at 0 in the time-division enum; AllPort sends on every port.
    /// </summary>
    public enum SSTransmitAntennaPort
    {
        Port0 = 1,
        Port1,
        Port2,
        Port3,
        AllPort
    }
}

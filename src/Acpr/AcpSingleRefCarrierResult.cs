namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// It contains one single reference carrier result using in WCDMA and LTE ACP measurement.
    /// </summary>
    public class AcpSingleRefCarrierResult : IAcpSingleRefCarrierResult
    {
        /// <summary>
        /// Marks the result as unusable by storing the caller's sentinel in both power values and
        /// -1 as the index, so no carrier index can be mistaken for a valid reference.
        /// </summary>
        public void SetInvalid(double invalidValue)
        {
            RefPowerInDBm = invalidValue;
            RefPsd = invalidValue;
            RefIndex = -1;
        }

        /// <summary>
        /// Reference carrier power in dBm.
        /// </summary>
        public double RefPowerInDBm { get; set; }

        /// <summary>
        /// Reference carrier PSD.
        /// </summary>
        public double RefPsd { get; set; }

        /// <summary>
        /// Reference carrier index.
        /// </summary>
        public int RefIndex { get; set; }
    }
}

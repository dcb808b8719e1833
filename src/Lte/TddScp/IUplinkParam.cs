/*
 * Holds the uplink link settings shared by IBasicUplinkParam and IAdvancedUplinkParam: the PUSCH
 * DFT swap flag and the SR group of bandwidth, configuration, hopping, offset, power and state
 * fields.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IUplinkParam : ILinkParam
    {
        bool PuschDFTswap { get; set; }
        int SRBandwidth { get; set; }
        int SRConfigurationIndex { get; set; }
        int SRBandwidthConfiguration { get; set; }
        int SRHoppingBandwidth { get; set; }
        int SROffset { get; set; }

        int SRnRRC { get; set; }
        int SRnSRS { get; set; }

        HoppingType SRHopping { get; set; }
        bool SRMaxUpPts { get; set; }

        /// <summary>
        /// This is a decimal here but a double on FddScp IUplinkModel.
        /// </summary>
        decimal SRPower { get; set; }
        bool SRState { get; set; }
        int SRSubframeConfiguration { get; set; }

        int[] SRNumOfPrach4 { get; set; }
    }
}

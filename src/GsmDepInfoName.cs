/*
 * Collects string constants naming GSM dependency-info objects, grouped by blank lines into
 * carrier and BTS settings, alpha QPSK entries, modulation schemes, tail bits, pulse-shape
 * filters, the UDef coefficient list and the multi-carrier BTS class. Each value is spelled
 * exactly like its constant name.
 */
namespace BriroDor.Measurements{
    /// <summary>
    /// Holds only constants, so no instance is needed. Because they are plain strings, renaming a
    /// dependency-info class does not update the matching entry here, and the compiler will not
    /// report the mismatch.
    /// </summary>
    public class GsmDepInfoName
    {
        #region DepInfo Names

        /// <summary>
        /// Carrier, timeslot, burst, power control and BTS-level settings; changing the spelling of
        /// any value must be matched wherever that string is compared or looked up.
        /// </summary>
        public const string GsmBtsTypeDepInfo = "GsmBtsTypeDepInfo";
        public const string GsmFreqHoppingStateDepInfo = "GsmFreqHoppingStateDepInfo";
        public const string GsmCarrierTypeDepInfo = "GsmCarrierTypeDepInfo";
        public const string GsmPowerControlLevelAutoDepInfo = "GsmPowerControlLevelAutoDepInfo";
        public const string GsmBurstAlignDepInfo = "GsmBurstAlignDepInfo";
        public const string GsmCarrierBandPassFilterStateDepInfo = "GsmCarrierBandPassFilterStateDepInfo";
        public const string GsmCarrierBandPassFilterStateAutoDepInfo = "GsmCarrierBandPassFilterStateAutoDepInfo";
        public const string GsmRfSyncDelayDepInfo = "GsmRfSyncDelayDepInfo";
        public const string GsmBurstSearchThresholdDepInfo = "GsmBurstSearchThresholdDepInfo";
        public const string GsmTimeSlotDepInfo = "GsmTimeSlotDepInfo";
        public const string GsmTimeSlotStateDepInfo = "GsmTimeSlotStateDepInfo";
        public const string GsmTscDepInfo = "GsmTscDepInfo";
        public const string GsmTscAutoDepInfo = "GsmTscAutoDepInfo";
        public const string GsmNumOfCarriersDepInfo = "GsmNumOfCarriersDepInfo";
        public const string GsmCarrierSpacingStateDepInfo = "GsmCarrierSpacingStateDepInfo";
        public const string GsmCarrierIntervalListDepInfo = "GsmCarrierIntervalListDepInfo";
        public const string GsmCarrierIntervalArrayDepInfo = "GsmCarrierIntervalArrayDepInfo";
        public const string GsmRefCarrierDepInfo = "GsmRefCarrierDepInfo";
        public const string GsmCarrierFreqAllocationDepInfo = "GsmCarrierFreqAllocationDepInfo";
        public const string GsmCarrFreqAllocBreakPointDepInfo = "GsmCarrFreqAllocBreakPointDepInfo";
        public const string GsmCarrFreqAllocSeparationDepInfo = "GsmCarrFreqAllocSeparationDepInfo";
        public const string GsmBtsClassDepInfo = "GsmBtsClassDepInfo";
        public const string GsmCarrierCouplingListDepInfo = "GsmCarrierCouplingListDepInfo";
        public const string GsmCarrierPwrPresentListDepInfo = "GsmCarrierPwrPresentListDepInfo";

        /// <summary>
        /// Names for the alpha QPSK settings, ending with the auto-detect entry.
        /// </summary>
        public const string AlphaOfAlphaQpskDepInfo = "AlphaOfAlphaQpskDepInfo";
        public const string TanAqpskAlphaDepInfo = "TanAqpskAlphaDepInfo";
        public const string AqpskAlphaScpirDepInfo = "AqpskAlphaScpirDepInfo";
        public const string AqpskAutoDetDepInfo = "AqpskAutoDetDepInfo";

        /// <summary>
        /// Modulation scheme names come in pairs, a value entry and its Auto entry, once without a
        /// prefix and once with the Hsr prefix.
        /// </summary>
        public const string ModSchemeDepInfo = "ModSchemeDepInfo";
        public const string ModSchemeAutoDepInfo = "ModSchemeAutoDepInfo";
        public const string ModSchemeHsrDepInfo = "ModSchemeHsrDepInfo";
        public const string ModSchemeHsrAutoDepInfo = "ModSchemeHsrAutoDepInfo";


        /// <summary>
        /// The manual method name, followed by two tail-bit entries each for the Normal 16QAM and
        /// 32QAM variants.
        /// </summary>
        public const string ManualMethodDepInfo = "ManualMethodDepInfo";
        public const string Normal16QamTailBits1DepInfo = "Normal16QamTailBits1DepInfo";
        public const string Normal16QamTailBits2DepInfo = "Normal16QamTailBits2DepInfo";
        public const string Normal32QamTailBits1DepInfo = "Normal32QamTailBits1DepInfo";
        public const string Normal32QamTailBits2DepInfo = "Normal32QamTailBits2DepInfo";

        /// <summary>
        /// Hsr tail-bit names cover QPSK, 16QAM and 32QAM, again with entries 1 and 2 each.
        /// </summary>
        public const string HsrQpskTailBits1DepInfo = "HsrQpskTailBits1DepInfo";
        public const string HsrQpskTailBits2DepInfo = "HsrQpskTailBits2DepInfo";
        public const string Hsr16QamTailBits1DepInfo = "Hsr16QamTailBits1DepInfo";
        public const string Hsr16QamTailBits2DepInfo = "Hsr16QamTailBits2DepInfo";
        public const string Hsr32QamTailBits1DepInfo = "Hsr32QamTailBits1DepInfo";
        public const string Hsr32QamTailBits2DepInfo = "Hsr32QamTailBits2DepInfo";

        /// <summary>
        /// One pulse-shape filter name for the Hsr variant and one for Nsr.
        /// </summary>
        public const string HsrPulseShapeFilterDepInfo = "HsrPulseShapeFilterDepInfo";
        public const string NsrPulseShapeFilterDepInfo = "NsrPulseShapeFilterDepInfo";

        /// <summary>
        /// Single entry for the UDef filter coefficient list used with Nsr.
        /// </summary>
        public const string UDefFilterCoeffsNsrListDepInfo = "UDefFilterCoeffsNsrListDepInfo";

        //multi-carrier bts class
        public const string GsmMCBtsClassDepInfo = "GsmMCBtsClassDepInfo";
        /// <summary>
        /// Matches the class of the same name, which clears MCBtsClassAutoDet when a superior
        /// change drives it.
        /// </summary>
        public const string GsmMCBtsClassAutoDetDepInfo = "GsmMCBtsClassAutoDetDepInfo";
        #endregion DepInfo Names
    }
}

using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.WlanEvm
{
    // Enum definition for un-align byte/measurement result in user information

    public enum UserInfoElementUI
    {
        /// <summary>
        /// Implicit values from 0 follow this order, so each member's position serves as its
        /// numeric value; add new fields at the end to keep existing values.
        /// </summary>
        STAID,         // STA-ID corresponding to each user
        Nsts,          // Number of space-time streams
        TxBeamforming, // TXBF
        /// <summary>
        /// The MCS ranges overlap between standards, for example 0 to 9 for ac and 0 to 11 for ax,
        /// so an MCS value is read together with the standard.
        /// </summary>
        MCS,           // MCS per user  0 to 8 : 11a, 16-259 : 11n, 0-9 :ac, 0-11 :ax
        ModulationFormat, // Modulation
        DCM,              // Dual subcarrier modulation
        Coding,           // FEC coding method
        RuSize,           // Resource unit size per user
        StartSubCarrierIndex,       // Start subcarrier index of the assigned resource unit
        StopSubCarrierIndex,        // Last subcarrier index of the assigned resource unit
        Power,            // Power per user
        Evm,              // EVM per user
        EvmFailStatus,     // Did user pass EVM Limit check or not.
        DataRate,         // Data Rate
        RUIndex,          // Resource unit index
        IQGainImbalance,  // IQ gain imbalance
        IQQuadratureError,// IQ quadrature error
        IQTimingSkewError,// IQ timing skew error
        PowerMax,         // Power Max
        PowerMin          // Power Min
    }
}

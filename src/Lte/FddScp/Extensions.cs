using BriroDor.Vsa;
using BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced;
namespace BriroDor.Measurements.Lte.FddScp
{
    /// <summary>
    /// Lookup and mapping helpers shared by the LTE measurement code.
    /// </summary>
    static class Extensions
    {
        /// <summary>
        /// Get downlink physical channel parameters of PCFICH physical channel.
        /// </summary>
        /// <param name="model">TD-LTE model</param>
        public static IDownlinkPhyChParam GetPcfich(this IBasicDownlinkModel model)
        {
            return GetPhysicalChannel(model, "PCFICH");
        }

        /// <summary>
        /// Get downlink physical channel parameters of PDCCH physical channel.
        /// </summary>
        /// <param name="model">TD-LTE model</param>
        public static IDownlinkPhyChParam GetPdcch(this IBasicDownlinkModel model)
        {
            return GetPhysicalChannel(model, "PDCCH");
        }

        /// <summary>
        /// Get downlink physical channel parameters of PBCH physical channel.
        /// </summary>
        /// <param name="model">TD-LTE model</param>
        public static IDownlinkPhyChParam GetPbch(this IBasicDownlinkModel model)
        {
            return GetPhysicalChannel(model, "PBCH");
        }

        /// <summary>
        /// Get downlink physical channel parameters of PHICH physical channel.
        /// </summary>
        /// <param name="model">TD-LTE model</param>
        public static IDownlinkPhyChParam GetPhich(this IBasicDownlinkModel model)
        {
            return GetPhysicalChannel(model, "PHICH");
        }

        /// <summary>
        /// Returns the first channel in PhyChInternal whose State is true and whose Name matches
        /// exactly (case-sensitive). A channel that is present but switched off gives null, the
        /// same as a missing one, so callers must check for null.
        /// </summary>
        public static IDownlinkPhyChParam GetPhysicalChannel(this IBasicDownlinkModel model, string name)
        {
            foreach (var phyCh in model.PhyChInternal)
            {
                // State is tested first, so a disabled entry never hides a later enabled entry
                // with the same name.
                if (phyCh.State && phyCh.Name == name)
                    return phyCh;
            }
            return null;
        }
        /// <summary>
        /// Get the LTE PUSCH hopping structure
        /// </summary>
        /// <param name="model">device measurement model</param>
        public static LtePUSCHFreqHopping GetPuschFreqHopping(this IBasicUplinkModel model)
        {
            switch (model.PuschFreqHoppingMode)
            {
                case PuschFrequencyHoppingMode.IntraInterSubframe:
                    // Only Type1_P1_4, Type1_M1_4 and Type1_P1_2 map to a Type1 pattern. Every
                    // other type falls through to the Type2 pattern.
                    switch (model.PuschFreqHoppingType)
                    {
                        case PuschFrequencyHoppingType.Type1_P1_4:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF00;
                        case PuschFrequencyHoppingType.Type1_M1_4:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF01;
                        case PuschFrequencyHoppingType.Type1_P1_2:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF10;
                        default:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2IntraInterSF;
                    }
                // InterSubframe shares the default branch, so an unrecognised mode still returns a
                // valid pattern instead of throwing.
                case PuschFrequencyHoppingMode.InterSubframe:
                default:
                    switch (model.PuschFreqHoppingType)
                    {
                        case PuschFrequencyHoppingType.Type1_P1_4:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF00;
                        case PuschFrequencyHoppingType.Type1_M1_4:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF01;
                        case PuschFrequencyHoppingType.Type1_P1_2:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF10;
                        default:
                            return LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2InterSF;
                    }
            }
        }
        /// <summary>
        /// Get LteUplink model if Group Hopping is configured.
        /// </summary>
        /// <param name="model">LTE Uplink measurement model</param>
        public static bool GetGroupHopping(this IUplinkModel model)
        {
            // GroupHopping and SequenceHopping are separate values of one enum, so at most one of
            // these two helpers returns true.
            return model.Hopping == HoppingType.GroupHopping;
        }

        /// <summary>
        /// Get LteUplink model if Sequence Hopping is configured.
        /// </summary>
        /// <param name="model">LTE Uplink measurement model</param>
        public static bool GetSequenceHopping(this IUplinkModel model)
        {
            return model.Hopping == HoppingType.SequenceHopping;
        }

        /// <summary>
        /// Maps modulation to a code: QPSK gives 1, QAM16 gives 2 and QAM64 gives 3. Any other
        /// value also gives 1, the same as QPSK.
        /// </summary>
        public static int GetModType(this IRbParam rbParam)
        {
            switch(rbParam.Modulation)
            {
                case ModulationType.QAM16:
                    return 2;
                case ModulationType.QAM64:
                    return 3;
                case ModulationType.QPSK:
                default:
                    return 1;
            }
        }
        /// <summary>
        /// Matched by exact, case-sensitive name. Unlike GetPhysicalChannel, the channel's State is
        /// not checked.
        /// </summary>
        public static bool IsPusch(this IUplinkPhyChParam phyCh)
        {
            return phyCh.Name == "PUSCH";
        }
        public static bool IsPucch(this IUplinkPhyChParam phyCh)
        {
            return phyCh.Name == "PUCCH";
        }
    }
}

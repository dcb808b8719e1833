/*
 * Derives the "Actual RF Center Frequency" from the multi-carrier settings held in
 * LteAdvEntireCarrierInfo. Adjust picks the downlink or non-downlink rule from the link type and
 * writes the result into the parameter. LteAdvMultiCarrerActualInfoBwDepInfo also uses the public
 * static helpers, so the edge frequencies and per-carrier bandwidths computed here define both the
 * center frequency and the information bandwidth.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.LtePvT
{
   public class LteAdvMultiCarrerActualCFDepInfo : global::Common.DR.DataObjDepInfo
   {
        #region Constructor

        public LteAdvMultiCarrerActualCFDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Actual RF Center Frequency"), _superiors)
        {
            _linkType = data.SafeGet<IEnumParameter>("DemodLTELinkType");
            _currentComponentCarrier = data.SafeGet<IEnumParameter>("Current Component Carrier");
            _centFreq = data.SafeGet<IFrequencyParameter>("Actual RF Center Frequency");
        }

        #endregion

        #region Public operations

        public override void Adjust()
        {
            base.Adjust();
            // Any link type other than DL takes the per-carrier path, which uses the current
            // component carrier's enum value as the list index.
            _centFreq.Value = CalcRFCF(((LteLinkType)_linkType.Value == LteLinkType.DL), (int)_currentComponentCarrier.Value);
        }

        
        /// <summary>
        /// For downlink, the result is the midpoint between the lowest start edge and the highest
        /// stop edge of all carriers whose MeasureOn is set. For example, a 1 GHz reference with
        /// active carriers at offsets of -10 MHz and +10 MHz, both 20 MHz wide, spans 980 MHz to
        /// 1020 MHz and returns 1000 MHz. For other link types, the result is the reference
        /// frequency plus the offset of carrier curCC.
        /// </summary>
        public static double CalcRFCF(bool isDL = true, int curCC = 0)
        {
            if (isDL)
            {
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;
                for (int i = 0; i < LteAdvEntireCarrierInfo.NumberOfCarriers; i++)
                {
                    if (LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn && (GetSingleCarrierStartFreq(i, true) < minValue))
                        minValue = GetSingleCarrierStartFreq(i, true);
                    if (LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn && (GetSingleCarrierStopFreq(i, true) > maxValue))
                        maxValue = GetSingleCarrierStopFreq(i, true);
                }
                // If no carrier has MeasureOn set, the two sentinels stay at double.MaxValue and
                // double.MinValue, and their sum is 0, so this returns 0.
                return (minValue + maxValue) / 2;
            }
            return LteAdvEntireCarrierInfo.CarrierRefFrequency
               + LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[curCC].CarrierFreqOffset;
        }
        
        /// <summary>
        /// Get the current CC start freq for Tx in Adv case
        /// </summary>
        public static double GetSingleCarrierStartFreq(int indexCC, bool isDl)
        {
            return LteAdvEntireCarrierInfo.CarrierRefFrequency
                    + LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexCC].CarrierFreqOffset
                    - LteAdvMultiCarrerActualCFDepInfo.GetSingleCarrierInfoBW(LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexCC].LteBw, isDl) / 2;
        }
        /// <summary>
        /// Get the current CC stop freq for Tx in Adv case
        /// </summary>
        public static double GetSingleCarrierStopFreq(int indexCC, bool isDl)
        {
            return LteAdvEntireCarrierInfo.CarrierRefFrequency
                     + LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexCC].CarrierFreqOffset
           + LteAdvMultiCarrerActualCFDepInfo.GetSingleCarrierInfoBW(LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[indexCC].LteBw, isDl) / 2;
        }

        public static double GetSingleCarrierInfoBW(LteBWType bwType, bool isDl)
        {
            // Pxa instruments use the first table and other families use the second. In the second
            // table, downlink with fewer than two active carriers gets its own figure. For
            // example, 20 MHz gives 20 MHz on Pxa; otherwise it gives 18.015 MHz for a lone
            // downlink carrier, 20 MHz for downlink with two or more active carriers, and 18 MHz
            // for uplink.
            bool isPxa = LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.Pxa;
            bool isCurrentCCLonely = LteAdvEntireCarrierInfo.NumberOfActiveCarriers < 2;
            if (isPxa)
            {
                switch (bwType)
                {
                    case LteBWType.BW_1etp4mhz: return 1.4e6;
                    case LteBWType.BW_3mhz: return 3.0e6;
                    // Every type without its own case in this switch, BW_200khz among them, falls
                    // to 5 MHz.
                    default: return 5.0e6;
                    case LteBWType.BW_10mhz: return 10.0e6;
                    case LteBWType.BW_15mhz: return 15.0e6;
                    case LteBWType.BW_20mhz: return 20.0e6;
                }
            }
            else
            {
                switch (bwType)
                {
                    case LteBWType.BW_1etp4mhz: return isDl ? (isCurrentCCLonely ? 1.095e6 : 1.4e6) : 1.08e6;
                    case LteBWType.BW_3mhz: return isDl ? (isCurrentCCLonely ? 2.715e6 : 3.0e6) : 2.7e6;
                    // Any type not listed here falls to the 5 MHz row: 4.515 MHz for lone
                    // downlink, 5 MHz for downlink with several carriers, and 4.5 MHz otherwise.
                    default: return isDl ? (isCurrentCCLonely ? 4.515e6 : 5.0e6) : 4.5e6;
                    case LteBWType.BW_10mhz: return isDl ? (isCurrentCCLonely ? 9.015e6 : 10.0e6) : 9.0e6;
                    case LteBWType.BW_15mhz: return isDl ? (isCurrentCCLonely ? 13.515e6 : 15.0e6) : 13.5e6;
                    case LteBWType.BW_20mhz: return isDl ? (isCurrentCCLonely ? 18.015e6 : 20.0e6) : 18.0e6;
                    case LteBWType.BW_200khz: return isDl ? (isCurrentCCLonely ? 180000 : 200000) : 180000;
                }
            
            }

            
        }

        #endregion
        #region Private Variables

        private IEnumParameter _linkType;
        private IEnumParameter _currentComponentCarrier;
        private IFrequencyParameter _centFreq;

        /// <summary>
        /// These superiors match the inputs the calculation reads: link type, carrier count,
        /// reference frequency, offsets, the carrier array, bandwidth and current carrier.
        /// </summary>
        private static Type[] _superiors = 
        {   typeof(LinkTypeDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
            typeof(CarrierRefFrequencyDepInfo),
            typeof(ComponentCarrierFreqOffsetDepInfo),
            typeof(MultiCarrierArrayDepInfo),
            typeof(DemodLteBWDepInfo),
            typeof(LteAdvCurrentCCDepInfo)
        };
        #endregion
    }
}

/*
 * Sets the "IQCommon_InfoBw" frequency parameter from the carrier layout, but only while
 * "PvT_IbwAutoMan" is true and the resolve has an instigator. Downlink takes the span from the
 * lowest start edge to the highest stop edge of carriers with MeasureOn set. Other link types take
 * the current carrier's bandwidth using the uplink figures. Edge frequencies and per-carrier
 * widths come from LteAdvMultiCarrerActualCFDepInfo, so this value and the actual center frequency
 * are computed from the same numbers.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.LtePvT
{
    public class LteAdvMultiCarrerActualInfoBwDepInfo : global::Common.DR.DataObjDepInfo
    {
        #region Constructor

        public LteAdvMultiCarrerActualInfoBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("IQCommon_InfoBw"), _superiors)
        {
            _linkType = data.SafeGet<IEnumParameter>("DemodLTELinkType");
            _currentComponentCarrier = data.SafeGet<IEnumParameter>("Current Component Carrier");
            _infoBW = data.SafeGet<IFrequencyParameter>("IQCommon_InfoBw");
            _ibwAutoMan = data.SafeGet<IBooleanParameter>("PvT_IbwAutoMan");
        }

        #endregion

        #region Public operations

        public override void Adjust()
        {
            // Both early returns come before base.Adjust, so in manual mode or without an
            // instigator the base class does no work either.
            if (_dependencyResolver.Instigator == null)
                return;
            if (_ibwAutoMan.Value == false)
                return;

            base.Adjust();
            double curCCBW = CalcRFBW(((LteLinkType)_linkType.Value == LteLinkType.DL), (int)_currentComponentCarrier.Value);
            _infoBW.Value = curCCBW;
            // If the parameter reads back lower than the value just written, it is stepped once
            // with Step(1).
            if (_infoBW.Value < curCCBW)
                _infoBW.Step(1);
        }

        public static double CalcRFBW(bool isDL = true, int curCC = 0)
        {
            if (isDL)
            {
                double minValue = double.MaxValue;
                double maxValue = double.MinValue;
                for (int i = 0; i < LteAdvEntireCarrierInfo.NumberOfCarriers; i++)
                {
                    if (LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn && (LteAdvMultiCarrerActualCFDepInfo.GetSingleCarrierStartFreq(i, true) < minValue))
                        minValue = LteAdvMultiCarrerActualCFDepInfo.GetSingleCarrierStartFreq(i, true);
                    if (LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn && (LteAdvMultiCarrerActualCFDepInfo.GetSingleCarrierStopFreq(i, true) > maxValue))
                        maxValue = LteAdvMultiCarrerActualCFDepInfo.GetSingleCarrierStopFreq(i, true);
                }
                // With two active 20 MHz downlink carriers at -10 MHz and +10 MHz around the
                // reference, this is 1020 MHz minus 980 MHz, or 40 MHz. With no carrier measured,
                // the sentinels give double.MinValue minus double.MaxValue, which is negative
                // infinity.
                return maxValue - minValue;
            }
            // The width is taken with isDl false, so a 20 MHz carrier gives 18 MHz on non-Pxa
            // instruments and 20 MHz on Pxa.
            return LteAdvMultiCarrerActualCFDepInfo.GetSingleCarrierInfoBW(LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[curCC].LteBw, false);
        }
        #endregion
        #region Private Variables
        private IEnumParameter _linkType;
        private IEnumParameter _currentComponentCarrier;
        private IFrequencyParameter _infoBW;
        private IBooleanParameter _ibwAutoMan;


        private static Type[] _superiors =
        {   
            typeof(LinkTypeDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
            typeof(CarrierRefFrequencyDepInfo),
            typeof(ComponentCarrierFreqOffsetDepInfo),
            typeof(MultiCarrierArrayDepInfo),
            typeof(DemodLteBWDepInfo),
            typeof(LteAdvCurrentCCDepInfo),
            typeof(LteAdvPvtIbwAutoDepInfo)
        };
        #endregion
    }

}

/*
 * LTE-Advanced dependency objects that connect component-carrier settings to ACP carrier
 * parameters. Three of them subclass McAcpr bases and supply only superiors and name lookups for
 * NumComponentCarriers, MeasureCarrier and the noise-bandwidth source. Two ParameterArrayDepInfo
 * subclasses copy per-carrier system bandwidth and frequency offset into the BS and MS arrays for
 * the first NumComponentCarriers entries. The last two pass RadioDevice.BTS or RadioDevice.MS to a
 * shared reference-carrier base.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Keysight.SA.Data;
using global::Common.DR;

namespace BriroDor.Measurements.Acpr
{
    public class LteAdvAcprNumOfCarriersDepInfo : McAcprNumOfCarriersDepInfo
    {
        private static Type[] _superiours = {
            typeof(NumberOfComponentCarriersDepInfo),
        };
        /// <summary>
        /// The carrier count is fetched by name on every access rather than cached.
        /// </summary>
        protected override IIntParameter NumComponentCarriers { get { return _data.SafeGet<IIntParameter>("NumComponentCarriers"); } }

        public LteAdvAcprNumOfCarriersDepInfo(IDataDictionary data) : base(data, _superiours) { }
    }

    public class LteAdvAcprCarrierSystemBwDepInfos : ParameterArrayDepInfo
    {
        IIntParameter _numOfCarriers;
        IEnumParameterArray _systemBwArray;

        private static Type[] m_superiours = { 
            typeof(DemodLteBWDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
        };

        /// <summary>
        /// The base receives the BS carrier spacing array as its target, but Adjust also writes the
        /// MS array.
        /// </summary>
        public LteAdvAcprCarrierSystemBwDepInfos(IDataDictionary dict)
            : base(dict.SafeGet("AcpCarrierSpacingArray_BS") as IFrequencyParameterArray, dict, m_superiours)
        {
            _numOfCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            _systemBwArray = dict.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
        }

        /// <summary>
        /// Each array must hold at least NumComponentCarriers entries. Entry i of ModeDemodLTEBW
        /// sets spacing i in both arrays; for example, BW_50 gives 10 MHz. Entries past the carrier
        /// count are left unchanged.
        /// </summary>
        public override void Adjust()
        {
            IFrequencyParameterArray acpBsCarrierSpacingArray = _data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_BS");
            IFrequencyParameterArray acpMsCarrierSpacingArray = _data.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS");
            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                acpBsCarrierSpacingArray[i].Value = ConvertLteBwValue((LteBWType)_systemBwArray[i].Value);
                acpMsCarrierSpacingArray[i].Value = ConvertLteBwValue((LteBWType)_systemBwArray[i].Value);
            }
        }

        /// <summary>
        /// Any value not listed falls to the default label shared with BW_25, giving 5 MHz.
        /// </summary>
        private double ConvertLteBwValue(LteBWType bwType)
        {
            switch(bwType)
            {
                case LteBWType.BW_6:
                    return 1.4E6;
                case LteBWType.BW_15:
                    return 3.0E6;
                default:
                case LteBWType.BW_25:
                    return 5.0E6;
                case LteBWType.BW_50:
                    return 10.0E6;
                case LteBWType.BW_75:
                    return 15.0E6;
                case LteBWType.BW_100:
                    return 20.0E6;
                case LteBWType.BW_2dot5:
                    return 200E3;
            }
        }
    }

    public class LteAdvAcprCarrierMeasureStateDepInfo : McAcprCarrierMeasureStateDepInfo
    {
        private static Type[] _superiours = { 
            typeof(MultiCarrierArrayDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
        };

        /// <summary>
        /// Both properties are looked up by name on every access.
        /// </summary>
        protected override IIntParameter NumComponentCarriers { get { return _data.SafeGet<IIntParameter>("NumComponentCarriers"); } }
        protected override IBooleanParameterArray MeasureCarrier { get { return _data.SafeGet<IBooleanParameterArray>("MeasureCarrier"); } }

        public LteAdvAcprCarrierMeasureStateDepInfo(IDataDictionary data) : base(data, _superiours){ }
    }

    public class LteAdvAcprCarrierFreqOffsetDepInfos : ParameterArrayDepInfo
    {
        IIntParameter _numOfCarriers;
        IFrequencyParameterArray _carrierFreqOffsetArray;

        private static Type[] m_superiours = { 
            typeof(ComponentCarrierFreqOffsetDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
        };

        /// <summary>
        /// The base receives CarrierFreqOffsetArrayBS as its target, while Adjust fills both the BS
        /// and MS offset arrays.
        /// </summary>
        public LteAdvAcprCarrierFreqOffsetDepInfos(IDataDictionary dict)
            : base(dict.SafeGet("CarrierFreqOffsetArrayBS") as IFrequencyParameterArray, dict, m_superiours)
        {
            _numOfCarriers = dict.SafeGet<IIntParameter>("NumComponentCarriers");
            _carrierFreqOffsetArray = dict.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
        }

        /// <summary>
        /// Copies ComponentCarrierFreqOffsetArray entry by entry, so carriers beyond
        /// NumComponentCarriers keep their previous offsets.
        /// </summary>
        public override void Adjust()
        {
            IFrequencyParameterArray carrierFreqOffsetArrayBS = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffsetArrayBS");
            IFrequencyParameterArray carrierFreqOffsetArrayMS = _data.SafeGet<IFrequencyParameterArray>("CarrierFreqOffsetArrayMS");
            for (int i = 0; i < _numOfCarriers.Value; i++)
            {
                carrierFreqOffsetArrayBS[i].Value = _carrierFreqOffsetArray[i].Value;
                carrierFreqOffsetArrayMS[i].Value = _carrierFreqOffsetArray[i].Value;
            }
        }
    }

    public class LteAdvAcprCarrierMeasNoiseBwDepInfos : McAcprCarrierMeasNoiseBwDepInfo
    {
        /// <summary>
        /// Superiors are given by name, so the five AcpMeasurementNoiseBwDepInfo strings do not
        /// follow class renames.
        /// </summary>
        private static string[] _superiours = new string[] {
            "AcpMeasurementNoiseBwDepInfo0",
            "AcpMeasurementNoiseBwDepInfo1",
            "AcpMeasurementNoiseBwDepInfo2",
            "AcpMeasurementNoiseBwDepInfo3",
            "AcpMeasurementNoiseBwDepInfo4",
            typeof(NumberOfComponentCarriersDepInfo).Name
        };

        protected override IIntParameter NumComponentCarriers { get { return _data.SafeGet<IIntParameter>("NumComponentCarriers"); } }

        public LteAdvAcprCarrierMeasNoiseBwDepInfos(IDataDictionary data) : base(data, _superiours) { }

        /// <summary>
        /// parameterSetIndex chooses a parameter-set name from LteAdvPowerMeasParamSet, and
        /// radioDevice indexes that set's "ACP Measurement Noise BW" array. The entry must be a
        /// DataDictionary, because the as-cast otherwise yields null.
        /// </summary>
        protected override double GetAcpMeasurementNoiseBW(int parameterSetIndex, int radioDevice)
        {
            var paramSet = _data[LteAdvNameStrings.LteAdvPowerMeasParamSet[parameterSetIndex]] as DataDictionary;
            return paramSet.SafeGet<IFrequencyParameterArray>("ACP Measurement Noise BW")[radioDevice].Value;
        }
    }

    /// <summary>
    /// BS variant: it depends on ReferenceCarrierFrequencyDepInfo_BS and passes RadioDevice.BTS to
    /// the base.
    /// </summary>
    public class LteAdvAcprBWCCRefCarrierBSDepInfos : McAcprBWCCRefCarrierDepInfoBase
    {
        private static Type[] _superiours = { 
            typeof(ReferenceCarrierFrequencyDepInfo_BS),
        };
        public LteAdvAcprBWCCRefCarrierBSDepInfos(IDataDictionary dict)
            : base(dict, _superiours, RadioDevice.BTS) { }
    }

    /// <summary>
    /// MS variant: it depends on ReferenceCarrierFrequencyDepInfo_MS and passes RadioDevice.MS to
    /// the base.
    /// </summary>
    public class LteAdvAcprBWCCRefCarrierMSDepInfos : McAcprBWCCRefCarrierDepInfoBase
    {
        private static Type[] _superiours = { 
            typeof(ReferenceCarrierFrequencyDepInfo_MS),
        };
        public LteAdvAcprBWCCRefCarrierMSDepInfos(IDataDictionary dict)
            : base(dict, _superiours, RadioDevice.MS) { }
    }
}

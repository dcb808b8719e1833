/*
 * Derives the RBW filter type of each SEM offset from the RBW shape setting and the offset's own
 * frequency and bandwidth parameters. All three nodes follow one pattern. The constructor captures
 * the parameters that feed the decision, and the superior names decide which changes re-run
 * Adjust. Adjust passes the current values to a SemUtilities helper and writes the result into the
 * wrapped enum parameter. The first node also carries an MSR flag, the Mc variant omits it, and
 * the MSR inner node looks up its own parameters and superiors by BTS/MS side and offset index.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Each instance handles one offset. The caller supplies both the input parameters and the
    /// superior names, and those names decide which changes re-run Adjust.
    /// </summary>
    public class OffsetRbwFilterTypeDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_channelIBW;
        private IFrequencyParameter m_channelSpan;
        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_offsetRbw;
        private IIntParameter m_measBw;
        private IEnumParameter m_offsetFrequencyDefinition;
        private IBooleanParameter m_rbwFilterAutoSenseToGaussian;
        /// <summary>
        /// Forwarded unchanged to GetOffsetFilterType and fixed for the lifetime of the node.
        /// </summary>
        private readonly bool m_isMSR;

        public OffsetRbwFilterTypeDepInfo(IEnumParameter offsetFilterType, IFrequencyParameter channelIBW, IFrequencyParameter channelSpan, IFrequencyParameter startFrequency, IFrequencyParameter offsetRbw, IIntParameter measBw, IEnumParameter offsetFrequencyDefinition, bool isMSR, IDataDictionary dic, string[] superiors, string name)
            : base(offsetFilterType, dic, superiors, name) //parameters which can change the filter
        {
            m_channelIBW = channelIBW;
            m_channelSpan = channelSpan;
            m_startFrequency = startFrequency;
            m_offsetRbw = offsetRbw;
            m_measBw = measBw;
            m_offsetFrequencyDefinition = offsetFrequencyDefinition;

            // The auto-sense-to-Gaussian flag is read from the dictionary rather than passed in,
            // so every offset node reads the same parameter.
            m_rbwFilterAutoSenseToGaussian = _data.SafeGet<IBooleanParameter>("OffsetResolutionBWFilterTypeAutoSenseToGaussian");

            m_isMSR = isMSR;
        }



        public override void Adjust()
        {
            IEnumParameter externalObj = _externalObj as IEnumParameter;
            // Fails at once if the wrapped object is not an enum parameter.
            if (externalObj == null)
                throw new NullReferenceException("ExternalObj, OffsetFilterType, is null");

            // SemRbwShape is fetched from the dictionary on each call rather than cached, while
            // the other inputs come from the captured parameters. The two enum values are cast to
            // SemFilterType and OffsetFreqDefineType for the helper.
            externalObj.Value = SemUtilities.GetOffsetFilterType(
                (SemFilterType)_data.SafeGet<IEnumParameter>("SemRbwShape").Value,
                (OffsetFreqDefineType)m_offsetFrequencyDefinition.Value, m_startFrequency.Value,
                m_channelSpan.Value, m_channelIBW.Value, m_measBw.Value,
                m_offsetRbw.Value, m_rbwFilterAutoSenseToGaussian.Value, m_isMSR);
        }
    }


    /// <summary>
    /// Same as OffsetRbwFilterTypeDepInfo but without the MSR flag, and the decision goes to
    /// GetOffsetFilterTypeMc instead.
    /// </summary>
    public class OffsetRbwFilterTypeDepInfoMc : DataObjDepInfo
    {
        private IFrequencyParameter m_channelIBW;
        private IFrequencyParameter m_channelSpan;
        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_offsetRbw;
        private IIntParameter m_measBw;
        private IEnumParameter m_offsetFrequencyDefinition;
        private IBooleanParameter m_rbwFilterAutoSenseToGaussian;

        public OffsetRbwFilterTypeDepInfoMc(IEnumParameter offsetFilterType, IFrequencyParameter channelIBW, IFrequencyParameter channelSpan, IFrequencyParameter startFrequency, IFrequencyParameter offsetRbw, IIntParameter measBw, IEnumParameter offsetFrequencyDefinition, IDataDictionary dic, string[] superiors, string name)
            : base(offsetFilterType, dic, superiors, name) //parameters which can change the filter
        {
            m_channelIBW = channelIBW;
            m_channelSpan = channelSpan;
            m_startFrequency = startFrequency;
            m_offsetRbw = offsetRbw;
            m_measBw = measBw;
            m_offsetFrequencyDefinition = offsetFrequencyDefinition;

            m_rbwFilterAutoSenseToGaussian = _data.SafeGet<IBooleanParameter>("OffsetResolutionBWFilterTypeAutoSenseToGaussian");
        }

        public override void Adjust()
        {
            IEnumParameter externalObj = _externalObj as IEnumParameter;
            if (externalObj == null)
                throw new NullReferenceException("ExternalObj, OffsetFilterType, is null");

            // Arguments follow the same order as in the single-carrier node, minus the final MSR
            // flag.
            externalObj.Value = SemUtilities.GetOffsetFilterTypeMc(
                (SemFilterType)_data.SafeGet<IEnumParameter>("SemRbwShape").Value,
                (OffsetFreqDefineType)m_offsetFrequencyDefinition.Value, m_startFrequency.Value,
                m_channelSpan.Value, m_channelIBW.Value, m_measBw.Value,
                m_offsetRbw.Value, m_rbwFilterAutoSenseToGaussian.Value);
        }
    }


    /// <summary>
    /// Inner-offset node whose wrapped parameter, superiors and inputs are all chosen from BTS or
    /// MS arrays by offsetIndex, so the caller supplies only the side, the index and a name.
    /// </summary>
    public class MsrInnerOffsetRbwFilterTypeDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter _startFrequency;
        private IIntParameter _measBw;
        private IFrequencyParameter _offsetRbw;
        private IEnumParameter _offsetFrequencyDefinition;
        private IBooleanParameter _rbwFilterAutoSenseToGaussian;

        /// <summary>
        /// The wrapped parameter and superiors come from static helpers because they are base
        /// constructor arguments. SetReferenceParams reads _data, so it runs in the body, after the
        /// base constructor.
        /// </summary>
        public MsrInnerOffsetRbwFilterTypeDepInfo(
            IDataDictionary dic,
            bool isBts,
            int offsetIndex,
            string name)
            : base(GetReferenceDataObj(dic, isBts, offsetIndex),
            dic,
            CreateSuperiors(isBts, offsetIndex),
            name)
        {
            SetReferenceParams(isBts, offsetIndex);
        }

        /// <summary>
        /// Picks element offsetIndex from the BTS or MS inner-offset filter type array; this
        /// becomes the parameter that Adjust writes.
        /// </summary>
        private static IParameter GetReferenceDataObj(
            IDataDictionary dic,
            bool isBts,
            int offsetIndex)
        {
            IParameter referenceDataObj;
            if (isBts)
            {
                referenceDataObj = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS")[offsetIndex];
            }
            else
            {
                referenceDataObj = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS")[offsetIndex];
            }

            return referenceDataObj;
        }

        /// <summary>
        /// Both lists hold the same 18 names in the same order; only the start-frequency,
        /// measurement-bandwidth and RBW entries differ by side. The start-frequency and RBW names
        /// carry the index, so BTS index 2 gives InnerOffsetStartFreqDepInfo_BTS2 and
        /// InnerRbwDepInfo_BtsOffset2. The measurement-bandwidth name has no index and is the same
        /// for every offset of a side.
        /// </summary>
        private static string[] CreateSuperiors(bool isBts, int offsetIndex)
        {
            string[] superiors;
            if (isBts)
            {
                superiors = new string[]{
                    typeof(FilterTypeDepInfo).Name,
                    "InnerOffsetStartFreqDepInfo_BTS" + offsetIndex,
                    "InnerOffsetMeasBwDepInfo_BTS",
                    "InnerRbwDepInfo_BtsOffset" + offsetIndex,
                    "InnerOffsetFreqDefineArrayDepInfo",
                    "CarrierRefFreq",
                    "CarrierFreqOffset",
                    "NumOfCarriers",
                    "CarrierAllocation",
                    "AllocationBreakPoint",
                    "CarrierIndex",
                    "MeasureCarrier",
                    "CarrierRadioFormatAndSet",
                    "DemodLTEBW[0]",
                    "DemodLTEBW[1]",
                    "DemodLTEBW[2]",
                    "NonContiguousMeasRegionDepInfo",
                    "OffsetResolutionBWFilterTypeAutoSenseToGaussian"
                };
            }
            else
            {
                superiors = new string[]{
                    typeof(FilterTypeDepInfo).Name,
                    "InnerOffsetStartFreqDepInfo_MS" + offsetIndex,
                    "InnerOffsetMeasBwDepInfo_MS",
                    "InnerRbwDepInfo_MsOffset" + offsetIndex,
                    "InnerOffsetFreqDefineArrayDepInfo",
                    "CarrierRefFreq",
                    "CarrierFreqOffset",
                    "NumOfCarriers",
                    "CarrierAllocation",
                    "AllocationBreakPoint",
                    "CarrierIndex",
                    "MeasureCarrier",
                    "CarrierRadioFormatAndSet",
                    "DemodLTEBW[0]",
                    "DemodLTEBW[1]",
                    "DemodLTEBW[2]",
                    "NonContiguousMeasRegionDepInfo",
                    "OffsetResolutionBWFilterTypeAutoSenseToGaussian"
                };
            }

            return superiors;
        }

        /// <summary>
        /// The frequency-definition array is indexed by side, not by offset: element 0 for BTS and
        /// element 1 for MS, so all offsets on one side share one definition. The other three
        /// inputs are taken at offsetIndex.
        /// </summary>
        private void SetReferenceParams(bool isBts, int offsetIndex)
        {
            if (isBts)
            {
                _startFrequency = _data.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyBTS")[offsetIndex];
                _measBw = _data.SafeGet<IIntParameterArray>("InnerOffsetMeasBWBTS")[offsetIndex];
                _offsetRbw = _data.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWBTS")[offsetIndex];
                _offsetFrequencyDefinition = _data.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[0];
            }
            else
            {
                _startFrequency = _data.SafeGet<IFrequencyParameterArray>("InnerOffsetStartFrequencyMS")[offsetIndex];
                _measBw = _data.SafeGet<IIntParameterArray>("InnerOffsetMeasBWMS")[offsetIndex];
                _offsetRbw = _data.SafeGet<IFrequencyParameterArray>("InnerOffsetResolutionBWMS")[offsetIndex];
                _offsetFrequencyDefinition = _data.SafeGet<IEnumParameterArray>("InnerOffsetFreqDefineArray")[1];
            }

            _rbwFilterAutoSenseToGaussian = _data.SafeGet<IBooleanParameter>("OffsetResolutionBWFilterTypeAutoSenseToGaussian");
        }

        /// <summary>
        /// Same pattern as the other nodes, but the definition is cast to
        /// InnerOffsetFreqDefineType, and no span, IBW or MSR flag is passed.
        /// </summary>
        public override void Adjust()
        {
            var externalObj = _externalObj as IEnumParameter;
            externalObj.Value = SemUtilities.GetOffsetFilterTypeMsrInner(
                (SemFilterType)_data.SafeGet<IEnumParameter>("SemRbwShape").Value,
                (InnerOffsetFreqDefineType)_offsetFrequencyDefinition.Value,
                _startFrequency.Value,
                _measBw.Value,
                _offsetRbw.Value,
                _rbwFilterAutoSenseToGaussian.Value);
        }
    }

}

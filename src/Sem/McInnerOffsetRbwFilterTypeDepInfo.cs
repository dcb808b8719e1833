/*
 * Computes the RBW filter type for one inner offset of a multi-carrier SEM measurement, for either
 * the BTS or the MS device. The constructor picks the filter-type array element for that device
 * and offset as the parameter this object drives. It hands the base class a list of superior
 * names, then caches the start frequency, measurement bandwidth, offset RBW, frequency definition
 * and auto-sense flag it will read. Adjust combines those cached values with the current
 * SemRbwShape through SemUtilities.GetOffsetFilterTypeMcInner and writes the result into the
 * driven parameter.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    public class McInnerOffsetRbwFilterTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Cached by SetReferenceParams from the device-specific array at offsetIndex, so each
        /// instance reads only its own offset's entry.
        /// </summary>
        private IFrequencyParameter _startFrequency;
        private IIntParameter _measBw;
        private IFrequencyParameter _offsetRbw;
        /// <summary>
        /// Unlike the other cached values this is not indexed by offset: element 0 serves BTS and
        /// element 1 serves MS.
        /// </summary>
        private IEnumParameter _offsetFrequencyDefinition;
        private IBooleanParameter _rbwFilterAutoSenseToGaussian;

        public McInnerOffsetRbwFilterTypeDepInfo(IDataDictionary dic, bool isBts, int offsetIndex, string name)
            : base(GetReferenceDataObj(dic, isBts, offsetIndex), dic, CreateSuperiors(isBts, offsetIndex), name)
        {
            // Runs after the base constructor, since it reads parameters through _data;
            // offsetIndex must be a valid index into every per-offset array read here.
            SetReferenceParams(isBts, offsetIndex);
        }

        /// <summary>
        /// Static because it is evaluated inside the base-constructor call, before the instance
        /// exists. Example: isBts false and offsetIndex 3 return element 3 of
        /// InnerOffsetResolutionBWFilterTypeMS.
        /// </summary>
        private static IParameter GetReferenceDataObj(IDataDictionary dic, bool isBts, int offsetIndex)
        {
            IParameter filterParam;
            if (isBts)
            {
                filterParam = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeBTS")[offsetIndex];
            }
            else
            {
                filterParam = dic.SafeGet<IEnumParameterArray>("InnerOffsetResolutionBWFilterTypeMS")[offsetIndex];
            }
            return filterParam;
        }

        /// <summary>
        /// The BTS and MS lists hold the same 19 entries and differ only in the device tag of the
        /// start-frequency, measurement-bandwidth and RBW names. Start frequency and RBW also get
        /// the offset index appended: isBts true with offsetIndex 2 gives
        /// InnerOffsetStartFreqDepInfo_BTS2 and InnerRbwDepInfo_BtsOffset2, while
        /// InnerOffsetMeasBwDepInfo_BTS carries no index.
        /// </summary>
        private static string[] CreateSuperiors(bool isBts, int offsetIndex)
        {
            string[] superiors;

            if (isBts)
            {
                superiors = new string[]
                                {
                                    typeof(FilterTypeDepInfo).Name, 
                                    "InnerOffsetStartFreqDepInfo_BTS" + offsetIndex, 
                                    "InnerOffsetMeasBwDepInfo_BTS", 
                                    "InnerRbwDepInfo_BtsOffset" + offsetIndex, 
                                    "InnerOffsetFreqDefineArrayDepInfo", 
                                    "CarrierRefFreq", 
                                    "ComponentCarrierFreqOffsetArray",
                                    "NumComponentCarriers",
                                    "CarrierAllocation",
                                    "AllocationBreakPoint",
                                    "CarrierIndex",
                                    "MeasureCarrier",
                                    "SemIntegBwDepInfo0",
                                    "SemIntegBwDepInfo1",
                                    "SemIntegBwDepInfo2",
                                    "SemIntegBwDepInfo3",
                                    "SemIntegBwDepInfo4",
                                    "NonContiguousMeasRegionDepInfo",
                                    "OffsetResolutionBWFilterTypeAutoSenseToGaussian"};
            }
            else
            {
                superiors = new string[]
                                {
                                    typeof(FilterTypeDepInfo).Name, 
                                    "InnerOffsetStartFreqDepInfo_MS" + offsetIndex, 
                                    "InnerOffsetMeasBwDepInfo_MS", 
                                    "InnerRbwDepInfo_MsOffset" + offsetIndex, 
                                    "InnerOffsetFreqDefineArrayDepInfo", 
                                    "CarrierRefFreq", 
                                    "ComponentCarrierFreqOffsetArray",
                                    "NumComponentCarriers",
                                    "CarrierAllocation",
                                    "AllocationBreakPoint",
                                    "CarrierIndex",
                                    "MeasureCarrier",
                                    "SemIntegBwDepInfo0",
                                    "SemIntegBwDepInfo1",
                                    "SemIntegBwDepInfo2",
                                    "SemIntegBwDepInfo3",
                                    "SemIntegBwDepInfo4",
                                    "NonContiguousMeasRegionDepInfo",
                                    "OffsetResolutionBWFilterTypeAutoSenseToGaussian"};
            }
            return superiors;
        }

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
            // Shared by both devices and read from a single boolean parameter rather than an
            // array.
            _rbwFilterAutoSenseToGaussian = _data.SafeGet<IBooleanParameter>("OffsetResolutionBWFilterTypeAutoSenseToGaussian");        
        }

        public override void Adjust()
        {
            // SemRbwShape is looked up on every call, while the other five inputs come from the
            // references cached at construction.
            var paramVsaOffsetFilterType = _externalObj as IEnumParameter;
            paramVsaOffsetFilterType.Value = SemUtilities.GetOffsetFilterTypeMcInner(
                (SemFilterType)_data.SafeGet<IEnumParameter>("SemRbwShape").Value,
                (InnerOffsetFreqDefineType)_offsetFrequencyDefinition.Value,
                _startFrequency.Value,
                _measBw.Value,
                _offsetRbw.Value,
                _rbwFilterAutoSenseToGaussian.Value
                );
        }
    }
}

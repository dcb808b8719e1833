using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Measurements.Msr;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Bridges the per-range offset side array and the list parameter used by the SCPI OFFSet:SIDE
    /// command.
    /// </summary>
    public class MsrSpurOffsetSideListDepInfo : global::Common.DR.DataObjDepInfo
    {
        public override void FirstChange()
        {
            Keysight.Ccl.Api.UI.ListValue list = (Keysight.Ccl.Api.UI.ListValue)ExternalObject.Value;

            // The number of ranges displayed on this page is tied to the region
            // of the page the ranges are configured on. Therefore, this 
            // measurement has to do its direct control checking.
            if (list.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgService != null)
                {
                    InstrumentServiceProvider.GetService<IMessageService>().PostErrorMsg(ScpiStatusNumber.UnexpectedNumberOfParameters, "");
                }
                return;
            }

            IEnumParameterArray freqType = _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray");
            IEnumParameterArray offsetSide = _data.SafeGet<IEnumParameterArray>("MsrSpurOffsetSideArray");
            
            // for each entry, if it is not what MsrSpurOffsetSideArray says, then the
            // value has changed. Set FreqType to Offset.
            for (int i = 0; i < list.Length; i++)
            {
                if (!offsetSide[i].Value.Equals(list[i]))
                {
                    freqType[i].Value = FrequencyType.Offset;
                }
            }

            // This is normal measurement code that will transfer the ListValue
            // to the appropriate enum parameter array.
            ParameterUtility.SetListValueToEnumParamArray(list, offsetSide);
            
            // Reading the array back makes the list reflect any values the array changed or
            // rejected.
            Adjust();
        }

        public override void Adjust()
        {
            IEnumParameterArray<OffsetSide> offsetSideArray = _data.SafeGet<IEnumParameterArray<OffsetSide>>("MsrSpurOffsetSideArray");
            ExternalObject.Value = ParameterUtility.GetListValueFromEnumParamArray<OffsetSide>(offsetSideArray);
        }

        public MsrSpurOffsetSideListDepInfo(IDataDictionary dictionary)
            : base(dictionary.SafeGet<IListParameter>("MsrSpurOffsetSideList"), BuildSuperiorsList())
        {
            _data = dictionary;
        }

        /// <summary>
        /// One superior per range, so a change to any range's offset side refreshes the list.
        /// </summary>
        private static string[] BuildSuperiorsList()
        {
            List<string> superiorsList = new List<string>();
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                superiorsList.Add(MsrSpurOffsetSideDepInfo.BuildName(i));
            }
            return superiorsList.ToArray();
        }
    }
}

/*
 * Keeps the SCPI-facing frequency-type list parameter in step with the per-range frequency-type
 * enum array. A write to the list is copied into the array, and Adjust then rebuilds the list from
 * the array.
 */
using System.Collections.Generic;
using System.Linq;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.Msr;

namespace BriroDor.Measurements.SpuriousEmission
{
    public class MsrSpurFrequencyTypeListDepInfo : global::Common.DR.DataObjDepInfo
    {
        public override void FirstChange()
        {
            IEnumParameterArray freqTypeArray = _data.SafeGet<IEnumParameterArray>("MsrSpurFrequencyTypeArray");
            // Copy the incoming list into the array first, so that the Adjust call right after it
            // reads back the values the array actually holds.
            ParameterUtility.SetListValueToEnumParamArray((Keysight.Ccl.Api.UI.ListValue)ExternalObject.Value, freqTypeArray);
            Adjust();
        }

        public override void Adjust()
        {
            IEnumParameterArray<FrequencyType> freqType = _data.SafeGet<IEnumParameterArray<FrequencyType>>("MsrSpurFrequencyTypeArray");
            ExternalObject.Value = ParameterUtility.GetListValueFromEnumParamArray<FrequencyType>(freqType);
        }

        public MsrSpurFrequencyTypeListDepInfo(IDataDictionary dictionary)
            : base(dictionary.SafeGet<IListParameter>("MsrSpurFrequencyTypeList"), BuildSuperiorsList())
        {
            _data = dictionary;
        }

        private static string[] BuildSuperiorsList()
        {
            List<string> superiorsList = new List<string>();
            // Registers one superior per spurious range, named by the per-range frequency-type
            // dependency for indexes 0 through c_NumberOfRanges - 1.
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                superiorsList.Add(MsrSpurFreqTypeDepInfo.BuildName(i));
            }
            return superiorsList.ToArray();
        }
    }
}

/*
 * Mirrors the per-range sweep time mode booleans between a list parameter and a boolean parameter
 * array in the dictionary. FirstChange writes each list entry into the matching array element and
 * then calls Adjust, which rebuilds the whole list from the array. A change arriving through
 * either side therefore ends up in both. Its superiors are the objects named
 * "RangeSweepTimeAutoDepInfo_<i>" for every range index.
 */
using System.Collections.Generic;
using System.Linq;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// DependencyInformation for the RangeSweepTimeMode List.
    /// </summary>
    public class SpurRangeSweepTimeAutoListDepInfo : DataObjDepInfo
    {
        public SpurRangeSweepTimeAutoListDepInfo(IDataDictionary dataDictionary) :
            base(GetRangeSweepTimeModeList(dataDictionary), BuildSuperiorsList())
        {
            // Stored here because the base constructor call above does not receive the dictionary;
            // RangeSweepTimeModeArray looks the array up through it on each access.
            _data = dataDictionary;
        }

        private static IListParameter GetRangeSweepTimeModeList(IDataDictionary dataDictionary)
        {
            return dataDictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeSweepTimeModeList); 
        }

        private static string[] BuildSuperiorsList()
        {
            List<string> superiors = new List<string>();
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                superiors.Add("RangeSweepTimeAutoDepInfo_" + i);
            return superiors.ToArray();
        }

        public override void FirstChange()
        {
            ListValue list = RangeSweepTimeModeList.Value;
            // Iterates over the list's own length, and the cast needs every entry to hold a bool.
            for (int i =0; i<list.Length; i++)
                RangeSweepTimeModeArray[i].Value = (bool)list[i];
            Adjust();
        }

        public override void Adjust()
        {
            // Fixed at c_NumberOfRanges entries, so the list written back always has one entry per
            // range.
            bool[] array = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                array[i] = RangeSweepTimeModeArray[i].Value;
            RangeSweepTimeModeList.Value = new ListValue(array);
        }

        #region Dictionary Parameters
        private IListParameter RangeSweepTimeModeList
        {
            get { return (IListParameter)ExternalObject; }
        }
        private IBooleanParameterArray RangeSweepTimeModeArray
        {
            get { return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeModeArray); }
        }
        #endregion Dictionary Parameters
    }
}

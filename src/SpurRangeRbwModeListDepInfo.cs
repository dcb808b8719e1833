/*
 * Keeps a list parameter of per-range booleans in step with a boolean parameter array that is
 * fetched from the data dictionary by name. FirstChange copies each list entry into the matching
 * array element and then calls Adjust, which rebuilds the whole list from the array, so after
 * either call both sides hold the same values. Its superiors are the per-range mode objects named
 * "RangeRbwModeDepInfo_<i>", one for each range index.
 */
using System.Collections.Generic;
using System.Linq;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// DependencyInformation for the RangeRbwModeList.
    /// </summary>
    public class SpurRangeRbwModeListDepInfo : DataObjDepInfo
    {
        public SpurRangeRbwModeListDepInfo(IDataDictionary dictionary) : 
            base(dictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeResBwModeList), BuildSuperiorsList())
        {
            // The base constructor call above is not given the dictionary, so it is stored here;
            // RangeRbwModeArray looks the array up through it on every access.
            _data = dictionary;
        }

        private static string[] BuildSuperiorsList()
        {
            List<string> superiors = new List<string>();
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                superiors.Add("RangeRbwModeDepInfo_" + i);
            return superiors.ToArray();
        }

        public override void FirstChange()
        {
            ListValue list = RangeRbwModeList.Value;
            // Loops over the list's own length, and the cast needs each list entry to hold a bool.
            for (int i =0; i<list.Length; i++)
                RangeRbwModeArray[i].Value = (bool)list[i];
            Adjust();
        }

        public override void Adjust()
        {
            // Always sized to c_NumberOfRanges, so the rebuilt list has exactly one entry per
            // range whatever length the list had before.
            bool[] array = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
                array[i] = RangeRbwModeArray[i].Value;
            RangeRbwModeList.Value = new ListValue(array);
        }

        #region Dictionary Parameters
        private IListParameter RangeRbwModeList
        {
            get { return (IListParameter)ExternalObject; }
        }
        private IBooleanParameterArray RangeRbwModeArray
        {
            get { return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeResBwModeArray); }
        }
        #endregion Dictionary Parameters
    }
}

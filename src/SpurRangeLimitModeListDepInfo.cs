/*
 * Mirrors the per-range limit mode flags between a list parameter and the boolean array. Writing
 * the list runs FirstChange, which copies each entry into the array and then calls Adjust. Adjust
 * always rebuilds a full-length list from the array. The superiors are given by type rather than
 * by name string, and point at the array object.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Measurements.SpuriousEmission;

using UserInterfaceApi = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements {
    public class SpurRangeLimitModeListDepInfo : DataObjDepInfo {

        public SpurRangeLimitModeListDepInfo(IDataDictionary dataDictionary)
            : base(GetRangeLimitModeList(dataDictionary), dataDictionary, m_superiors) { 	
        }

        private static IListParameter GetRangeLimitModeList(IDataDictionary dataDictionary) {
            return dataDictionary.SafeGet<IListParameter>(SpuriousEmissionNameStrings.RangeLimitModeList);
        }

		public override void FirstChange()
		{
			ListValue value = RangeLimitModeList.Value;
			// A shorter list updates only its first entries. The rest of the array keeps its
			// values, and those values reappear in the list that Adjust writes.
			for (int i = 0; i < value.Length; ++i)
			{
				RangeLimitModeArray[i].Value = (bool)value[i];
			}
			Adjust();
		}

        public override void Adjust() {
            bool[] RangeLimitModeBoolArray = new bool[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                RangeLimitModeBoolArray[i] = RangeLimitModeArray[i].Value;
            }

            RangeLimitModeList.Value = new ListValue((Array)RangeLimitModeBoolArray);
		}

        private IListParameter RangeLimitModeList {
            get {
                return (IListParameter)ExternalObject;
            }
        }

        private IBooleanParameterArray RangeLimitModeArray {
            get {
                return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeLimitModeArray);
            }
        }

        /// <summary>
        /// This static field is initialized before any instance is built, so the constructor's base
        /// call can read it.
        /// </summary>
        static private Type[] m_superiors = new Type[] { typeof(SpurRangeLimitModeArrayDepInfo) };
	}
}

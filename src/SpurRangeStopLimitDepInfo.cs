/*
 * Works like SpurRangeStartLimitDepInfo in the other direction: while a range's limit mode flag is
 * true, its stop limit is set to its start limit. Adjust checks every range and writes only where
 * the flag is set and the values differ, leaving all other ranges independent. It names the start
 * limit and limit mode array objects as superiors by type.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;

using UserInterfaceApi = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements {
    public class SpurRangeStopLimitDepInfo : ParameterArrayDepInfo {

        public SpurRangeStopLimitDepInfo(IDataDictionary dataDictionary)
            : base(GetRangeStopLimitArray(dataDictionary), dataDictionary, m_superiors) { 			
		}

        private static IAmplitudeParameterArray GetRangeStopLimitArray(IDataDictionary dataDictionary) {
            return dataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStopLimitArray);
        }

        public override void Adjust() {
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i) {
                // Example: range 0 with the flag true, start -40 and stop -50 gets stop -40. With
                // the flag false, both values stay as they are.
                if (RangeLimitModeArray[i].Value && RangeStopLimitArray[i].Value != RangeStartLimitArray[i].Value) {
                    RangeStopLimitArray[i].Value = RangeStartLimitArray[i].Value;
                }
            }
        }

        private IAmplitudeParameterArray RangeStopLimitArray {
            get {
                return (IAmplitudeParameterArray)ExternalObject;
            }
        }

        private IAmplitudeParameterArray RangeStartLimitArray {
            get {
                return _data.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStartLimitArray);
            }
        }

        private IBooleanParameterArray RangeLimitModeArray {
            get {
                return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeLimitModeArray);
            }
        }

        static private Type[] m_superiors = new Type[] { typeof(SpurRangeStartLimitDepInfo), typeof(SpurRangeLimitModeArrayDepInfo) };
	}
}

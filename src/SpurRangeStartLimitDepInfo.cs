/*
 * Keeps each range's start limit equal to its stop limit while that range's limit mode flag is
 * true. Adjust walks every range and copies the stop value over the start value only where the
 * flag is set and the two values differ. The object depends on the stop limit and limit mode array
 * objects by type.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;

using UserInterfaceApi = Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements {
    public class SpurRangeStartLimitDepInfo : ParameterArrayDepInfo {

        public SpurRangeStartLimitDepInfo(IDataDictionary dataDictionary)
            : base(GetRangeStartLimitArray(dataDictionary), dataDictionary, m_superiors) { 			
		}

        private static IAmplitudeParameterArray GetRangeStartLimitArray(IDataDictionary dataDictionary) {
            return dataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStartLimitArray);
        }

        public override void Adjust() {
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i) {
                // Ranges whose flag is false keep independent start and stop limits. The
                // inequality check skips the write when the values already match; for example,
                // stop -30 with start -30 leaves start untouched.
                if (RangeLimitModeArray[i].Value && RangeStartLimitArray[i].Value != RangeStopLimitArray[i].Value) {
                    RangeStartLimitArray[i].Value = RangeStopLimitArray[i].Value;
                }
            }
        }

        private IAmplitudeParameterArray RangeStartLimitArray {
            get {
                return (IAmplitudeParameterArray)ExternalObject;
            }
        }

        private IAmplitudeParameterArray RangeStopLimitArray {
            get {
                return _data.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStopLimitArray);
            }
        }

        private IBooleanParameterArray RangeLimitModeArray {
            get {
                return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeLimitModeArray);
            }
        }

        static private Type[] m_superiors = new Type[] { typeof(SpurRangeStopLimitDepInfo), typeof(SpurRangeLimitModeArrayDepInfo) };
	}
}

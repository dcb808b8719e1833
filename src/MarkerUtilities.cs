using System;
using System.Collections.Generic;

using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Helpers for marker Y readout text and for zeroing a delta marker against its reference.
    /// </summary>
    public class MarkerUtilities
    {
        public delegate bool IsDeltaDelegate(IEnumParameterArray markerModeArray, int selectedMkr);
        public delegate void SetDeltaDelegate(IEnumParameterArray markerModeArray, int selectedMkr);

        private static Dictionary<string, string> _stdZeroDeltaKeyMap;

        /// <summary>
        /// Creates a Marker Y string; for a delta marker the unit suffix of the formatted value
        /// is replaced by the matching ratio suffix.
        /// </summary>
        /// <param name="markerY"></param>
        /// <param name="isDeltaMarker"></param>
        /// <returns></returns>
        public static string ConstructMarkerYReadoutString(IAmplitudeParameter markerY, bool isDeltaMarker)
        {
            if (!isDeltaMarker)
            {
                return markerY.FormattedValue;
            }

            string suffixToRemove;           // The suffix element in the old formatted string to be removed from the ordinary delta marker string
            string suffixToBeAdded;          // The suffix element, for new delta marker y readout string, to be added after the stripe of the ordinary delta marker string
            
            // Maps the amplitude unit to the text that is cut from the formatted value and the
            // suffix appended for a delta. dB-type units keep "dB"; linear units become a ratio
            // such as " (V/V)".
            switch (markerY.AmplitudeUnit.Value)
            {
                case AntennaAmplitudeUnit.dBUV:
                case AntennaAmplitudeUnit.dBUVPerM:
                case AntennaAmplitudeUnit.dBCurrentInAmp:
                case AntennaAmplitudeUnit.dBCurrInUAPerM:
                case AntennaAmplitudeUnit.dBFieldInV:
                case AntennaAmplitudeUnit.dBHeInAPerM:
                case AntennaAmplitudeUnit.dBm:
                case AntennaAmplitudeUnit.dBmV:
                case AntennaAmplitudeUnit.dBuW:
                case AntennaAmplitudeUnit.dBPeakMatchedEMF:
                    suffixToRemove = "dB";
                    suffixToBeAdded = "dB";
                    break;
                case AntennaAmplitudeUnit.Ampere:
                    suffixToRemove = "A";
                    suffixToBeAdded = " (V/V)";
                    break;
                case AntennaAmplitudeUnit.Volt:
                case AntennaAmplitudeUnit.Field:
                    suffixToRemove = "V";
                    suffixToBeAdded = " (V/V)";
                    break;
                case AntennaAmplitudeUnit.Watt:
                case AntennaAmplitudeUnit.Power:
                    suffixToRemove = "W";
                    suffixToBeAdded = " (W/W)";
                    break;
                default:
                    AssertUtil.DebugAssert(markerY.AmplitudeUnit.Value + " is not supported");
                    return markerY.FormattedValue;
            }

            string strOriginalY = markerY.FormattedValue;
            // Cuts at the first occurrence of the suffix, so everything after it is dropped too.
            // IndexOf returns -1 when the suffix is missing, and Remove then throws.
            string strNewY = strOriginalY.Remove(strOriginalY.IndexOf(suffixToRemove));
            strNewY += suffixToBeAdded;

            return strNewY;
        }

        public static void ZeroDeltaMarker(IDataDictionary state)
        {
            ZeroDeltaMarker(state, null, null, null);
        }

        private static Dictionary<string, string> StandardZeroDeltaKeyMap
        {
            get
            {
                // The map is built lazily and cached; the standard map maps each key to itself.
                if (_stdZeroDeltaKeyMap != null) return _stdZeroDeltaKeyMap;
                _stdZeroDeltaKeyMap = new Dictionary<string, string>()
                {
                    {"SelectedMarker", "SelectedMarker"},
                    {"MarkerRef", "MarkerRef"},
                    {"MarkerMode", "MarkerMode"},
                    {"MarkerX", "MarkerX"},
                    {"MarkerY", "MarkerY"},
                };
                return _stdZeroDeltaKeyMap;
            }
        }

        /// <summary>
        /// keyMap lets callers whose parameters use other names reuse this routine. Null arguments
        /// fall back to the standard names and to the MarkerMode-based delta test and setter.
        /// </summary>
        public static void ZeroDeltaMarker(IDataDictionary state, Dictionary<string, string> keyMap, IsDeltaDelegate isDelta, SetDeltaDelegate setDelta)
        {
            if (keyMap == null) keyMap = StandardZeroDeltaKeyMap;
            if (isDelta == null) isDelta = new IsDeltaDelegate(IsMarkerModeDelta);
            if (setDelta == null) setDelta = new SetDeltaDelegate(SetMarkerModeDelta);

            // get what the "next" marker number will be, but don't actually set it yet
            // we need to get rid of the delta before calling the change marker handler, which takes care of it
            IIntParameter selMkrParam = state.SafeGet<IIntParameter>(keyMap["SelectedMarker"]);
            IIntParameterArray markerRefParam = state.SafeGet<IIntParameterArray>(keyMap["MarkerRef"]);
            // The selected marker and its reference are 1-based; they are converted to 0-based
            // array indices.
            int selNum = selMkrParam.Value - 1;
            int refNum = markerRefParam[selNum].Value - 1;

            IEnumParameterArray markerModeParam = state.SafeGet<IEnumParameterArray>(keyMap["MarkerMode"]);
            // The marker is switched into delta mode before the values are folded, so the reset
            // applies to a delta marker.
            if (!isDelta(markerModeParam, selNum))
            {
                setDelta(markerModeParam, selNum);
            }

            // first, fix up our Reference and independent variables
            ResetDelta(state.SafeGet<IDoubleParameterArray>(keyMap["MarkerX"]), selNum, refNum);
            // MarkerY is optional: a custom keyMap may leave it out or map it to null to skip Y.
            if(keyMap.ContainsKey("MarkerY") && (keyMap["MarkerY"] != null))
            {
                ResetDelta(state.SafeGet<IDoubleParameterArray>(keyMap["MarkerY"]), selNum, refNum);
            }
            // now, do the normal marker changing, which takes care of the delta case
            ParameterUtility.SetIfNeeded(selMkrParam, selNum + 1);
        }

        private static bool IsMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMkr)
        {
            MarkerMode markerMode =
                (MarkerMode)(object)markerModeArray[selectedMkr].Value;
            return markerMode == MarkerMode.Delta;
        }

        private static void SetMarkerModeDelta(IEnumParameterArray markerModeArray, int selectedMkr)
        {
            markerModeArray[selectedMkr].Value = MarkerMode.Delta;
        }
 
        private static void ResetDelta(IDoubleParameterArray markerValParam, int selNum, int refNum)
        {
            IDoubleParameter selParam = markerValParam[selNum];
            IDoubleParameter refParam = markerValParam[refNum];
            double selVal = selParam.Value;
            refParam.Value += selVal;
            selParam.Value = 0;
        }
    }
}

/*
 * Provides a base dependency for scalar marker settings, plus static helpers that query marker
 * state from the data dictionary. The dependency sets MarkerAllowedFlag when a user first changes
 * its object. The helpers read marker trace, mode and selected-marker values by key, and the array
 * lookups take a zero-based marker position.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class MarkerScalarBaseDepInfo : DataObjDepInfo
    {
        private bool _MarkerAllowedFlag;
        #region Properties
        public bool MarkerAllowedFlag
        {
            get { return _MarkerAllowedFlag; }
            set { _MarkerAllowedFlag = value; }
        }
        #endregion

        #region Construction
        public MarkerScalarBaseDepInfo(IDataObject theObject, IDataDictionary data, Type[] superiorList)
            : base(theObject, data, superiorList)
        {
        }

        #endregion

        public override void FirstChange()
        {
            _MarkerAllowedFlag = true;
        }

    }

    public class MarkerCommon
    {
        /// <summary>
        /// Reads the trace type for one marker and delegates to the enum overload, so index must be
        /// a valid zero-based position in SPEC_MarkerTrace.
        /// </summary>
        public static bool IsTraceSpecOrSpecAvg(IDataDictionary data, int index)
        {
            bool returnVal = false;
            IEnumParameterArray traceObj = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            MarkerTraceType traceType = (MarkerTraceType)traceObj[index].Value;
            returnVal = IsTraceSpecOrSpecAvg(traceType);
            return returnVal;
        }

        public static bool IsTraceSpecOrSpecAvg(MarkerTraceType traceType)
        {
            bool returnVal = false;
            if (traceType == MarkerTraceType.Spectrum || traceType == MarkerTraceType.SpectrumAvg)
            {
                returnVal = true;
            }
            return returnVal;
        }

        /// <summary>
        /// Compares a raw integer against the Spectrum and SpectrumAvg enum values, for callers
        /// holding trace numbers as ints; for example, passing (int)MarkerTraceType.Spectrum
        /// returns true.
        /// </summary>
        public static bool IsTraceSpecOrSpecAvg(int traceNumber)
        {
            bool returnVal = false;
            int traceTypeSpectrum = (int)MarkerTraceType.Spectrum;
            int traceTypeSpectrumAvg = (int)MarkerTraceType.SpectrumAvg;
            if (traceNumber == traceTypeSpectrum || traceNumber == traceTypeSpectrumAvg)
            {
                returnVal = true;
            }
            return returnVal;
        }

        public static bool IsMarkerOn(IDataDictionary data, int indexZero)
        {
            IEnumParameterArray modeObj = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
            eMarkerMode mode = (eMarkerMode)modeObj[indexZero].Value;
            // Any mode other than Off counts as on.
            return (mode != eMarkerMode.Off);
        }

        /// <summary>
        /// Returns the selected marker unchanged as a one-based number; callers needing an array
        /// position subtract one, as GetIndex in the marker index base does.
        /// </summary>
        public static int GetSelectMarkerIndex(IDataDictionary data)
        {
            IIntParameter selectedMarker = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            return selectedMarker.Value;
        }
    }
}

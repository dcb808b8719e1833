/*
 * Reads marker Y values off the analog-demod result traces and supplies lifecycle hooks for the
 * AM, FM, PM and FM stereo measurements. UpdateMarkerYFromTrace routes by demod type to either the
 * stereo routine or the shared AM/FM/PM routine. Both routines map the marker's absolute X to a
 * trace point through the "Metrics" results and fetch Y there. In delta mode they subtract the
 * reference marker's Y. The AF-spectrum unit settings decide whether spectrum values stay in dB or
 * are shown linear, and AF-spectrum deltas are always brought back to dB. The override members
 * save continuous mode in Exit, restore it in SwappedIn, reset state on preset and add FM-only
 * SCPI when the license flag is set.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;
using BriroDor.Measurements.Common;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces17;

using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {
        /// <summary>
        /// Obtain value of Y from trace at requested X and move marker Y to that position,
        /// used after moving/switching marker X and after an a new measurement.
        /// </summary>
        /// <param name="mkrIndex">Index of marker to adjust.</param>
        public void UpdateMarkerYFromTrace(int mkrIndex)
        {
            // Stereo uses its own trace enum, so the marker trace parameter has to be cast
            // differently. Every other demod type goes through the AM/FM/PM routine.
            if (_demodType == DemodType.Stereo)
            {
                // call stereo specific update
                UpdateMarkerYFromTrace_FMStereo(mkrIndex);
            }
            else
            {
                // call ADemod specific update
                UpdateMarkerYFromTrace_ADemod(mkrIndex);
            }

        }

        /// <summary>
        /// ADemod version of UpdateMarkerYFromTrace.
        /// </summary>
        /// <param name="mkrIndex">Index of marker to adjust.</param>
        public void UpdateMarkerYFromTrace_ADemod(int mkrIndex)
        {
            // The result set is fetched from the data dictionary on each call, so the marker
            // always reads the latest measurement.
            MarkerTrace thisTrace = (MarkerTrace)_markerTrace[mkrIndex].Value;

            ADemodResults results = DataDictionary["Metrics"] as ADemodResults;

            // SpectrumPoint turns the absolute X into a fractional point position on this trace,
            // which is rounded to the nearest whole point; for example, 41.6 becomes 42.
            int demodIndex = (int)Math.Round(results.SpectrumPoint(thisTrace, _markerXAbs[mkrIndex].Value));

            int spectrumLength = results.RFSpectrumY.Length;


            // If marker mode is delta, then calculate difference from reference value;
            // delta readout is always in dB, so reference Y is subtracted from marker Y position.
            // else if marker mode is normal, then at new marker X position use X to find Y and set  Y.
            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Delta)
            {
                // _markerRef holds a 1-based marker number, so subtracting 1 gives the array
                // index; reference number 1 points at marker index 0.
                int refIndex = ((int)_markerRef[mkrIndex].Value) - 1;
                int refDemodIndex;
                double thisY, refY, thisAmNoiseY, refAmNoiseY;
                MarkerTrace refTrace;

                // The reference marker's X is mapped through this marker's trace scaling.
                refDemodIndex = (int)Math.Round(results.SpectrumPoint(thisTrace, _markerXAbs[refIndex].Value));

                #region Calculate marker 'this' Y

                // The raw AF-spectrum trace value is in dB. A log display keeps it, and a linear
                // display converts it to a linear amplitude.
                if (thisTrace == MarkerTrace.AfSpectrum)
                {
                    if (IsAfSpectrumTraceInLogScale())
                    {
                        if (_demodType == DemodType.AM)
                        {
                            thisY = results.FetchYFromTrace(thisTrace, demodIndex);
                            // Noise normalization: with an AF RBW of 100 Hz, 10*log10(100) is 20,
                            // so AM_NOISE_OFFSET plus 20 dB is subtracted, but only when the unit
                            // is dBc/Hz.
                            thisAmNoiseY = AM_NOISE_OFFSET + 10 * Math.Log10(_afRbw.Value);

                            if (((AfSpectrumUnitAM)_afSpectrumUnitAm.Value).Equals(AfSpectrumUnitAM.DbcPerHz))
                                thisY = thisY - thisAmNoiseY;
                        }
                        else
                            thisY = results.FetchYFromTrace(thisTrace, demodIndex);
                    }
                    else
                    {
                        // Linear conversion is 10^(y/20); a trace value of 20 becomes 10, and 0
                        // becomes 1.
                        thisY = Math.Pow(10, results.FetchYFromTrace(thisTrace, demodIndex) / 20);
                    }
                }
                else
                {
                    // Traces other than AF spectrum use the fetched value with no unit conversion.
                    thisY = results.FetchYFromTrace(thisTrace, demodIndex);
                }

                #endregion

                #region Calculate marker 'ref' Y

                // A fixed reference supplies the Y already stored on it instead of reading a
                // trace.
                if ((MarkerMode)_markerMode[refIndex].Value == MarkerMode.Fixed)
                {
                    refY = _markerY[refIndex].Value;
                }
                else
                {
                    // A non-fixed reference gets the same dB, linear or noise-normalized handling
                    // as this marker, but based on its own trace.
                    refTrace = (MarkerTrace)((IEnumParameter)_markerTrace[refIndex]).Value;

                    if (refTrace == MarkerTrace.AfSpectrum)
                    {
                        if (IsAfSpectrumTraceInLogScale())
                        {
                            if (_demodType == DemodType.AM)
                            {
                                refY = results.FetchYFromTrace(refTrace, refDemodIndex);

                                refAmNoiseY = AM_NOISE_OFFSET + 10 * Math.Log10(_afRbw.Value);

                                if (((AfSpectrumUnitAM)_afSpectrumUnitAm.Value).Equals(AfSpectrumUnitAM.DbcPerHz))
                                    refY = refY - refAmNoiseY;
                            }
                            else
                                refY = results.FetchYFromTrace(refTrace, refDemodIndex);
                        }
                        else
                        {
                            refY = Math.Pow(10, results.FetchYFromTrace(refTrace, refDemodIndex) / 20);
                        }
                    }
                    else
                    {
                        refY = results.FetchYFromTrace(refTrace, refDemodIndex);

                    }
                }
                #endregion

                // time or frequency or percent, NaN
                if (double.IsNaN(thisY) || double.IsNaN(refY))
                {
                    // If either Y is NaN, the delta is undefined. The marker shows NaN and returns
                    // before either delta flag is touched, so both flags keep their previous
                    // values.
                    _markerY[mkrIndex].Value = double.NaN;
                    return;
                }
                #region log value or linear value

                // The trace enums are re-read for both markers; whether they match, or share an X
                // axis, decides how the difference is formed and which delta flags are set.
                MarkerTrace curTrace = (MarkerTrace)_markerTrace[mkrIndex].Value;
                MarkerTrace refTrace2 = (MarkerTrace)_markerTrace[refIndex].Value;

                if (curTrace == refTrace2)// like 'this' Trace and 'refTrace' are same
                {
                    // Both markers on the same trace share one X axis, so both the X and Y deltas
                    // are valid.
                    _markerXDeltaFlag[mkrIndex].Value = true;
                    _markerYDeltaFlag[mkrIndex].Value = true;
                    if (curTrace == MarkerTrace.AfSpectrum)
                    {
                        if (IsAfSpectrumTraceInLogScale())
                        {
                            _markerY[mkrIndex].Value = thisY - refY;
                            return;
                        }
                        // Linear values are turned back into dB before subtracting, so the readout
                        // stays in dB; thisY 10 and refY 1 give 20 - 0 = 20 dB.
                        _markerY[mkrIndex].Value = Math.Log10(thisY) * 20 - (Math.Log10(refY) * 20);
                        return;
                    }
                    _markerY[mkrIndex].Value = thisY - refY;
                    return;
                }

                else if (this.DemodType == DemodType.FM)
                {
                    // Check if this marker and ref marker are on RF Env and Demod Raw, as there is 
                    // no meaningful Y for this marker and ref marker are on different x-axis
                    if ((curTrace == MarkerTrace.RfEnvelope && refTrace2 == MarkerTrace.DemodRaw)
                        || (curTrace == MarkerTrace.DemodRaw && refTrace2 == MarkerTrace.RfEnvelope))
                    {
                        // For FM, pairing an RF envelope with raw demod keeps the X delta but has
                        // no Y delta, so Y is NaN.
                        _markerXDeltaFlag[mkrIndex].Value = true;
                        _markerYDeltaFlag[mkrIndex].Value = false;
                        _markerY[mkrIndex].Value = double.NaN;
                    }
                    else
                    {
                        // Different traces qualify only when IsXAxisInSameUnit accepts the pair.
                        // The dB or linear handling then matches the same-trace case.
                        if (IsXAxisInSameUnit(curTrace, refTrace2))// like 'this' maker and 'ref' marker are on "Time" X-axis 
                        {
                            _markerXDeltaFlag[mkrIndex].Value = true;
                            _markerYDeltaFlag[mkrIndex].Value = true;

                            if (curTrace == MarkerTrace.AfSpectrum)
                                if (IsAfSpectrumTraceInLogScale())
                                    _markerY[mkrIndex].Value = thisY - refY;
                                else
                                    _markerY[mkrIndex].Value = Math.Log10(thisY) * 20 - (Math.Log10(refY) * 20);
                            else
                                _markerY[mkrIndex].Value = thisY - refY;
                        }
                        else
                        {
                            // Traces on unrelated X axes get neither delta, and Y becomes NaN.
                            _markerXDeltaFlag[mkrIndex].Value = false;
                            _markerYDeltaFlag[mkrIndex].Value = false;
                            _markerY[mkrIndex].Value = double.NaN;
                        }
                    }
                }
                else
                {
                    // Non-FM types use the same shared-axis test but without the
                    // RF-envelope/raw-demod special case.
                    if (IsXAxisInSameUnit(curTrace, refTrace2))// like 'this' maker and 'ref' marker are on "Time" X-axis 
                    {
                        _markerXDeltaFlag[mkrIndex].Value = true;
                        _markerYDeltaFlag[mkrIndex].Value = true;

                        if (curTrace == MarkerTrace.AfSpectrum)
                            if (IsAfSpectrumTraceInLogScale())
                                _markerY[mkrIndex].Value = thisY - refY;
                            else
                                _markerY[mkrIndex].Value = Math.Log10(thisY) * 20 - (Math.Log10(refY) * 20);
                        else
                            _markerY[mkrIndex].Value = thisY - refY;
                    }
                    else
                    {
                        _markerXDeltaFlag[mkrIndex].Value = false;
                        _markerYDeltaFlag[mkrIndex].Value = false;
                        _markerY[mkrIndex].Value = double.NaN;
                    }
                }

                #endregion
            }
            else
            {
                // Only Normal mode reads the trace here. Any other non-delta mode, such as Fixed,
                // leaves the stored Y unchanged.
                if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Normal)
                {
                    if ((MarkerTrace)_markerTrace[mkrIndex].Value == MarkerTrace.AfSpectrum)
                    {
                        if (IsAfSpectrumTraceInLogScale())
                        {
                            if (_demodType == DemodType.AM)
                            {
                                double value = results.FetchYFromTrace(thisTrace, demodIndex);

                                double amNoise = AM_NOISE_OFFSET + 10 * Math.Log10(_afRbw.Value);

                                // AM in dBc/Hz gets the same noise normalization as in delta mode;
                                // other AM log units show the raw dB value.
                                _markerY[mkrIndex].Value = ((AfSpectrumUnitAM)_afSpectrumUnitAm.Value).Equals(AfSpectrumUnitAM.DbcPerHz) ? value - amNoise : value;
                                return;
                            }
                            _markerY[mkrIndex].Value = results.FetchYFromTrace(thisTrace, demodIndex);
                            return;
                        }
                        // On a linear AF spectrum, a trace value of 40 is shown as 100.
                        _markerY[mkrIndex].Value = Math.Pow(10, results.FetchYFromTrace(thisTrace, demodIndex) / 20);
                        return;
                    }
                    // Non-AF traces show the fetched value directly.
                    _markerY[mkrIndex].Value = results.FetchYFromTrace(thisTrace, demodIndex);
                }
            }
        }


        /// <summary>
        /// Returns true only when both traces belong to the demod waveform group (Demod, DemodMax,
        /// DemodMin, DemodAvg, DemodRef). Every other pairing returns false, including two
        /// identical traces outside that group, which is why the delta routine checks for identical
        /// traces before calling this.
        /// </summary>
        public bool IsXAxisInSameUnit(MarkerTrace mkrTrace, MarkerTrace refMkrTrace)
        {
            bool isXAxisInSameUnit = false;

            if (mkrTrace == MarkerTrace.Demod
                    || mkrTrace == MarkerTrace.DemodMax
                    || mkrTrace == MarkerTrace.DemodMin
                    || mkrTrace == MarkerTrace.DemodAvg
                    || mkrTrace == MarkerTrace.DemodRef)
            {
                if (refMkrTrace == MarkerTrace.Demod
                    || refMkrTrace == MarkerTrace.DemodMax
                    || refMkrTrace == MarkerTrace.DemodMin
                    || refMkrTrace == MarkerTrace.DemodAvg
                    || refMkrTrace == MarkerTrace.DemodRef)
                {
                    isXAxisInSameUnit = true;
                }
            }

            return isXAxisInSameUnit;
        }

        /// <summary>
        /// Scans the markers in index order for the first one in Delta mode whose 1-based reference
        /// number points at candidateIndex. On a match it returns true and puts that marker's index
        /// in deltaIndex; otherwise it returns false with -1. For example, a Delta marker at index
        /// 1 with reference 1 makes candidate 0 return deltaIndex 1.
        /// </summary>
        public bool IsMarkerAnActiveReference(int candidateIndex, out int deltaIndex)
        {
            bool result = false;
            deltaIndex = -1;

            for (int i = 0; i < _markerRef.Size; i++)
            {
                int index = (int)_markerRef[i].Value - 1;
                if ((index == candidateIndex) && ((MarkerMode)_markerMode[i].Value == MarkerMode.Delta))
                {
                    result = true;
                    deltaIndex = i;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// ADemod support method to adjust marker Y value to actual amplitude based on
        /// current settings from X target and/or delta flags.
        /// </summary>
        /// <param name="mkrIndex">Index of marker to set Y position</param>
        /// <remarks>In Delta mode, Y value setting is calculated rather than set.</remarks>
        public void UpdateMarkerYFromTrace_FMStereo(int mkrIndex)
        {
            // The local results, read from the data dictionary, map X to a point, while the bounds
            // check and the Y values come from the _results field.
            MarkerTrace_Stereo thisTrace = (MarkerTrace_Stereo)_markerTrace[mkrIndex].Value;
            ADemodResults results = DataDictionary["Metrics"] as ADemodResults;

            int demodIndex = (int)Math.Round(results.SpectrumPoint(thisTrace, _markerXAbs[mkrIndex].Value));

            // A missing RF spectrum, or a point outside 0 to Length-1 of RFSpectrumY, gives NaN
            // without reading any trace. With 1001 points, for example, index -1 or 1001 is
            // rejected.
            if (_results.RFSpectrumY == null || (demodIndex < 0 || demodIndex > (_results.RFSpectrumY.Length - 1)))
            {
                _markerY[mkrIndex].Value = double.NaN;
                return;
            }

            int spectrumLength = _results.RFSpectrumY.Length;

            // If marker mode is delta, then calculate difference from reference value;

            // otherwise at new marker X position use X to find Y and set Y.

            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Delta)
            {
                int refIndex = ((int)_markerRef[mkrIndex].Value) - 1;

                // As in the AM/FM/PM routine, the reference X is mapped through this marker's
                // trace scaling.
                int refDemodIndex = (int)Math.Round(results.SpectrumPoint(thisTrace, _markerXAbs[refIndex].Value));

                double thisY = _results.FetchYFromTrace(thisTrace, demodIndex);
                double refY;

                if ((MarkerMode)_markerMode[refIndex].Value == MarkerMode.Fixed)
                {
                    refY = _markerY[refIndex].Value;
                    // On the five spectrum traces, a fixed reference's stored Y is treated as
                    // linear and converted to dB with 20*log10 so that it matches the dB trace
                    // value; a stored 10 becomes 20. A NaN is passed through and later yields NaN.
                    if (thisTrace == MarkerTrace_Stereo.MPXSpectrum
                        || thisTrace == MarkerTrace_Stereo.MonoSpectrum
                        || thisTrace == MarkerTrace_Stereo.StereoSpectrum
                        || thisTrace == MarkerTrace_Stereo.LeftSpectrum
                        || thisTrace == MarkerTrace_Stereo.RightSpectrum)
                    {
                        if (!double.IsNaN(refY))
                        {
                            refY = Math.Log10(refY) * 20;
                        }
                    }
                }
                else
                {
                    MarkerTrace_Stereo refTrace = (MarkerTrace_Stereo)_markerTrace[refIndex].Value;

                    // A non-fixed reference reads its own trace with no unit conversion.
                    refY = _results.FetchYFromTrace(refTrace, refDemodIndex);
                }

                if (double.IsNaN(thisY) || double.IsNaN(refY))
                {
                    _markerY[mkrIndex].Value = double.NaN;
                    return;
                }
                else
                {
                    // The stereo delta is a plain difference; it has no linear-to-dB step beyond
                    // the fixed-reference conversion above.
                    _markerY[mkrIndex].Value = thisY - refY;
                    return;
                }
            }
            else
            {
                // Unlike the AM/FM/PM routine, every non-delta mode, Fixed included, reads the
                // trace here. The five spectrum traces are shown linear via 10^(y/20), and all
                // other stereo traces show the fetched value directly.
                if ((MarkerTrace_Stereo)_markerTrace[mkrIndex].Value == MarkerTrace_Stereo.MPXSpectrum
                    || (MarkerTrace_Stereo)_markerTrace[mkrIndex].Value == MarkerTrace_Stereo.MonoSpectrum
                    || (MarkerTrace_Stereo)_markerTrace[mkrIndex].Value == MarkerTrace_Stereo.StereoSpectrum
                    || (MarkerTrace_Stereo)_markerTrace[mkrIndex].Value == MarkerTrace_Stereo.LeftSpectrum
                    || (MarkerTrace_Stereo)_markerTrace[mkrIndex].Value == MarkerTrace_Stereo.RightSpectrum
                    )
                {
                    _markerY[mkrIndex].Value = Math.Pow(10, _results.FetchYFromTrace(thisTrace, demodIndex) / 20);
                    return;
                }
                else
                {
                    _markerY[mkrIndex].Value = _results.FetchYFromTrace(thisTrace, demodIndex);
                }
            }
        }

        /// <summary>
        /// AM counts dBam and dBc/Hz as log scale, FM only dB Hz, and PM dBrad and dBdeg. Any other
        /// demod type, stereo included, is treated as linear.
        /// </summary>
        private bool IsAfSpectrumTraceInLogScale()
        {
            switch (_demodType)
            {
                case DemodType.AM:
                    return ((AfSpectrumUnitAM)_afSpectrumUnitAm.Value).Equals(AfSpectrumUnitAM.DbAm)
                           || ((AfSpectrumUnitAM)_afSpectrumUnitAm.Value).Equals(AfSpectrumUnitAM.DbcPerHz);
                case DemodType.FM:
                    return ((AfSpectrumUnitFM)_afSpectrumUnitFm.Value).Equals(AfSpectrumUnitFM.DbHz);
                case DemodType.PM:
                    return ((AfSpectrumUnitPM)_afSpectrumUnitPm.Value).Equals(AfSpectrumUnitPM.DbRad)
                           || ((AfSpectrumUnitPM)_afSpectrumUnitPm.Value).Equals(AfSpectrumUnitPM.DbDeg);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the unit text for the AF spectrum axis according to the demod type. AM falls
        /// back to "%", FM to "Hz" and PM to "rad", and any other demod type gets an empty string.
        /// </summary>
        private string GetAfSpectrumTraceUnit()
        {
            string strUnit = "";
            switch (_demodType)
            {
                case DemodType.AM:
                    switch ((AfSpectrumUnitAM)_afSpectrumUnitAm.Value)
                    {
                        case AfSpectrumUnitAM.DbAm: strUnit = "dBam"; break;
                        case AfSpectrumUnitAM.DbcPerHz: strUnit = "dBc/Hz"; break;
                        default: strUnit = "%"; break;
                    }
                    break;
                case DemodType.FM:
                    if (((AfSpectrumUnitFM)_afSpectrumUnitFm.Value).Equals(AfSpectrumUnitFM.DbHz))
                        strUnit = "dBHz";
                    else
                        strUnit = "Hz";
                    break;
                case DemodType.PM:
                    switch ((AfSpectrumUnitPM)_afSpectrumUnitPm.Value)
                    {
                        case AfSpectrumUnitPM.DbRad: strUnit = "dBrad"; break;
                        case AfSpectrumUnitPM.DbDeg: strUnit = "dBdeg"; break;
                        case AfSpectrumUnitPM.Degree: strUnit = "deg"; break;
                        default: strUnit = "rad"; break;
                    }
                    break;
            }

            return strUnit;
        }

        // PS Char Table from PS source
        // Do not alter!
        private static char[,] PS_Char_Table = new char[,]{
            {' ', ' ', ' ', '0', '@', 'P', ' ', 'p', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '!', '1', 'A', 'Q', 'a', 'q', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '"', '2', 'B', 'R', 'b', 'r', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', ' ', '3', 'C', 'S', 'c', 's', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', ' ', '4', 'D', 'T', 'd', 't', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '%', '5', 'E', 'U', 'e', 'u', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '&', '6', 'F', 'V', 'f', 'v', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', ' ', '7', 'G', 'W', 'g', 'w', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '(', '8', 'H', 'X', 'h', 'x', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', ')', '9', 'I', 'Y', 'i', 'y', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '*', ':', 'J', 'Z', 'j', 'z', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '+', ';', 'K', '[', 'k', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', ',', '<', 'L', ' ', 'l', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '-', '=', 'M', ']', 'm', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '.', '>', 'N', ' ', 'n', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '},
            {' ', ' ', '/', '?', 'O', ' ', 'o', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' '}};

        public object StateLock
        {
            get { return _stateLock; }
        }

        public DemodType DemodType
        {
            get
            {
                return _demodType;
            }
        }

        #region IDemodMeasInfoProvider Members

        /// <summary>
        /// The setter replaces the result set from which the stereo marker routine reads its bounds
        /// and Y values.
        /// </summary>
        public ADemodResults ADemodResults
        {
            get
            {
                return _results;
            }
            set
            {
                _results = value;
            }
        }
        #region IDemodMeasInfoProvider Members

        public ADemodTraceSerializer ADemodTraceSerializer
        {
            get { return _ademodTraceSerializer; }
        }
        #endregion
        #endregion

        #region MeasurementBase Members
        
        /// <summary>
        /// The auto state is read before DemodTime is touched so that it can be turned back on
        /// afterward. If the DemodTime parameter is missing, nothing is written.
        /// </summary>
        public override void CheckMeasUncal()
        {
            // recal demod time
            bool timeToAuto = false;

            IBooleanParameter timeAuto = _dataDictionary["DemodTimeAuto"] as IBooleanParameter;
            if (timeAuto != null)
            {
                if (timeAuto.Value)
                    timeToAuto = true;
            }
            ITimeParameter time = _dataDictionary["DemodTime"] as ITimeParameter;
            if (time != null)
            {
                double value = time.Value;
                // Bump up demod time to invalidate the current measurement data without a measure.
                time.StepUp();
                // Restore the demod time back to original value (do not trigger endofdatalogic)
                time.Value = value;
                // Auto is set back on only when it was on before the two writes; when it was off,
                // it is not written.
                if (timeToAuto)
                    timeAuto.Value = true;
            }
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();
            // For the three single-type measurements, the input path settings are refreshed from
            // the stored "Microwave Path Implemented" table.
            if (ScpiName == "AM" || ScpiName == "FM" || ScpiName == "PM")
            {
                //DON'T KNOW WHAT INPUT IS USED, SO FORCE..
                Hashtable inputPathsStates = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
                MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, inputPathsStates);
            }
            // Restores the continuous mode that Exit saved, or true after a preset.
            ContinuousMode.Value = _continuousModeStore;
        }

        /// <summary>
        /// this function is called before a measurement is unloaded when swapping modes 
        /// from one measurement to another within Spectrum Analysis
        /// </summary>
        public override void Exit()
        {

            base.Exit();


            // Saved after base.Exit so that SwappedIn can restore it when this measurement is
            // swapped back in.
            _continuousModeStore = ContinuousMode.Value;
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            #region Resolve dependencies for AM/FM/PM
            // A preset makes the next SwappedIn start in continuous mode and clears the unit and
            // scale-change flags.
            _continuousModeStore = true;
            _demodWfmWndYUnitChanged = false;
            _afSpecWndYUnitChanged = false;
            _isYScaleTypeChanged = false;

            if (this.ScpiName == "AM" || this.ScpiName == "FM" || this.ScpiName == "PM")
            {
                // Resolution is deferred here only if nothing else has already deferred it, and it
                // is resolved below only in that case, so an outer deferral stays in control.
                bool deferResolveNow = !_dependencyResolver.IsDeferResolve;
                if (deferResolveNow)
                {
                    _dependencyResolver.DeferResolve();
                }

                IFrequencyParameter channelBW = _dataDictionary.SafeGet<IFrequencyParameter>("ChannelBW");
                IFrequencyParameter SINADBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("SINADBandwidth");
                // SINAD bandwidth is set to half the channel bandwidth; a 200 kHz channel gives
                // 100 kHz.
                SINADBandwidth.Value = channelBW.Value / 2.0;

                if (deferResolveNow)
                {
                    _dependencyResolver.Resolve();
                }
            }
            #endregion
        }

        public override void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
        {
            base.AddScpi(theTree);
            // The extra limit commands are attached only for the FM measurement with the AFP
            // license flag set, and only when a tree is supplied.
            if (null != theTree && this.ScpiName == "FM" && LicenseUtils.IsOptionAFPLicensed)
            {
                _limitsStateFactory.ConnectSpiderman(theTree);
            }
        }
        #endregion
    }
}

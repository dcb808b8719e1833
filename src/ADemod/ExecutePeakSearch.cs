/*
 * Moves demodulation-measurement markers to the maximum or minimum of a trace, or on to the next
 * lower peak. It reads marker, sweep and result objects out of a shared data dictionary and writes
 * new marker positions, modes and the selected marker back into it. The constructor caches every
 * parameter reference once through ExtractData, and all public searches then work on those
 * references and on the result traces in the Metrics entry. A public search picks a Y trace, plus
 * either an X span and start value or an X trace, from the marker's trace setting, which is a
 * MarkerTrace or a MarkerTrace_Stereo value depending on the enum type name. It then hands the
 * trace to a private helper that finds the point and updates the marker. The peak-to-peak search
 * chains two max/min searches: the reference marker first, then the selected marker in Ref mode.
 */
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using System;
using Keysight.Ccl.Api.UI.Scpi;
using System.Linq;

namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Every public method takes a 1-based marker number and indexes the per-marker parameter
    /// arrays with that number minus one, so callers pass numbers starting from 1.
    /// </summary>
    public class ExecutePeakSearch
    {
        /// <summary>
        /// Next-peak helper. ExtractData creates a new one on each call, and ExecuteNextPeakSearch
        /// sets its Threshold and Excursion again before every search.
        /// </summary>
        private PeakSearchUtil _paramPeakSearch;
        /// <summary>
        /// Dictionary supplied at construction. ExtractData reads every other field from it.
        /// </summary>
        private IDataDictionary _data;
        /// <summary>
        /// Result traces taken from the Metrics entry. The searches read Y values, and for
        /// next-peak searches also X arrays, from this object each time they run.
        /// </summary>
        private ADemodResults _ademodResults;
        /// <summary>
        /// Per-marker trace selection. Its enum type name decides between the MarkerTrace handling
        /// and the MarkerTrace_Stereo handling throughout the class.
        /// </summary>
        private IEnumParameterArray _markerTrace;
        /// <summary>
        /// Per-marker absolute X position. The max/min helpers overwrite it, and it is passed as an
        /// object to the next-peak helper.
        /// </summary>
        private IDoubleParameterArray _markerXAbs;
        /// <summary>
        /// Per-marker Y readout. The next-peak searches use it as their starting level unless the
        /// marker is in Ref mode.
        /// </summary>
        private ISwitchableParameterArray _markerY;
        /// <summary>
        /// 1-based number of the selected marker. Each helper makes the marker it moved the
        /// selected one.
        /// </summary>
        private IIntParameter _selectedMarker;
        /// <summary>
        /// Per-marker mode, read and switched between Off, Normal, Fixed and Ref by the searches.
        /// </summary>
        private IEnumParameterArray _markerMode;
        /// <summary>
        /// Per-marker on/off state. It is set true wherever a search turns an Off marker into a
        /// Normal one.
        /// </summary>
        private IBooleanParameterArray _markerState;
        /// <summary>
        /// Per-marker reference marker number, 1-based. Only the peak-to-peak search reads it.
        /// </summary>
        private IIntParameterArray _refMarker;
        /// <summary>
        /// Center frequency. It gives the left edge of the RF spectrum, and it is the X written for
        /// any single-point trace.
        /// </summary>
        private IFrequencyParameter _cf;
        private IFrequencyParameter _span;
        /// <summary>
        /// Sweep time. It is the X width of every demod-domain trace, which all start at 0.
        /// </summary>
        private ITimeParameter _sweepTime;
        /// <summary>
        /// AF start and stop frequencies. Their difference is the X width of the AF-domain spectra,
        /// which start at the start frequency.
        /// </summary>
        private IFrequencyParameter _afStartFreq;
        private IFrequencyParameter _afStopFreq;
        /// <summary>
        /// Assigned only when the dictionary is named FM; for other names it stays null. It is the
        /// X of the first point of the float traces in next-peak searches.
        /// </summary>
        private ITimeParameter _xStartTime;
        /// <summary>
        /// Also assigned only for FM. It is the X distance between points of the float traces, used
        /// by both the max/min and the next-peak paths.
        /// </summary>
        private ITimeParameter _sampleIntervalPostDemod;
        /// <summary>
        /// Window the search was started from. It is 1 when the dictionary has no integer
        /// CurrentWindow entry. Windows 2 to 5 steer the trace choice for Off markers.
        /// </summary>
        private int _currentWindow;
        /// <summary>
        /// Current view. It is cast to ADemodViews or ADemodViews_Stereo, matching the marker trace
        /// enum in use.
        /// </summary>
        private IEnumParameter _view;

        /// <summary>
        /// All parameter references are read right here, so the object can be searched with as soon
        /// as it is built.
        /// </summary>
        public ExecutePeakSearch(IDataDictionary data)
        {
            _data = data;
            ExtractData();
        }

        /// <summary>
        /// Caches the parameter objects themselves, not their values, so later searches read
        /// current settings through .Value. Call it again only if the dictionary's entries are
        /// replaced. Most entries use SafeGet, while CurrentWindow and Metrics use the plain
        /// indexer.
        /// </summary>
        public void ExtractData()
        {
            _selectedMarker = (IIntParameter)_data.SafeGet("SelectedMarker");
            _markerMode = (IEnumParameterArray)_data.SafeGet("MarkerMode");
            _markerState = _data.SafeGet<IBooleanParameterArray>("MarkerState");
            _markerTrace = (IEnumParameterArray)_data.SafeGet("MarkerTraceNum");
            _markerXAbs = (IDoubleParameterArray)_data.SafeGet("MarkerXAbs");
            _markerY = (ISwitchableParameterArray)_data.SafeGet("MarkerY");
            _refMarker = (IIntParameterArray)_data.SafeGet("MarkerRef");
            _span = (IFrequencyParameter)_data.SafeGet("Span");
            _cf = (IFrequencyParameter)_data.SafeGet("Center Frequency");
            _sweepTime = (ITimeParameter)_data.SafeGet("Sweep Time");
            _afStartFreq = (IFrequencyParameter)_data.SafeGet("AFStartFreq");
            _afStopFreq = (IFrequencyParameter)_data.SafeGet("AFStopFreq");
            // Extract for post demod view data processing
            if (_data.Name == "FM")
            {
                // Only an FM dictionary fills these two fields. The float-trace paths (RF envelope
                // and raw demod) read them.
                _xStartTime = _data.SafeGet<ITimeParameter>("ActualStartTime");
                _sampleIntervalPostDemod = _data.SafeGet<ITimeParameter>("PostDemodActualSampleInterval");
            }
            // To verify which view peak search is called from - 1: RfSpectrum view or the first half of
            // demod view 2:AF spectrum view or the second half of demod view
            IIntParameter tmp = _data["CurrentWindow"] as IIntParameter;
            // The as-cast gives null when the entry is not an IIntParameter, and that case falls
            // back to window 1.
            if (tmp != null)
            {
                _currentWindow = tmp.Value;
            }
            else
            {
                _currentWindow = 1; // For non-view measurement default to RFSpectrum window
            }

            // The view is read as a plain enum parameter; each search casts its value to the view
            // enum that matches the marker trace enum.
            _view = (IEnumParameter)_data.SafeGet("View");
            // The Metrics entry is cast straight to the results type. Its traces are read at
            // search time, not copied here.
            _ademodResults = (ADemodResults)_data["Metrics"];
            // A fresh helper means any Threshold or Excursion set by an earlier search is dropped.
            _paramPeakSearch = new PeakSearchUtil();
            // Set the threshold and excursion to appropriate values
            _paramPeakSearch.Threshold = -500d;
            _paramPeakSearch.Excursion = 0d;
        }

        /// <summary>
        /// Function for executing Max search in fixed marker(in Fixed marker mode, marker parameters will be updated to Normal marker and bak)
        /// </summary>
        /// <param name="mkrNum">Current marker number</param>
        /// <param name="isMax">Flag for Maximum or Minimum. Set to true for searching Maximum peak</param>
        public void ExecuteMaxMinSearchFixed(int mkrNum, bool isMax, bool avoidMarkerNormal)
        {
            // Converts the 1-based marker number to the array index used for the mode lookup and
            // restore.
            int mkrIndex = mkrNum - 1;

            // Only a Fixed marker gets special handling. It is switched to Normal for the search
            // and then set back to Fixed, so it keeps its Fixed mode while its X moves to the
            // found extreme. Any other mode is passed straight through.
            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Fixed)
            {

                _markerMode[mkrIndex].Value = MarkerMode.Normal;
                ExecuteMaxMinSearch(mkrNum, isMax, avoidMarkerNormal);
                _markerMode[mkrIndex].Value = MarkerMode.Fixed;

            }
            else
            {
                ExecuteMaxMinSearch(mkrNum, isMax, avoidMarkerNormal);

            }


        }

        /// <summary>
        /// Function for executing Max or Min Search
        /// </summary>
        /// <param name="mkrNum">Current marker number</param>
        /// <param name="isMax">Flag for Maximum or Minimum. Set to true for searching Maximum peak</param>
        public void ExecuteMaxMinSearch(int mkrNum, bool isMax, bool avoidMarkerNormal)
        {

            // Index into the per-marker arrays. span starts at 0 and every case below assigns it
            // before use.
            int mkrIndex = mkrNum - 1;
            ArraySegmentEx<double> traceY;
            ArraySegmentEx<float> traceYF;
            double span = 0d;
            double startVal;
            MarkerTrace mkrTrc;

            #region Get the trace number and sweep time
            // The trace enum's type name picks the branch. MarkerTrace markers are handled
            // completely inside this branch, which returns. MarkerTrace_Stereo markers fall
            // through to the switch after the region.
            if (_markerTrace.EnumType.Name == "MarkerTrace")
            {
                // Local copy of the marker's trace. The Off-mode mapping below changes only this
                // local value; it does not write it into the marker's trace parameter.
                mkrTrc = (MarkerTrace)_markerTrace[mkrIndex].Value;

                // When using a max/min search, the firmware will set the marker into Normal mode. So the limits of the marker
                // and the params need to be updated to reflect this. However, when using the Menu Max/Min search, the
                // marker is already in normal mode, and so we do not want to set the markers to normal--in this case also,
                // the params will already have been updated to wnat to update them a second time.
                ADemodViews view = (ADemodViews)_view.Value;
                // Only an Off marker has its trace derived from the view and window. A marker in
                // any other mode searches the trace it is already assigned to.
                if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Off)
                {
                    // during a peak search, a markeris in normal mode then
                    // the trace number becomes unknown and must be set.
                    // based on the view
                    switch (view)
                    {
                        // The single-trace views map directly to their own trace, whatever the
                        // window.
                        case ADemodViews.RfSpectrum:
                            {
                                mkrTrc = MarkerTrace.RfSpectrum;
                                break;
                            }
                        case ADemodViews.Demod:
                            {
                                mkrTrc = MarkerTrace.Demod;
                                break;
                            }
                        case ADemodViews.AfSpectrum:
                            {
                                mkrTrc = MarkerTrace.AfSpectrum;
                                break;
                            }
                        // AttackTime uses windows 4 and 5. In any other window the trace read from
                        // the marker is kept.
                        case ADemodViews.AttackTime:
                            {
                                if (_currentWindow == 4)
                                {
                                    mkrTrc = MarkerTrace.RfEnvelope;
                                }
                                else if (_currentWindow == 5)
                                {
                                    mkrTrc = MarkerTrace.DemodRaw;
                                }
                                break;
                            }
                        // Quad and any view not listed above map by window: 2 gives Demod, 3 gives
                        // AfSpectrum, and 1 or any other window gives RfSpectrum.
                        case ADemodViews.Quad:
                        default:
                            {
                                if (_currentWindow == 2)
                                {
                                    mkrTrc = MarkerTrace.Demod;
                                }
                                else if (_currentWindow == 3)
                                {
                                    mkrTrc = MarkerTrace.AfSpectrum;
                                }
                                else
                                {
                                    // window 1
                                    mkrTrc = MarkerTrace.RfSpectrum;
                                }
                                break;
                            }
                    }

                }

                // Each case passes the helper a Y trace, the X width it covers and the X of its
                // first point. Demod traces span the sweep time from 0. The AF spectrum spans AF
                // start to AF stop. The default RF spectrum spans the span centered on the center
                // frequency; for example, center 1 GHz and span 10 MHz give a start of 995 MHz and
                // a width of 10 MHz.
                switch (mkrTrc)
                {
                    case MarkerTrace.Demod:
                        {
                            traceY = _ademodResults.DemodTraceY;
                            span = _sweepTime.Value;
                            startVal = 0d;
                            GetPeakValueFromDoubleTrace(traceY, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }
                    // Max, Min and Avg demod variants differ from Demod only in which Y array is
                    // searched; the X range is the same.
                    case MarkerTrace.DemodMax:
                        {
                            traceY = _ademodResults.DemodMaxTraceY;
                            span = _sweepTime.Value;
                            startVal = 0d;
                            GetPeakValueFromDoubleTrace(traceY, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }

                    case MarkerTrace.DemodMin:
                        {
                            traceY = _ademodResults.DemodMinTraceY;
                            span = _sweepTime.Value;
                            startVal = 0d;
                            GetPeakValueFromDoubleTrace(traceY, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }
                    case MarkerTrace.DemodAvg:
                        {
                            traceY = _ademodResults.DemodAvgTraceY;
                            span = _sweepTime.Value;
                            startVal = 0d;
                            GetPeakValueFromDoubleTrace(traceY, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }

                    // The X width is AF stop minus AF start. For example, 20 Hz to 20 kHz gives a
                    // width of 19,980 Hz starting at 20 Hz.
                    case MarkerTrace.AfSpectrum:
                        {
                            traceY = _ademodResults.AFSpectrumY;
                            span = _afStopFreq.Value - _afStartFreq.Value;
                            startVal = _afStartFreq.Value;
                            GetPeakValueFromDoubleTrace(traceY, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }

                    // RF envelope and raw demod data are float traces, so they go to the float
                    // helper. That helper spaces points by the post-demod sample interval, so span
                    // is not used there for multi-point traces.
                    case MarkerTrace.RfEnvelope:
                        {
                            // traceY is not read on this path; the float array goes in traceYF.
                            traceY = null;
                            traceYF = _ademodResults.RfEnvelopeTrace_Copy;
                            span = _sweepTime.Value;
                            startVal = 0d;
                            GetPeakValueFromFloatTrace(traceYF, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }
                    case MarkerTrace.DemodRaw:
                        {
                            traceY = null;
                            traceYF = _ademodResults.DemodRawDataTrace_Copy;
                            span = _sweepTime.Value;
                            startVal = 0d;
                            GetPeakValueFromFloatTrace(traceYF, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }
                    // RfSpectrum and any other MarkerTrace value search the RF spectrum.
                    default:
                        {
                            traceY = _ademodResults.RFSpectrumY;
                            span = _span.Value;
                            startVal = _cf.Value - _span.Value / 2;
                            GetPeakValueFromDoubleTrace(traceY, span, startVal, mkrNum, isMax, avoidMarkerNormal);
                            break;
                        }
                }
                // Returning here keeps the stereo switch below, which casts the same trace value
                // to the stereo enum, from running for MarkerTrace markers.
                return;
            }
            else
            {
                // Stereo layout: the view value is read as ADemodViews_Stereo.
                ADemodViews_Stereo view = (ADemodViews_Stereo)_view.Value;
                // Unlike the MarkerTrace branch, the trace picked here for an Off marker is
                // written into the marker's trace parameter. It therefore stays after the search,
                // and the switch below reads it back.
                if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Off)
                {
                    // during a peak search, a markeris in normal mode then
                    // the trace number becomes unknown and must be set.
                    // based on the view
                    switch (view)
                    {
                        // In MPX view, window 2 selects the MPX demod trace, window 3 the MPX
                        // spectrum, and any other window the RF spectrum. A view not listed in
                        // this switch leaves the marker's trace unchanged.
                        case ADemodViews_Stereo.MPX:
                            {
                                if (_currentWindow == 2)
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.MPXDemod;
                                }
                                else if (_currentWindow == 3)
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.MPXSpectrum;
                                }
                                else
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.RfSpectrum;
                                }
                                break;
                            }
                        // Mono, Stereo, Left and Right views share one pattern: window 3 selects
                        // that channel's spectrum, and any other window that channel's demod
                        // trace.
                        case ADemodViews_Stereo.Mono:
                            {
                                if (_currentWindow == 3)
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.MonoSpectrum;
                                }
                                else
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.MonoDemod;
                                }
                                break;
                            }
                        case ADemodViews_Stereo.Stereo:
                            {
                                if (_currentWindow == 3)
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.StereoSpectrum;
                                }
                                else
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.StereoDemod;
                                }
                                break;
                            }
                        case ADemodViews_Stereo.Left:
                            {
                                if (_currentWindow == 3)
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.LeftSpectrum;
                                }
                                else
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.LeftDemod;
                                }
                                break;
                            }
                        case ADemodViews_Stereo.Right:
                            {
                                if (_currentWindow == 3)
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.RightSpectrum;
                                }
                                else
                                {
                                    _markerTrace[mkrIndex].Value = MarkerTrace_Stereo.RightDemod;
                                }
                                break;
                            }
                    }
                }
            }
            #endregion
            // Reads the trace back from the marker parameter, so an Off marker uses the value just
            // written. MPX traces reuse the shared demod and AF spectrum results, while Mono,
            // Stereo, Left and Right have their own arrays. X ranges follow the same rules as in
            // the MarkerTrace branch.
            switch ((MarkerTrace_Stereo)_markerTrace[mkrIndex].Value)
            {
                case MarkerTrace_Stereo.MPXDemod:
                    {
                        traceY = _ademodResults.DemodTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.MPXDemodMax:
                    {
                        traceY = _ademodResults.DemodMaxTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.MPXDemodMin:
                    {

                        traceY = _ademodResults.DemodMinTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.MPXDemodAvg:
                    {
                        traceY = _ademodResults.DemodAvgTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                // Every channel spectrum covers the AF start to stop range; every demod variant
                // covers 0 to the sweep time.
                case MarkerTrace_Stereo.MPXSpectrum:
                    {
                        traceY = _ademodResults.AFSpectrumY;
                        span = _afStopFreq.Value - _afStartFreq.Value;
                        startVal = _afStartFreq.Value;
                        break;
                    }
                case MarkerTrace_Stereo.MonoDemod:
                    {
                        traceY = _ademodResults.MonoDemodTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.MonoDemodMax:
                    {
                        traceY = _ademodResults.MonoDemodMaxTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.MonoDemodMin:
                    {

                        traceY = _ademodResults.MonoDemodMinTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.MonoDemodAvg:
                    {
                        traceY = _ademodResults.MonoDemodAvgTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.MonoSpectrum:
                    {
                        traceY = _ademodResults.MonoSpectrumY;
                        span = _afStopFreq.Value - _afStartFreq.Value;
                        startVal = _afStartFreq.Value;
                        break;
                    }
                case MarkerTrace_Stereo.StereoDemod:
                    {
                        traceY = _ademodResults.StereoDemodTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.StereoDemodMax:
                    {
                        traceY = _ademodResults.StereoDemodMaxTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.StereoDemodMin:
                    {

                        traceY = _ademodResults.StereoDemodMinTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.StereoDemodAvg:
                    {
                        traceY = _ademodResults.StereoDemodAvgTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.StereoSpectrum:
                    {
                        traceY = _ademodResults.StereoSpectrumY;
                        span = _afStopFreq.Value - _afStartFreq.Value;
                        startVal = _afStartFreq.Value;
                        break;
                    }
                case MarkerTrace_Stereo.LeftDemod:
                    {
                        traceY = _ademodResults.LDemodTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.LeftDemodMax:
                    {
                        traceY = _ademodResults.LDemodMaxTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.LeftDemodMin:
                    {

                        traceY = _ademodResults.LDemodMinTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.LeftDemodAvg:
                    {
                        traceY = _ademodResults.LDemodAvgTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.LeftSpectrum:
                    {
                        traceY = _ademodResults.LSpectrumY;
                        span = _afStopFreq.Value - _afStartFreq.Value;
                        startVal = _afStartFreq.Value;
                        break;
                    }
                case MarkerTrace_Stereo.RightDemod:
                    {
                        traceY = _ademodResults.RDemodTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.RightDemodMax:
                    {
                        traceY = _ademodResults.RDemodMaxTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.RightDemodMin:
                    {

                        traceY = _ademodResults.RDemodMinTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }
                case MarkerTrace_Stereo.RightDemodAvg:
                    {
                        traceY = _ademodResults.RDemodAvgTraceY;
                        span = _sweepTime.Value;
                        startVal = 0d;
                        break;
                    }

                case MarkerTrace_Stereo.RightSpectrum:
                    {
                        traceY = _ademodResults.RSpectrumY;
                        span = _afStopFreq.Value - _afStartFreq.Value;
                        startVal = _afStartFreq.Value;
                        break;
                    }
                // RfSpectrum and any other stereo value search the RF spectrum centered on the
                // center frequency.
                default:
                    {
                        traceY = _ademodResults.RFSpectrumY;
                        span = _span.Value;
                        startVal = _cf.Value - _span.Value / 2;
                        break;
                    }
            }
            // Every stereo trace is a double trace, so this one call after the switch serves all
            // cases.
            GetPeakValueFromDoubleTrace(traceY, span, startVal, mkrNum, isMax, avoidMarkerNormal);
        }

        /// <summary>
        /// Get the Peak Value from a  Trace and update the Marker
        /// </summary>
        /// <param name="trace">The array from which we are getting the values</param>
        /// <param name="span">The span value to consider</param>
        /// <param name="startVal">The domain value at the left hand side of the span</param>
        /// <param name="mkrNum">The Marker number</param>
        /// <param name="isMax">True if we are searching for maximum in the trace</param>
        
        private void GetPeakValueFromDoubleTrace(ArraySegmentEx<double> trace, double span, double startVal, int mkrNum, bool isMax, bool avoidMarkerNormal)
        {
            // Scans the whole trace once for its maximum or minimum and maps that point's index
            // linearly onto the X range. It writes that X to the marker but does not write the
            // marker's Y. An empty trace changes nothing at all: no mode, X or selection.
            int mkrIndex = mkrNum - 1;

            // Checking span for single-point sweep.
            // As up to FW 3.13, single-point sweep(ST=0s) in FM demodulation uses 28us sampling,
            //	so vsa frequency parameter trace length will be the same with the actual raw data trace length
            if (trace.Length != 0)
            {
                double reqValue;
                int reqIndex = -1;
                // Comparisons are strict, so when several points share the extreme value, the
                // first (leftmost) one wins. Starting from Double.MinValue or Double.MaxValue lets
                // the first point normally become the candidate.
                if (isMax)
                {
                    reqValue = Double.MinValue;
                    for (int i = 0; i < trace.Length; i++)
                    {
                        if (trace[i] > reqValue)
                        {
                            reqValue = trace[i];
                            reqIndex = i;
                        }

                    }
                }
                else
                {
                    reqValue = Double.MaxValue;
                    for (int i = 0; i < trace.Length; i++)
                    {
                        if (trace[i] < reqValue)
                        {
                            reqValue = trace[i];
                            reqIndex = i;
                        }

                    }
                }

                double offsetFromTraceStart;
                // A single-point trace has no X spacing, since dividing by Length - 1 would divide
                // by zero. Its X is therefore taken as the center frequency, whatever the trace
                // type.
                if (trace.Length == 1)
                {
                    offsetFromTraceStart = _cf.Value;
                }
                else
                {
                    // Points are spread evenly from startVal to startVal + span, with the last
                    // point at index Length - 1. For example, 5 points, startVal 100, span 10 and
                    // peak index 2 give 100 + 2 * 10 / 4 = 105.
                    offsetFromTraceStart = startVal + reqIndex * span / (trace.Length - 1);
                }

                // With avoidMarkerNormal false, an Off marker is turned on in Normal mode. With it
                // true, mode and state are left as they are, as the peak-to-peak search needs
                // after arranging the modes itself. The X value is written either way.
                if (!avoidMarkerNormal && (MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Off)
                {
                    _markerMode[mkrIndex].Value = MarkerMode.Normal;
                    _markerState[mkrIndex].Value = true;
                }

                _markerXAbs[mkrIndex].Value = offsetFromTraceStart;
                // Makes the moved marker the selected one; the write is skipped when it already
                // is.
                if (_selectedMarker.Value != mkrNum)
                {
                    _selectedMarker.Value = mkrNum;
                }

            }
        }
        
        /// <summary>
        /// Float counterpart of the double helper, used for the RF envelope and raw demod traces.
        /// It keeps the same extreme scan, empty-trace rule, mode handling and selection, but sets
        /// X to startVal plus index times the post-demod sample interval.
        /// </summary>
        private void GetPeakValueFromFloatTrace(ArraySegmentEx<float> trace, double span, double startVal, int mkrNum, bool isMax, bool avoidMarkerNormal)
        {
            int mkrIndex = mkrNum - 1;

            // Checking span for single-point sweep.
            // As up to FW 3.13, single-point sweep(ST=0s) in FM demodulation uses 28us sampling,
            //	so vsa frequency parameter trace length will be the same with the actual raw data trace length
            if (trace.Length != 0)
            {
                double reqValue;
                int reqIndex = -1;
                // The float samples are compared against double bounds. As in the double helper,
                // the first point holding the extreme wins ties.
                if (isMax)
                {
                    reqValue = Double.MinValue;
                    for (int i = 0; i < trace.Length; i++)
                    {
                        if (trace[i] > reqValue)
                        {
                            reqValue = trace[i];
                            reqIndex = i;
                        }

                    }
                }
                else
                {
                    reqValue = Double.MaxValue;
                    for (int i = 0; i < trace.Length; i++)
                    {
                        if (trace[i] < reqValue)
                        {
                            reqValue = trace[i];
                            reqIndex = i;
                        }

                    }
                }

                double offsetFromTraceStart;
                // A single point again takes the center frequency as its X.
                if (trace.Length == 1)
                {
                    offsetFromTraceStart = _cf.Value;
                }
                else
                {
                    // For example, startVal 0, a sample interval of 2e-6 s and peak index 10 give
                    // an X of 2e-5 s. The interval field is assigned only for an FM dictionary.
                    offsetFromTraceStart = startVal + reqIndex * _sampleIntervalPostDemod.Value;
                }

                // Same rule as the double helper: only an Off marker is switched on, and only when
                // avoidMarkerNormal is false.
                if (!avoidMarkerNormal && (MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Off)
                {
                    _markerMode[mkrIndex].Value = MarkerMode.Normal;
                    _markerState[mkrIndex].Value = true;
                }

                // Only X is written; the marker's Y is left to whatever reads the marker position.
                _markerXAbs[mkrIndex].Value = offsetFromTraceStart;
                if (_selectedMarker.Value != mkrNum)
                {
                    _selectedMarker.Value = mkrNum;
                }

            }
        }

        /// <summary>
        /// Function for executing Peak-Peak Search
        /// </summary>
        /// <param name="mkrNum">Current marker number</param>
        public void ExecutePeakToPeakSearch(int mkrNum)
        {
            // User inputs marker number starting from 1. Subtracting 1 from it to get the array index
            int mkrIndex = mkrNum - 1;
            // Change Ref Mkr to 0 based index
            int refMkrIndex = _refMarker[mkrIndex].Value - 1;
            // Records that the reference marker's mode was changed, so it can be put back to Fixed
            // after its search.
            bool resetNormalMarker = false;

            // If selected marker is in OFF mode, set them to Normal mode
            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Off)
            {
                // The selected marker is turned on here, because the later max/min call uses
                // avoidMarkerNormal true and would not switch it.
                _markerMode[mkrIndex].Value = MarkerMode.Normal;
                _markerState[mkrIndex].Value = true;
            }

            // If reference marker is in OFF mode, set them to Normal mode
            if ((MarkerMode)_markerMode[refMkrIndex].Value == MarkerMode.Off)
            {
                // An Off reference marker is turned on in Normal mode and flagged, for the same
                // reason.
                resetNormalMarker = true;
                _markerMode[refMkrIndex].Value = MarkerMode.Normal;
                _markerState[refMkrIndex].Value = true;
                // Temporarily setting the trace number for reference marker to the same as selected marker
                // as the reference marker mode is set to NORMAL.
                if (_markerTrace.EnumType.Name == "MarkerTrace")
                {
                    // The reference marker takes the selected marker's trace, so both searches run
                    // on the same data. MarkerTrace values are copied case by case, with any
                    // unlisted value mapped to RfSpectrum.
                    switch ((MarkerTrace)_markerTrace[mkrIndex].Value)
                    {
                        case MarkerTrace.Demod:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.Demod;
                                break;
                            }
                        case MarkerTrace.DemodMax:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.DemodMax;
                                break;
                            }
                        case MarkerTrace.DemodMin:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.DemodMin;
                                break;
                            }
                        case MarkerTrace.DemodAvg:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.DemodAvg;
                                break;
                            }
                        case MarkerTrace.AfSpectrum:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.AfSpectrum;
                                break;
                            }
                        case MarkerTrace.RfEnvelope:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.RfEnvelope;
                                break;
                            }
                        case MarkerTrace.DemodRaw:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.DemodRaw;
                                break;
                            }
                        default:
                            {
                                _markerTrace[refMkrIndex].Value = MarkerTrace.RfSpectrum;
                                break;
                            }
                    }
                }
                else if(_markerTrace.EnumType.Name == "MarkerTrace_Stereo")
                {
                    // Stereo trace values are copied directly. If the enum type name matches
                    // neither type, the reference marker's trace is left as it is.
                    _markerTrace[refMkrIndex].Value = (MarkerTrace_Stereo)_markerTrace[mkrIndex].Value;
                }
                
            }

            // If the reference marker is in FIXED mode, we want to move it so that it can be used as the reference
            if ((MarkerMode)_markerMode[refMkrIndex].Value == MarkerMode.Fixed)
            {
                // A Fixed reference marker is also switched to Normal for its search.
                resetNormalMarker = true;
                _markerMode[refMkrIndex].Value = MarkerMode.Normal;
            }

            // Search in reference marker
            ExecuteMaxMinSearch(refMkrIndex + 1, true, true);

            // Revert the marker mode to Fixed if it was set to THE NORMAL
            if (resetNormalMarker)
            {
                // The flag is set both for an Off and for a Fixed reference marker, so the
                // reference marker ends in Fixed mode in either case, sitting at the maximum found
                // by the search just above.
                _markerMode[refMkrIndex].Value = MarkerMode.Fixed;
            }

            // Set the selected marker to Reference marker
            if ((MarkerMode)_markerMode[mkrIndex].Value != MarkerMode.Ref)
            {
                // The selected marker becomes a Ref marker before its minimum search. Since its
                // mode is no longer Off, the max/min search keeps its current trace. The result is
                // the reference marker on the trace maximum and the selected marker on the
                // minimum.
                _markerMode[mkrIndex].Value = MarkerMode.Ref;
            }
            // Search in selected marker
            ExecuteMaxMinSearch(mkrIndex + 1, false, true);

            // Select the marker again
            if (_selectedMarker.Value != mkrNum)
            {
                // Reasserts the selection, which matters when the traces were empty and the
                // searches changed nothing.
                _selectedMarker.Value = mkrNum;
            }

        }

        /// <summary>
        /// Function for executing peak search where the user will be able to select
        /// next peak to the right or left of the existing peak
        /// </summary>
        /// <param name="mkrNum">Selected marker number. Should be integer and &lt; MAX_MARKERS</param>
        public void ExecuteNextPeakSearch(int mkrNum)
        {
            // User inputs marker number starting from 1. Subtracting 1 from it to get the array index
            int mkrIndex = mkrNum - 1;
            // X arrays are used for double traces. The float traces have none, so their X is
            // computed from start time and interval instead.
            ArraySegmentEx<double> traceX, traceY;
            ArraySegmentEx<float> traceYF;
            // Setting flag marker Search/Next Peak Search is executing on view Spectrum,envelope or
            // trace/demod raw data.
            bool afspFlag = false;

            // MarkerTrace markers call a helper inside each case and then return.
            // MarkerTrace_Stereo markers only choose traces and settings in their switch, and the
            // single call at the end runs the search.
            if (_markerTrace.EnumType.Name == "MarkerTrace")
            {
                // Unlike the max/min search, no trace is derived from the view here, even for an
                // Off marker; the trace already stored for the marker is used.
                switch ((MarkerTrace)_markerTrace[mkrIndex].Value)
                {
                    case MarkerTrace.Demod:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodTraceY;
                            // Threshold -500 with excursion 0 is the setting for most traces. Only
                            // the Avg demod traces use a threshold of 0.
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            GetNextPeakFromDoubleTrace(traceX, traceY, mkrNum,afspFlag);
                            break;
                        }
                    case MarkerTrace.DemodMax:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodMaxTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            GetNextPeakFromDoubleTrace(traceX, traceY, mkrNum, afspFlag);
                            break;
                        }

                    case MarkerTrace.DemodMin:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodMinTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            GetNextPeakFromDoubleTrace(traceX, traceY, mkrNum, afspFlag);
                            break;
                        }
                    case MarkerTrace.DemodAvg:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodAvgTraceY;
                            // The Avg trace uses a threshold of 0 instead of -500 before the
                            // search.
                            _paramPeakSearch.Threshold = 0d;
                            _paramPeakSearch.Excursion = 0d;
                            GetNextPeakFromDoubleTrace(traceX, traceY, mkrNum, afspFlag);
                            break;
                        }
                    // afspFlag is set true only for AF-domain spectra and is passed on to
                    // CalcNextLower, except for Ref markers.
                    case MarkerTrace.AfSpectrum:
                        {
                            traceX = _ademodResults.AFSpectrumX;
                            traceY = _ademodResults.AFSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            afspFlag = true;
                            GetNextPeakFromDoubleTrace(traceX, traceY, mkrNum, afspFlag);
                            break;
                        }
                    case MarkerTrace.RfEnvelope:
                        {
                            // Float traces carry no X array, so the X of each point is built from
                            // the actual start time and the post-demod sample interval. Both are
                            // FM-only fields.
                            traceX = null;
                            traceY = null;
                            traceYF = _ademodResults.RfEnvelopeTrace_Copy;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            GetNextPeakFromFloatTrace(_xStartTime.Value, _sampleIntervalPostDemod.Value, traceYF, mkrNum, afspFlag);
                            break;
                        }
                    case MarkerTrace.DemodRaw:
                        {
                            traceX = null;
                            traceY = null;
                            traceYF = _ademodResults.DemodRawDataTrace_Copy;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            GetNextPeakFromFloatTrace(_xStartTime.Value, _sampleIntervalPostDemod.Value, traceYF, mkrNum, afspFlag);
                            break;
                        }

                    // RfSpectrum and any other MarkerTrace value use the RF spectrum X and Y
                    // arrays.
                    default:
                        {
                            traceX = _ademodResults.RFSpectrumX;
                            traceY = _ademodResults.RFSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            GetNextPeakFromDoubleTrace(traceX, traceY, mkrNum, afspFlag);
                            break;
                        }
                }
                return;
            }
            else
            {
                // Every stereo demod variant pairs its own Y array with the shared DemodTraceX.
                // Every channel spectrum pairs with AFSpectrumX, and only the spectra set
                // afspFlag.
                switch ((MarkerTrace_Stereo)_markerTrace[mkrIndex].Value)
                {
                    case MarkerTrace_Stereo.MPXDemod:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;

                        }
                    case MarkerTrace_Stereo.MPXDemodMax:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodMaxTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.MPXDemodMin:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodMinTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }
                    case MarkerTrace_Stereo.MPXDemodAvg:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.DemodAvgTraceY;
                            // As in the mono layout, Avg traces use a threshold of 0.
                            _paramPeakSearch.Threshold = 0d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.MPXSpectrum:
                        {
                            traceX = _ademodResults.AFSpectrumX;
                            traceY = _ademodResults.AFSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            afspFlag = true;
                            break;
                        }
                    case MarkerTrace_Stereo.MonoDemod:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.MonoDemodTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;

                        }
                    case MarkerTrace_Stereo.MonoDemodMax:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.MonoDemodMaxTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.MonoDemodMin:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.MonoDemodMinTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }
                    case MarkerTrace_Stereo.MonoDemodAvg:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.MonoDemodAvgTraceY;
                            _paramPeakSearch.Threshold = 0d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.MonoSpectrum:
                        {
                            traceX = _ademodResults.AFSpectrumX;
                            traceY = _ademodResults.MonoSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            afspFlag = true;
                            break;
                        }
                    case MarkerTrace_Stereo.StereoDemod:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.StereoDemodTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;

                        }
                    case MarkerTrace_Stereo.StereoDemodMax:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.StereoDemodMaxTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.StereoDemodMin:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.StereoDemodMinTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }
                    case MarkerTrace_Stereo.StereoDemodAvg:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.StereoDemodAvgTraceY;
                            _paramPeakSearch.Threshold = 0d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.StereoSpectrum:
                        {
                            traceX = _ademodResults.AFSpectrumX;
                            traceY = _ademodResults.StereoSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            afspFlag = true;
                            break;
                        }
                    case MarkerTrace_Stereo.LeftDemod:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.LDemodTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;

                        }
                    case MarkerTrace_Stereo.LeftDemodMax:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.LDemodMaxTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.LeftDemodMin:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.LDemodMinTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }
                    case MarkerTrace_Stereo.LeftDemodAvg:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.LDemodAvgTraceY;
                            _paramPeakSearch.Threshold = 0d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.LeftSpectrum:
                        {
                            traceX = _ademodResults.AFSpectrumX;
                            traceY = _ademodResults.LSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            afspFlag = true;
                            break;
                        }
                    case MarkerTrace_Stereo.RightDemod:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.RDemodTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;

                        }
                    case MarkerTrace_Stereo.RightDemodMax:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.RDemodMaxTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.RightDemodMin:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.RDemodMinTraceY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }
                    case MarkerTrace_Stereo.RightDemodAvg:
                        {
                            traceX = _ademodResults.DemodTraceX;
                            traceY = _ademodResults.RDemodAvgTraceY;
                            _paramPeakSearch.Threshold = 0d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }

                    case MarkerTrace_Stereo.RightSpectrum:
                        {
                            traceX = _ademodResults.AFSpectrumX;
                            traceY = _ademodResults.RSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            afspFlag = true;
                            break;
                        }
                    // RfSpectrum and any other stereo value fall back to the RF spectrum arrays.
                    default:
                        {
                            traceX = _ademodResults.RFSpectrumX;
                            traceY = _ademodResults.RFSpectrumY;
                            _paramPeakSearch.Threshold = -500d;
                            _paramPeakSearch.Excursion = 0d;
                            break;
                        }
                }
            }

            // Runs the next-peak search for every stereo case with the traces and settings chosen
            // above.
            GetNextPeakFromDoubleTrace(traceX, traceY, mkrNum, afspFlag);
        }
        /// <summary>
        /// Function for finding the next peak in the Double trace and move the selected marker to that
        /// </summary>
        /// <param name="traceX">The x-axis trace</param>
        /// <param name="traceY">The y-axis trace</param>
        /// <param name="mkrNum">Selected marker number</param>
        /// <param name="afspFlag">Flag when User execute next peak from Window 3 Spectrum</param>
        private void GetNextPeakFromDoubleTrace(ArraySegmentEx<double> traceX, ArraySegmentEx<double> traceY, int mkrNum, bool afspFlag)
        {
            // User inputs marker number starting from 1. Subtracting 1 from it to get the array index
            int mkrIndex = mkrNum - 1;

            // The marker's current Y readout is passed to CalcNextLower as the reference level,
            // unless the marker is in Ref mode.
            double markerYPeak = _markerY[mkrIndex].Value; // The default value

            // If the present X Value of the marker is not exactly in the displayed trace,
            // we have to get the existing marker point index and 
            // Look for the lower limit peak for the previous point that is actually displayed on the trace
            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Ref)
            {
                // For a Ref marker the Y readout is replaced by the trace value at the point
                // nearest the marker's X, found by GetPeakIndex, and the AF spectrum flag is
                // forced to false. CalcNextLower gets the marker's X parameter object itself, not
                // its value.
                int peakIndex = GetPeakIndex(traceX, _markerXAbs[mkrIndex].Value);
                markerYPeak = traceY[peakIndex];
                _paramPeakSearch.CalcNextLower(traceX, traceY, _markerXAbs[mkrIndex], markerYPeak, false);
            }
            else
            {
                _paramPeakSearch.CalcNextLower(traceX, traceY, _markerXAbs[mkrIndex], markerYPeak, afspFlag);
            }
            // Here the mode change comes after the search, unlike in the max/min helpers, and
            // there is no option to skip it.
            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Off)
            {
                _markerMode[mkrIndex].Value = MarkerMode.Normal;
                _markerState[mkrIndex].Value = true;
            }

            // Makes the moved marker the selected one, skipping the write when it already is.
            if (_selectedMarker.Value != mkrNum)
            {
                _selectedMarker.Value = mkrNum;
            }
        }

        /// <summary>
        /// Function for finding the next peak in the Float trace and move the selected marker to that
        /// </summary>
        /// <param name="xStart">The x value of the first trace point</param>
        /// <param name="sampleIntvl">The x distance between trace points</param>
        /// <param name="traceY">The y-axis trace</param>
        /// <param name="mkrNum">Selected marker number</param>
        /// <param name="afspFlag">Flag when User execute next peak from Window 3 Spectrum</param>
        private void GetNextPeakFromFloatTrace(double xStart, double sampleIntvl, ArraySegmentEx<float> traceY, int mkrNum, bool afspFlag)
        {
            // User inputs marker number starting from 1. Subtracting 1 from it to get the array index
            int mkrIndex = mkrNum - 1;

            // Same flow as the double next-peak helper, but point X values are computed from
            // xStart and sampleIntvl.
            double markerYPeak = _markerY[mkrIndex].Value; // The default value

            // If the present X Value of the marker is not exactly in the displayed trace,
            // we have to get the existing marker point index and 
            // Look for the lower limit peak for the previous point that is actually displayed on the trace
            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Ref)
            {
                // Uses the arithmetic GetPeakIndex overload, since float traces carry no X array;
                // the trace length bounds the index.
                int peakIndex = GetPeakIndex(xStart, sampleIntvl, traceY.Length, _markerXAbs[mkrIndex].Value);
                markerYPeak = traceY[peakIndex];
                _paramPeakSearch.CalcNextLower(xStart, sampleIntvl, traceY, _markerXAbs[mkrIndex], markerYPeak, false);
            }
            else
            {
                _paramPeakSearch.CalcNextLower(xStart, sampleIntvl, traceY, _markerXAbs[mkrIndex], markerYPeak, afspFlag);
            }
            // An Off marker is switched to Normal and turned on after its search.
            if ((MarkerMode)_markerMode[mkrIndex].Value == MarkerMode.Off)
            {
                _markerMode[mkrIndex].Value = MarkerMode.Normal;
                _markerState[mkrIndex].Value = true;
            }

            if (_selectedMarker.Value != mkrNum)
            {
                _selectedMarker.Value = mkrNum;
            }
        }

        /// <summary>
        /// Function for getting the marker-displayed index of the selected marker
        /// </summary>
        /// <param name="traceX">The X-axis trace</param>
        /// <param name="markerXAbsVal">The Value of the marker</param>
        /// <returns>The index of the trace where the marker is pointed. Typically the starting index</returns>
        private int GetPeakIndex(ArraySegmentEx<double> traceX, double markerXAbsVal)
        {
            // Returns 0 when no point after the first lies to the right of the marker. This covers
            // an empty trace and a marker at or beyond the last X.
            int index = 0; //Default index

            // Stops at the first point, from index 1 on, whose X exceeds the marker X, so X is
            // expected to increase along the trace. It then picks the closer of that point and the
            // one before it by comparing squared distances.
            for (int i = 0; i < traceX.Length; i++)
            {
                if (traceX[i] > markerXAbsVal && (i - 1) >= 0)
                {
                    double deltaLowPt = (traceX[i - 1] - markerXAbsVal) * (traceX[i - 1] - markerXAbsVal);
                    double deltaHighPt = (traceX[i] - markerXAbsVal) * (traceX[i] - markerXAbsVal);

                    // Choose the lower delta peak value
                    if (deltaLowPt <= deltaHighPt)
                    {
                        // Ties go to the lower index. For example, with X = 0, 1, 2, 3 and marker
                        // 1.4, the loop stops at index 2; the squared distances are 0.16 and 0.36,
                        // so index 1 is returned.
                        index = i - 1;
                    }
                    else
                    {
                        // When the later point is closer, the point after it is also tried. For
                        // example, marker 1.6 stops at index 2 with 0.36 against 0.16; index 3
                        // gives 1.96, so index 2 stays.
                        index = i;
                        if (i + 1 < traceX.Length)
                        {
                            deltaHighPt = (traceX[i] - markerXAbsVal) * (traceX[i] - markerXAbsVal);
                            double deltaVeryHighPt = (traceX[i + 1] - markerXAbsVal) * (traceX[i + 1] - markerXAbsVal);
                            // Choose the lower delta peak value
                            if (deltaVeryHighPt < deltaHighPt)
                            {
                                index = i + 1;
                            }
                        }
                        else
                        {
                            index = i;
                        }
                    }
                    // Only the first point beyond the marker is examined; the loop ends after one
                    // decision.
                    break;
                }
            }
            return index;
        }

		/// <summary>
		/// Same nearest-point choice as the array overload, with the X of point i computed as
		/// xStart + i * sampleIntvl. For example, xStart 0, interval 0.5 and marker 0.7 stop at
		/// point 2 (X 1.0); the squared distances are 0.04 to point 1 and 0.09 to point 2, so index
		/// 1 is returned. With a zero interval the result is always 0.
		/// </summary>
		private int GetPeakIndex(double xStart, double sampleIntvl, int traceLength, double markerXAbsVal)
		{
			int index = 0; //Default index
			double deltaLowPt;
			double deltaHighPt;
			double xLow = 0d;

			for (int i = 0; i < traceLength; i++)
			{
				// X of point i. The branch below needs it greater than the marker X with i at
				// least 1.
				xLow = i * sampleIntvl + xStart;
				if (xLow > markerXAbsVal && (i - 1) >= 0)
				{
					deltaLowPt = ((xStart + ((i - 1) * sampleIntvl)) - markerXAbsVal) * ((xStart + ((i - 1) * sampleIntvl)) - markerXAbsVal);
					deltaHighPt = ((xStart + (i * sampleIntvl)) - markerXAbsVal) * ((xStart + (i * sampleIntvl)) - markerXAbsVal);

					// Choose the lower delta peak value
					if (deltaLowPt <= deltaHighPt)
					{
						index = i - 1;
					}
					else
					{
						index = i;
						// When point i is closer, point i + 1 is compared too, if it exists.
						if (i + 1 < traceLength)
						{
							deltaHighPt = ((xStart + ((i) * sampleIntvl)) - markerXAbsVal) * ((xStart + ((i) * sampleIntvl)) - markerXAbsVal);
							double deltaVeryHighPt = ((xStart + ((i + 1) * sampleIntvl)) - markerXAbsVal) * ((xStart + ((i + 1) * sampleIntvl)) - markerXAbsVal);
							// Choose the lower delta peak value
							if (deltaVeryHighPt < deltaHighPt)
							{
								index = i + 1;
							}
						}
						else
						{
							index = i;
						}
					}
					break;
				}
			}
			// 0 unless a point after the first lies to the right of the marker.
			return index;
		}
	}
}

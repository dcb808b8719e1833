/*
 * Keeps the demodulation measurement's marker parameters in step through dependency objects that
 * rerun when the parameters named as their superiors change. MarkerXFormatDepInfo works out how
 * many digits a marker's X readout needs from the sweep time, the span or the sample interval,
 * then flips a flag so the marker display refreshes. MarkerXDepInfo converts in both directions
 * between the absolute position in MarkerXAbs and the shown MarkerX, which in Delta mode is
 * relative to a reference marker. MarkerRefDepInfo makes a marker a Delta when its reference is
 * set and turns the reference on, using DockRefMarker to copy the trace, X and Y across. Marker
 * numbers held in MarkerRef and SelectedMarker are one-based, while array indices are zero-based.
 */
using System;

using Keysight.SA.Data;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements.ADemod {
    // class to update the formatting of MarkerXFormat when markerx changes
    public class MarkerXFormatDepInfo : global::Common.DR.DataObjDepInfo {
    
        IEnumParameter _markerMode; // overall mode for the marker (off, single, etc)
        IEnumParameter _markerTrace; // which trace, for demodchanging
        ITimeParameter _sweepTime; // useful in AF for determining accuracy
        IIntParameter _demodWaveformPoints; // demod measurements, determining accuracy
        IFrequencyParameter _afStartFreq, _afStopFreq; // if in AF, mini-span values
        IFrequencyParameter _span, _cf; // if in spectrum mode
        ITimeParameter _postDemodSampleIntvl; // if demod, determine accuracy
        ITimeFreqParameter _markerX;

        IBooleanParameter _markerXFormat;
        /// <summary>
        /// Both caches start at -999, so the first Adjust with a normal value sees a change and
        /// sets an accuracy; time and frequency are cached apart so each axis keeps its own last
        /// digit.
        /// </summary>
        int _lowestDigTime = -999; // used to only calculate accuracy if the digit actually changes
        int _lowestDigFreq = -999;
        int _index; // window number 

        /// <summary>
        /// The base object watches MarkerX[index], and _markerX below is that same element cast to
        /// its time/frequency type.
        /// </summary>
        public MarkerXFormatDepInfo(IDataDictionary dict, int index)
            : base(dict.SafeGet<IParameterArray>("MarkerX")[index], Superiors(index), ("MarkerXFormat[" + index.ToString() + "]") ) {
            _data = dict;
            _index = index;

            _markerMode = dict.SafeGet<IEnumParameterArray>("MarkerMode")[index];
            _markerTrace = dict.SafeGet<IEnumParameterArray>("MarkerTraceNum")[index];
            _sweepTime = dict.SafeGet<ITimeParameter>("Sweep Time");
            _afStartFreq = dict.SafeGet<IFrequencyParameter>("AFStartFreq");
            _afStopFreq = dict.SafeGet<IFrequencyParameter>("AFStopFreq");
            _span = dict.SafeGet<IFrequencyParameter>("Span");
            _cf = dict.SafeGet<IFrequencyParameter>("Center Frequency");
            _markerX = (ITimeFreqParameter)_externalObj;
            _markerXFormat = dict.SafeGet<IBooleanParameterArray>("MarkerXFormatChanged")[index];

            // Only the AM, FM and PM dictionaries fetch the post-demod sample interval and the
            // waveform point count; for any other name these two fields stay null.
            if ( _data.Name == "AM" || _data.Name == "FM" || _data.Name == "PM" ) {
                _postDemodSampleIntvl = dict.SafeGet<ITimeParameter>("PostDemodActualSampleInterval");
                _demodWaveformPoints = dict.SafeGet<IIntParameter>("DemodWaveformPoints");
            }
            
        }

        /// <summary>
        /// Picks the lowest significant digit for the marker's X axis from the window its trace
        /// sits in, sets it as a time or frequency accuracy, and then flips MarkerXFormatChanged.
        /// It returns early, with no flip, when the marker is Off or when the digit has not moved.
        /// </summary>
        public override void Adjust() {
            if ( (MarkerMode)_markerMode.Value == BriroDor.Types.MarkerMode.Off ) return;

            int win;
            int timeFactor;
            // The default of 3 stays in place only for the FMSTereo dictionary, which reads no
            // waveform point count here.
            int demodResFactor = 3;
            if ( _data.Name != "FMSTereo" ) {
                win = MarkerUtil.Window((MarkerTrace)_markerTrace.Value);
                // Example: 1001 waveform points gives floor(log10 1001) = 3, the same value as the
                // FMSTereo default.
                demodResFactor = (int)Math.Floor(Math.Log10(_demodWaveformPoints.Value));
            } else {
                win = MarkerStereoUtil.Window((MarkerTrace_Stereo)_markerTrace.Value);
            }

            // Window 2 gets a time accuracy. Example: a sweep time of 0.01 s with factor 3 gives
            // floor(-2) - 3 = -5, so AccuracyFactory.Fixed receives 5.
            if ( win == 2 ) { // AF spectrum
                timeFactor = (int)Math.Floor(Math.Log10(_sweepTime.Value)) - demodResFactor;
                // Returning here also skips the flag flip at the end, so markers are reformatted
                // only when the digit really changes.
                if ( timeFactor == _lowestDigTime ) // no change, don't recalculate
                    return;
                _lowestDigTime = timeFactor;
                _markerX.TimeAccuracy = AccuracyFactory.Fixed(-timeFactor);
            }

            // minispan for FM/PM
            else if ( _data.Name == "FM" && ( win == 4 || win == 5 ) ) {
                // in spectrum, in minispan
                if ( _postDemodSampleIntvl.Value > Double.Epsilon ) // natural in constant time
                    timeFactor = (int)Math.Floor(Math.Log10(_postDemodSampleIntvl.Value));
                else // natural in constant RBW
                    timeFactor = (int)Math.Floor(Math.Log10(_sweepTime.Value)) - demodResFactor;
                // A sample interval above Double.Epsilon sets the digit directly. Example: 2e-5 s
                // gives floor(-4.7) = -5 and Fixed(5). A zero or negative interval falls back to
                // the sweep time formula.
                if ( timeFactor == _lowestDigTime ) // no change, don't recalculate
                    return;
                _lowestDigTime = timeFactor;
                _markerX.TimeAccuracy = AccuracyFactory.Fixed(-timeFactor);
            }

            else {
                // else: spectrum mode
                double span, cf;
                // Window 3 takes its span from the AF start and stop frequencies; every other
                // window uses the main Span parameter.
                if ( win == 3 ) {
                    span = _afStopFreq.Value - _afStartFreq.Value;
                    cf = (_afStopFreq.Value);
                } else {
                    span = _span.Value;
                    cf = (_cf.Value + span/2.0);
                }
                
                // The digit is kept three decades below the span. Example: a 1 MHz span gives 6 -
                // 3 = 3 and Fixed(-3), while a 10 kHz span gives 1 and Fixed(-1).
                int resFactor = (int)Math.Floor(Math.Log10(span)) - 3;
                if ( resFactor == _lowestDigFreq ) return;

                _lowestDigFreq = resFactor;

                // After either accuracy is set, control falls through to flip
                // MarkerXFormatChanged. Flipping, rather than setting a fixed value, makes sure
                // the flag changes on every update that gets this far.
                _markerX.FrequencyAccuracy = AccuracyFactory.Fixed(-resFactor);
            }


            // accuracy changed, update the markers
            _markerXFormat.Value = !_markerXFormat.Value;
            return;
            
        }

        /// <summary>
        /// These names, with MarkerMode and MarkerTraceNum taken at the same marker index, are the
        /// parameters whose changes rerun Adjust.
        /// </summary>
        private static string[] Superiors(int index) {
            return new string[] {
                    ("MarkerMode[" + index.ToString() + "]"),
                    ("MarkerTraceNum[" + index.ToString() + "]"),
                    "Sweep Time",
                    "AFStartFreq",
                    "AFStopFreq",
                    "Span",
                    "Center Frequency", 
                    "DemodWaveformPoints"
            };
        }
    }



    // this object is used to update the MarkerX if the marker is docked 
    public class MarkerXDepInfo : global::Common.DR.DataObjDepInfo {

        IIntParameter _selectedMarker;
        IEnumParameter _markerMode;
        /// <summary>
        /// The whole array is kept so the reference marker's absolute position can be read by its
        /// index.
        /// </summary>
        IDoubleParameterArray _markerXAbsArray; // needed when action is triggered from refchanged
        IDoubleParameter _markerXAbs; // needed to find the absolute marker position.
        int _markerIndex; // needed to tell who we are
        ITimeFreqParameter _markerX;  // the actual parameter being changed
        IIntParameter _referenceMarker;
        IEnumParameter _markerTrace;
        ITimeParameter _postDemodSampleIntvl;

        /// <summary>
        /// _markerX is fetched again from the MarkerX array below, and it is the same element the
        /// base object watches.
        /// </summary>
        public MarkerXDepInfo(IDataDictionary dict, int index) 
            : base(dict.SafeGet<IParameterArray>("MarkerX")[index],
            Superiors(index), ("MarkerX[" + index.ToString() + "]")) {

            _data = dict;
            _selectedMarker = dict.SafeGet<IIntParameter>("SelectedMarker");
            _markerMode = dict.SafeGet<IEnumParameterArray>("MarkerMode")[index];
            _markerXAbsArray = dict.SafeGet<IDoubleParameterArray>("MarkerXAbs");
            _markerXAbs = _markerXAbsArray[index];
            _referenceMarker = dict.SafeGet<IIntParameterArray>("MarkerRef")[index];
            _markerTrace = dict.SafeGet<IEnumParameterArray>("MarkerTraceNum")[index];
            _markerX = dict.SafeGet<ITimeFreqParameterArray>("MarkerX")[index];
            // Only FM fetches the sample interval, and FirstChange reads it only when the name is
            // FM.
            if ( _data.Name == "FM" )
                _postDemodSampleIntvl = dict.SafeGet<ITimeParameter>("PostDemodActualSampleInterval");
            _markerIndex = index;

            
        }

        /// <summary>
        /// Derives the shown MarkerX from the absolute positions. Example: a Delta marker whose
        /// MarkerRef is 1, with an absolute X of 5.0 while marker 1 sits at 2.0, shows 3.0. Modes
        /// other than Off, Single, Marker1 and Delta leave the value as it is.
        /// </summary>
        public override void Adjust() {
            MarkerMode mode = (MarkerMode)_markerMode.Value;
            if ( mode == BriroDor.Types.MarkerMode.Off )
                return;
            if ( mode == BriroDor.Types.MarkerMode.Single || mode == BriroDor.Types.MarkerMode.Marker1 )
                _externalObj.Value = _markerXAbs.Value;
            else if ( mode == BriroDor.Types.MarkerMode.Delta ) {
                // MarkerRef holds a one-based marker number, so 1 is subtracted to index the
                // arrays.
                int refpos = _referenceMarker.Value - 1;
                _externalObj.Value = _markerXAbs.Value - _markerXAbsArray[refpos].Value;
            }
        }

        /// <summary>
        /// Runs in the opposite direction to Adjust. When MarkerX itself is changed, it selects
        /// this marker (one-based), may snap the value, and then writes MarkerXAbs back from it.
        /// </summary>
        public override void FirstChange() {
            base.FirstChange();
            MarkerMode mode = (MarkerMode)_markerMode.Value;
            if ( mode == BriroDor.Types.MarkerMode.Off ) return;
            _selectedMarker.Value = _markerIndex + 1;
            double newXVal = ((ITimeFreqParameter)_externalObj).Value;
            
            // natural calculations for demod/minispan
            if ( _data.Name == "FM" ) {
                if ( (MarkerTrace)_markerTrace.Value == MarkerTrace.RfEnvelope ||
                        (MarkerTrace)_markerTrace.Value == MarkerTrace.DemodRaw ) {
                            if ( _postDemodSampleIntvl.Value > Double.Epsilon ) {
                                // Snaps X to the nearest whole multiple of the sample interval.
                                // Example: an interval of 1e-4 and X = 3.26e-4 round to 3, which
                                // gives 3e-4. The snapped value is written back to MarkerX between
                                // the resolver's DeferResolve and Resolve calls.
                                double natural = Math.Round( newXVal / _postDemodSampleIntvl.Value );
                                newXVal = natural * _postDemodSampleIntvl.Value;
                                _dependencyResolver.DeferResolve();
                                _markerX.Value = newXVal;
                                _dependencyResolver.Resolve();
                            }
                }
            }

            if ( mode == BriroDor.Types.MarkerMode.Single || mode == BriroDor.Types.MarkerMode.Marker1 ) {
                _markerXAbs.Value = newXVal;
            } else if ( mode == BriroDor.Types.MarkerMode.Delta ) {
                int refpos = _referenceMarker.Value - 1;
                // This is the inverse of Adjust's Delta case. Example: a relative X of 3.0 plus
                // the reference's 2.0 stores an absolute 5.0.
                _markerXAbs.Value = newXVal + _markerXAbsArray[refpos].Value;
            }

        }

        /// <summary>
        /// Builds 14 names: this marker's mode, its reference, and MarkerXAbs for markers 0 to 11,
        /// so a move of any of those markers, the reference included, reruns this marker's Adjust.
        /// </summary>
        private static string[] Superiors(int index) {
            string[] sups = new string[2 + 12];

            sups[0] = "MarkerMode[" + index.ToString() + "]";
            sups[1] = "MarkerRef[" + index.ToString() + "]";
            for (int i = 0; i < 12; i++) {
                sups[2 + i] = "MarkerXAbs[" + i.ToString() + "]";
            }
            return sups;
        }

        // This will move the referenced marker to follow the current marker's position (or vice versa)
        // for formatting MarkerY in demod
        public static void DockRefMarker(IDataDictionary data, int index) {
            // Copies the trace choice and absolute X of the marker at index onto its reference
            // marker. It then reads the trace's Y at that X and stores it in the reference's
            // MarkerY, converted to the units in use.
            int refmarker = (data["MarkerRef"] as IIntParameterArray)[index].Value - 1;
            

            // need to sync things up here
            if ( data.Name != "FMSTereo" ) {
                IEnumParameterArray markerTrace = data["MarkerTraceNum"] as IEnumParameterArray;
                MarkerTrace actualMarker = (MarkerTrace)markerTrace[index].Value;
                if ( actualMarker != (MarkerTrace)markerTrace[refmarker].Value ) {
                    markerTrace[refmarker].Value = actualMarker;
                }

                // store abs markerx value
                IDoubleParameterArray markerXAbsArray = data["MarkerXAbs"] as IDoubleParameterArray;
                double markerXAbs = markerXAbsArray[index].Value;
                markerXAbsArray[refmarker].Value = markerXAbs;

                ADemodResults metrics = data["Metrics"] as ADemodResults;

                // find current point
                int point = (int) Math.Round( metrics.SpectrumPoint( actualMarker, markerXAbs ) );
                double y = metrics.FetchYFromTrace( actualMarker, point);
                if ( data.Name == "AM" ) {
                    if ( actualMarker == MarkerTrace.AfSpectrum ) {
                        // convert for units
                        IEnumParameter amSpecUnit = data.SafeGet<IEnumParameter>("AfSpectrumUnitAM");
                        IFrequencyParameter resBw = data.SafeGet<IFrequencyParameter>("AFResBW");
                        // coerce to a measurement-based decibel equivalent of dbcperhz
                        // 45.62293 is coerced from newvalue - oldvalue = 77.95371 - 33.3308
                        // where percent = 1 and dbc/hz = 0.707 = 33.30838
                        double dbCoercion = 45.62293D + 10 * Math.Log10(resBw.Value);

                        // markerY needs to be converted back from db to power factor

                        switch ( (AfSpectrumUnitAM)amSpecUnit.Value ) {
                            // Percent turns the dB reading into a linear amplitude ratio. Example:
                            // y = -20 gives 10^-1 = 0.1.
                            case AfSpectrumUnitAM.Percent:
                                (data["MarkerY"] as ISwitchableParameterArray)[refmarker].Value =
                                    Math.Pow( 10, y/20 );
                                break;
                            // DbAm stores the trace value in dB as it is.
                            case AfSpectrumUnitAM.DbAm:
                                (data["MarkerY"] as ISwitchableParameterArray)[refmarker].Value =
                                    y;
                                break;
                            case AfSpectrumUnitAM.DbcPerHz:
                                (data["MarkerY"] as ISwitchableParameterArray)[refmarker].Value =
                                    y - dbCoercion;
                                break;
                        }
                    } else {
                        (data["MarkerY"] as ISwitchableParameterArray)[refmarker].Value =
                            y;
                    }
                } else {
                    (data["MarkerY"] as ISwitchableParameterArray)[refmarker].Value =
                        ( ( actualMarker == MarkerTrace.AfSpectrum && !IsAfSpectrumTraceInLogScale( data) ) ?
                                Math.Pow( 10, y / 20 ) : y );
                }
            } else {
                IEnumParameterArray markerStereoTrace = data["MarkerTraceNum"] as IEnumParameterArray;
                MarkerTrace_Stereo actualMarker = (MarkerTrace_Stereo)markerStereoTrace[index].Value;
                if ( actualMarker != (MarkerTrace_Stereo)markerStereoTrace[refmarker].Value ) {
                    markerStereoTrace[refmarker].Value = actualMarker;
                }

                // store abs markerx value
                IDoubleParameterArray markerXAbsArray = data.SafeGet<IDoubleParameterArray>("MarkerXAbs");
                double markerXAbs = markerXAbsArray[index].Value;
                markerXAbsArray[refmarker].Value = markerXAbs;

                ADemodResults metrics = data["Metrics"] as ADemodResults;
                int point = (int) Math.Round ( metrics.SpectrumPoint( actualMarker, markerXAbs ) );
                // convert from db to pcnt
                double y = metrics.FetchYFromTrace( actualMarker, point );
                ISwitchableParameter markerYRef = (data["MarkerY"] as ISwitchableParameterArray)[refmarker];

                // Each of the five spectrum traces is stored as a linear ratio, 10^(y/20). Every
                // other stereo trace keeps the raw value.
                switch ( actualMarker ) {
                    case MarkerTrace_Stereo.MPXSpectrum:
                    case MarkerTrace_Stereo.MonoSpectrum:
                    case MarkerTrace_Stereo.StereoSpectrum:
                    case MarkerTrace_Stereo.LeftSpectrum:
                    case MarkerTrace_Stereo.RightSpectrum:
                        markerYRef.Value = Math.Pow ( 10, y/20 );
                        break;
                    default:
                        markerYRef.Value = y;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true when the dictionary's AF spectrum unit is a dB unit. Names other than AM,
        /// FM and PM return false, which DockRefMarker treats as linear.
        /// </summary>
        private static bool IsAfSpectrumTraceInLogScale(IDataDictionary data) {
            switch ( data.Name ) {
                case "AM": {
                        IEnumParameter amSpecUnit = data.SafeGet<IEnumParameter>("AfSpectrumUnitAM");
                        return  ((AfSpectrumUnitAM)amSpecUnit.Value).Equals(AfSpectrumUnitAM.DbAm) || 
                                ((AfSpectrumUnitAM)amSpecUnit.Value).Equals(AfSpectrumUnitAM.DbcPerHz);
                    }
                case "FM": {
                        IEnumParameter fmSpecUnit = data.SafeGet<IEnumParameter>("AfSpectrumUnitFM");
                        return ((AfSpectrumUnitFM)fmSpecUnit.Value).Equals(AfSpectrumUnitFM.DbHz);
                    }
                case "PM": {
                        IEnumParameter pmSpecUnit = data.SafeGet<IEnumParameter>("AfSpectrumUnitPM");
                        return  ((AfSpectrumUnitPM)pmSpecUnit.Value).Equals(AfSpectrumUnitPM.DbRad) || 
                                ((AfSpectrumUnitPM)pmSpecUnit.Value).Equals(AfSpectrumUnitPM.DbDeg);
                    }
                default: return false;
            }
        }
    }

    // represents the updates for MarkerXAbs
    public class markerXAbsDepInfo : global::Common.DR.DataObjDepInfo {

        /// <summary>
        /// The superior list is empty, so no other parameter makes this object recompute.
        /// MarkerXAbs is written directly by the marker classes above.
        /// </summary>
        public markerXAbsDepInfo(IDataDictionary dict, int index )
            : base(dict.SafeGet<IParameterArray>("MarkerXAbs")[index],
            _sups, ("MarkerXAbs[" + index.ToString() + "]")) {
                _data = dict;
        }

        static string[] _sups = new string[0];

        
    }
        

    // when one of the marker refs change (1-4), it means the dependent must be a delta, if it 
    // isn't, it must become a delta with the matching trace type as the current one.
    public class MarkerRefDepInfo : global::Common.DR.ParameterArrayDepInfo {

        const int POINTS = 1001;
        IEnumParameterArray _markerMode;
        IIntParameter _selectedMarker; // if MarkerRef changes, the delta's thats effected by the change will also update the selected marker
        IDoubleParameterArray _markerXAbs;
        IEnumParameterArray _markerTrace;
        IIntParameterArray _referenceMarker;
        ITimeFreqParameterArray _markerX;
        /// <summary>
        /// Watches the whole MarkerRef array. ElementFirstChanged is then called with the index of
        /// the element that was set.
        /// </summary>
        public MarkerRefDepInfo(IDataDictionary dict) : base(dict.SafeGet<IIntParameterArray>("MarkerRef"), dict) {
            _data = dict;
            ConnectDataTouchedEvent();

            // get the relevant parameters
            _markerMode = dict.SafeGet<IEnumParameterArray>("MarkerMode");
            _selectedMarker = dict.SafeGet<IIntParameter>("SelectedMarker");
            _markerXAbs = dict.SafeGet<IDoubleParameterArray>("MarkerXAbs");
            _markerTrace = dict.SafeGet<IEnumParameterArray>("MarkerTraceNum");
            _markerX = dict.SafeGet<ITimeFreqParameterArray>("MarkerX");
            _referenceMarker = (IIntParameterArray)_externalObj;
        }


        /// <summary>
        /// Setting a marker's reference forces that marker into Delta mode and turns its reference
        /// on if it is Off. It also keeps the delta's relative X in step, and finally selects the
        /// marker.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged) {
            
            int index = indexThatChanged;
            
            if ( (BriroDor.Types.MarkerMode)_markerMode[index].Value != BriroDor.Types.MarkerMode.Delta) {
                _markerMode[index].Value = BriroDor.Types.MarkerMode.Delta;
                // A marker that was Off before this change has no sensible position yet, so its
                // absolute X is set from a trace point through SpectrumX.
                if ((BriroDor.Types.MarkerMode)_markerMode[index].PreviousValue == BriroDor.Types.MarkerMode.Off) {
                    // initialize markerXAbs to sensible position
                    ADemodResults met = (ADemodResults)(_data["Metrics"]);
                    int window = 1; // default to window 1
                    // When the dictionary has no CurrentWindow parameter, window 1 is assumed.
                    if ( _data.Contains("CurrentWindow") ) {
                        window = (_data["CurrentWindow"] as IIntParameter).Value;
                    }
                    if ( _data.Name == "FM" ) {
                        // In FM windows 4 and 5 the marker starts at point 0. Every other case
                        // starts it at point 500.
                        if ( window == 4 || window == 5 ) { // if in minispan, set to zero, all else 500
                            _markerXAbs[index].Value = met.SpectrumX(_markerTrace[index], 0);
                        } else
                            _markerXAbs[index].Value = met.SpectrumX(_markerTrace[index], 500);
                    } else
                        _markerXAbs[index].Value = met.SpectrumX(_markerTrace[index], 500);
                }

                // update marker need to replace "docked to marker N" txt
                int refmarker = _referenceMarker[index].Value - 1;
                // A reference that is Off is turned on as Marker1 and docked, so it takes this
                // marker's trace and absolute X.
                if ( (BriroDor.Types.MarkerMode)_markerMode[refmarker].Value == BriroDor.Types.MarkerMode.Off) {
                    _markerMode[refmarker].Value = BriroDor.Types.MarkerMode.Marker1;
                    // before updating markerX, update marker refs parameters, so the x axis formatter knows where to look
                    MarkerXDepInfo.DockRefMarker(_data, index);
                }


            } else {
                // if the reference marker is off, make it a Marker1, and update it's trace type
                // and markerxabs parameters as needed. Also update MarkerX for delta
                int refmarker = _referenceMarker[index].Value - 1;
                // The existing-Delta branch docks an Off reference in the same way, then
                // recomputes the relative X against the reference's new position.
                if ((BriroDor.Types.MarkerMode)_markerMode[refmarker].Value == BriroDor.Types.MarkerMode.Off) {
                    _markerMode[refmarker].Value = BriroDor.Types.MarkerMode.Marker1;
                    MarkerXDepInfo.DockRefMarker(_data, index);
                }
                // Example: absolute values of 5.0 for this marker and 2.0 for its reference give
                // MarkerX = 3.0.
                _markerX[index].Value = _markerXAbs[index].Value - _markerXAbs[refmarker].Value;
            }

            // init selectedmarker so that this marker becomes highlighted
            _selectedMarker.Value = indexThatChanged + 1;


        }






    }
    
}

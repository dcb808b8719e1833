// /***************************************************************************
// Name :     MarkerModeDepInfo.cs
// Description: Required data for each marker mode, hidden from extension in File Panel. 
// ***********************************************
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ADemod
{
	#region File Marker Mode Panel (Data Dictionary object names)

	/// <summary>
	/// Reacts to a change of one marker's mode. It releases or claims the reference marker of a
	/// delta pair, clears the state flag, places a newly active marker and makes it the selected
	/// marker. InitializeMarkerPosition is also called by the marker state handler.
	/// </summary>
	public class MarkerModeDepInfo : global::Common.DR.DataObjDepInfo
	{
		private const int POINTS = 1001;
		private IEnumParameter _markerMode;
		private IIntParameter _refMarker;
		private ITimeFreqParameter _markerX;
		private IDoubleParameter _markerXAbs;
		private IEnumParameter _markerTrace;
		private IBooleanParameter _markerTraceAutoInit;
        private IIntParameter _selectedMarker;
        private IBooleanParameter _markerState;

        /// <summary>
        /// Zero-based slot of this marker in every per-marker array, while the marker numbers
        /// stored in MarkerRef and SelectedMarker are one-based.
        /// </summary>
        private int _mkrIndex;

        /// <summary>
        /// The superior list is built from _sups, which has no entries, together with the "[index]"
        /// suffix. The object name follows the MarkerMode[index] pattern that
        /// ADemodMarkerStateDepInfo lists as its superior.
        /// </summary>
        public MarkerModeDepInfo(IDataDictionary dict, int index) :
            //call base constructor
            base(dict.SafeGet<IParameterArray>("MarkerMode")[index],
                 DepUtil.WrapString("", _sups, "[" + index + "]"), "MarkerMode[" + index + "]")
        {
			//save parameters
			_data = dict;

            // Connect data touched events if needed for Reactive Main case
            ConnectDataTouchedEvent();

            // Read through _externalObj rather than the dictionary. The cast fails unless that
            // object is an enum parameter.
            _markerMode = (IEnumParameter)_externalObj;
			_refMarker = dict.SafeGet<IIntParameterArray>("MarkerRef")[index];
			_markerX = dict.SafeGet<ITimeFreqParameterArray>("MarkerX")[index];
            _markerXAbs = dict.SafeGet<IDoubleParameterArray>("MarkerXAbs")[index];
			_markerTrace = dict.SafeGet<IEnumParameterArray>("MarkerTraceNum")[index];
			_markerTraceAutoInit = dict.SafeGet<IBooleanParameterArray>("MarkerTraceAuto")[index];
            // SelectedMarker is one shared scalar, not a per-marker array, so the last marker to
            // become active wins.
            _selectedMarker = dict.SafeGet<IIntParameter>("SelectedMarker");
            _markerState = dict.SafeGet<IBooleanParameterArray>("MarkerState")[index];

            _mkrIndex = index;
		}

		/// <summary>
		/// Steps run in this order: release the old delta reference, handle the new mode, then
		/// update the selected marker. Because of this order, a reference freed in the first step
		/// can be claimed again in the Delta branch.
		/// </summary>
		public override void FirstChange()
		{
			MarkerMode markerMode = (MarkerMode)_markerMode.Value;
            MarkerMode markerModePrev = (MarkerMode)_markerMode.PreviousValue;

			// Leaving Delta frees the current reference marker only if it is still RefTarg, so a
			// reference set to Norm survives. MarkerRef is one-based: MarkerRef 3 addresses
			// MarkerMode[2]. For a Delta to Delta change, this step may turn the reference Off,
			// and the Delta branch below turns it back to RefTarg.
			if (markerModePrev == MarkerMode.Delta)
			{
				int mkrPtr = _refMarker.Value - 1;
				IEnumParameter refMarkerStat = _data.SafeGet<IEnumParameterArray>("MarkerMode")[mkrPtr];
				if ((MarkerMode)refMarkerStat.Value == MarkerMode.RefTarg)
				{
					refMarkerStat.Value = MarkerMode.Off;
				}
			}
			// Off: delta markers that point at this one become Norm, the state flag is cleared,
			// and the X position becomes NaN.
			if (markerMode == MarkerMode.Off)
			{
				// Marker OFF: turn off reference target marker (if any), no tracking
				RefMarkerTurnoff();
                MarkerStateTurnoff();

                // NaN marks the marker as unplaced. The Norm/RefTarg branch tests for it to decide
                // whether to place the marker again on the next turn-on.
                _markerXAbs.Value = Double.NaN;
            }
            else if (markerMode == MarkerMode.Norm || markerMode == MarkerMode.RefTarg)
			{
				// Norm or Reference target marker
				if (markerModePrev == MarkerMode.Off)
				{
					// A marker switched on from Off is placed only when its X is NaN, so a
					// position that already holds a number is kept.
					if (Double.IsNaN(_markerXAbs.Value))
					{
						// Marker initial position
						InitializeMarkerPosition(_data, _mkrIndex);

                        // Y must be read after the position is set, because it is taken from the
                        // trace at the new MarkerXAbs.
                        InitializeMarkerYFromTrace(_data, _mkrIndex);
					}
				}
			}
			else if (markerMode == MarkerMode.Delta)
			{
				// Delta marker: check on if marker has been activated
				if ((MarkerMode)(_markerMode.PreviousValue) == MarkerMode.Off)
				{
                    // Unlike the Norm case, a delta marker coming from Off is always placed,
                    // whatever its X value, and its Y is not read here.
                    InitializeMarkerPosition(_data, _mkrIndex);
				}

				// Check status of reference marker, if it is OFF, needs to turn it on
				int mkrPtr = _refMarker.Value - 1;
				IEnumParameterArray markerModeArray = _data["MarkerMode"] as IEnumParameterArray;
				// An Off reference is switched to RefTarg and docked. A reference that is already
				// Norm or RefTarg keeps its mode.
				if ((MarkerMode)(markerModeArray[mkrPtr].Value) == MarkerMode.Off)
				{
					markerModeArray[mkrPtr].Value = MarkerMode.RefTarg;

                    // Needs to update marker X if ref marker was just activated,
                    // so that it displays correctly on screen all times they are on
                    MarkerXDepInfo.DockRefMarker(_data, _mkrIndex);
                }
				// If previous state was Delta marker, need to update Marker X
				if ((MarkerMode)_markerMode.PreviousValue == MarkerMode.Delta)
				{
					// For a Delta to Delta change the delta is docked to the reference again. If
					// the reference was also just turned on above, DockRefMarker runs twice.
					MarkerXDepInfo.DockRefMarker(_data, _mkrIndex);
				}
			}

			// Update Selected Marker if active 
            if ((MarkerMode)_markerMode.Value != MarkerMode.Off)
            {
                // SelectedMarker is one-based: index 0 selects marker 1.
                _selectedMarker.Value = _mkrIndex + 1;
            }
 
		}
        
        #region Initialize Marker
        // ******************************************************************* 
        public static void InitializeMarkerPosition(IDataDictionary data, int index)
        {
            //set default window to main
            int markerDefaultWindow = 1;
            // The window defaults to 1 when the dictionary has no CurrentWindow entry. The window
            // then picks the trace and the X unit (frequency for windows 1 and 3, time for 2, 4
            // and 5), and finally the X value.
            if (data.Contains("CurrentWindow"))
            {
                markerDefaultWindow = (data["CurrentWindow"] as IIntParameter).Value;
            }
            IEnumParameter markerTrace = data.SafeGet<IEnumParameterArray>("MarkerTraceNum")[index];
            ITimeFreqParameter markerX = data.SafeGet<ITimeFreqParameterArray>("MarkerX")[index];
            IDoubleParameter markerXAbs = data.SafeGet<IDoubleParameterArray>("MarkerXAbs")[index];
            ADemodResults metrics;

            // A dictionary named "FMSTereo" takes the stereo branch with MarkerTrace_Stereo
            // values; every other name uses MarkerTrace.
            if (((ISaveRecallable)data).Name != "FMSTereo") // For mono format
            {
                // For the FM and AM demod types, window 4 is remapped by the view: AfSpectrum
                // gives 3, Demod gives 2, and any other view gives 1. Other demod types keep
                // window 4 and get the RfEnvelope trace.
                if (ADemodUtils.CurrentDemodType == DemodType.FmDemod || ADemodUtils.CurrentDemodType == DemodType.AmDemod)
                {
                    // in case view changes lets do this          
                    if (markerDefaultWindow == 4)
                    {
                        ADemodViews currentView = (ADemodViews)(data["View"] as IEnumParameter).Value;

                        switch (currentView)
                        {
                            case ADemodViews.AfSpectrum:
                                markerDefaultWindow = 3;
                                break;
                            case ADemodViews.Demod:
                                markerDefaultWindow = 2;
                                break;
                            default:
                                markerDefaultWindow = 1;
                                break;
                        }
                    }
                }

                // Set the default location based on the selected window
                switch (markerDefaultWindow)
                {
                    case 1:
                        markerTrace.Value = MarkerTrace.RfSpectrum;
                        markerX.InternalUnit = TimeFrequencyUnit.FrequencyHz;
                        break;
                    case 2:
                        markerTrace.Value = MarkerTrace.Demod;
                        markerX.InternalUnit = TimeFrequencyUnit.TimeS;
                        break;
                    case 3:
                        markerTrace.Value = MarkerTrace.AfSpectrum;
                        markerX.InternalUnit = TimeFrequencyUnit.FrequencyHz;
                        break;
                    case 4:
                        markerTrace.Value = MarkerTrace.RfEnvelope;
                        markerX.InternalUnit = TimeFrequencyUnit.TimeS;
                        break;
                    case 5:
                        markerTrace.Value = MarkerTrace.DemodRaw;
                        markerX.InternalUnit = TimeFrequencyUnit.TimeS;
                        break;
                    // Any window number outside 1 to 5 falls back to the RF spectrum in Hz.
                    default:
                        // places it on the center frequency
                        markerTrace.Value = MarkerTrace.RfSpectrum;
                        markerX.InternalUnit = TimeFrequencyUnit.FrequencyHz;
                        break;
                }
            }
            else // For Stereo format
            {
                ADemodViews_Stereo currentView = (ADemodViews_Stereo)(data.SafeGet<IEnumParameter>("View")).Value;
                // Window 4 is remapped by the view: RF gives 1, while MPX, Mono, Stereo and Left
                // give 2. Views not listed keep 4 and land in the default case.
                if (markerDefaultWindow == 4)
                {
                    switch (currentView)
                    {
                        case ADemodViews_Stereo.RF:
                            markerDefaultWindow = 1;
                            break;
                        case ADemodViews_Stereo.MPX:
                        case ADemodViews_Stereo.Mono:
                        case ADemodViews_Stereo.Stereo:
                        case ADemodViews_Stereo.Left:
                            markerDefaultWindow = 2;
                            break;

                    }
                }

                // Set the default location based on the selected window
                switch (markerDefaultWindow)
                {
                    case 1:
                        markerTrace.Value = MarkerTrace_Stereo.RfSpectrum;
                        markerX.InternalUnit = TimeFrequencyUnit.FrequencyHz;
                        break;
                    case 2:
                        // The demod trace follows the current view. In the RF view no case
                        // matches, so the trace keeps its earlier value while the unit still
                        // becomes seconds.
                        switch (currentView)
                        {
                            case ADemodViews_Stereo.MPX:
                                markerTrace.Value = MarkerTrace_Stereo.MPXDemod;
                                break;
                            case ADemodViews_Stereo.Mono:
                                markerTrace.Value = MarkerTrace_Stereo.MonoDemod;
                                break;
                            case ADemodViews_Stereo.Stereo:
                                markerTrace.Value = MarkerTrace_Stereo.StereoDemod;
                                break;
                            case ADemodViews_Stereo.Left:
                                markerTrace.Value = MarkerTrace_Stereo.LeftDemod;
                                break;
                            case ADemodViews_Stereo.Right:
                                markerTrace.Value = MarkerTrace_Stereo.RightDemod;
                                break;
                        }
                        markerX.InternalUnit = TimeFrequencyUnit.TimeS;
                        break;
                    case 3:
                        // The spectrum trace follows the view in the same way; an RF view leaves
                        // the trace as it was and only sets the unit to Hz.
                        switch (currentView)
                        {
                            case ADemodViews_Stereo.MPX:
                                markerTrace.Value = MarkerTrace_Stereo.MPXSpectrum;
                                break;
                            case ADemodViews_Stereo.Mono:
                                markerTrace.Value = MarkerTrace_Stereo.MonoSpectrum;
                                break;
                            case ADemodViews_Stereo.Stereo:
                                markerTrace.Value = MarkerTrace_Stereo.StereoSpectrum;
                                break;
                            case ADemodViews_Stereo.Left:
                                markerTrace.Value = MarkerTrace_Stereo.LeftSpectrum;
                                break;
                            case ADemodViews_Stereo.Right:
                                markerTrace.Value = MarkerTrace_Stereo.RightSpectrum;
                                break;
                        }
                        markerX.InternalUnit = TimeFrequencyUnit.FrequencyHz;
                        break;
                    default:
                        // places it on the center
                        markerTrace.Value = MarkerTrace_Stereo.RfSpectrum;
                        markerX.InternalUnit = TimeFrequencyUnit.FrequencyHz;
                        break;
                }
            }
            metrics = (ADemodResults)data["Metrics"];
            // Only a dictionary named "FM" with window 4 or 5 starts the marker at point 0. All
            // others use the X that metrics gives for point 500 of the chosen trace. The window
            // tested here is the value after any remapping above.
            if (((ISaveRecallable)data).Name == "FM" && (markerDefaultWindow == 4 || markerDefaultWindow == 5)) // Put at start of window
            {
                markerXAbs.Value = metrics.SpectrumX(markerTrace, 0);
            }
            else
            {
                markerXAbs.Value = metrics.SpectrumX(markerTrace, 500);
            }
            }

        // *******************************************************************
        public static void InitializeMarkerYFromTrace(IDataDictionary data, int index)
        {
            // Reads Y at the marker's current MarkerXAbs. X is turned into a trace point and
            // rounded, the trace value at that point is fetched, and spectrum traces shown in
            // linear units are then converted.
            var markerTracePars = data["MarkerTraceNum"] as IEnumParameterArray;
            MarkerTrace markerTrace;
            if (((ISaveRecallable)data).Name != "FMSTereo")
            {
                markerTrace = (MarkerTrace)markerTracePars[index].Value;

                var markerXPars = data["MarkerXAbs"] as IDoubleParameterArray;
                var markerX = markerXPars[index].Value;

                var markerYPars = data["MarkerY"] as ISwitchableParameterArray;
                var markerY = markerYPars[index] as ISwitchableParameter;

                var metrics = data["Metrics"] as ADemodResults;

                // Math.Round uses banker's rounding by default, so 12.5 maps to point 12 and 13.5
                // maps to 14.
                var metricsPoint = (int)Math.Round(metrics.SpectrumPoint(markerTrace, markerX));
                var markerYTemp = metrics.FetchYFromTrace(markerTrace, metricsPoint);
                // AM converts only the AF spectrum. Percent gives 10^(y/20), so -20 becomes 0.1.
                // DbAm keeps y. DbcPerHz subtracts the correction, which for an AFResBW of 100 is
                // 45.62293 + 20 = 65.62293. Any other unit value leaves MarkerY unchanged.
                if (((ISaveRecallable)data).Name == "AM")
                {
                    if (markerTrace == MarkerTrace.AfSpectrum)
                    {
                        var afSpAmUnits =
                            data.SafeGet<IEnumParameter>("AfSpectrumUnitAM");
                        var afSpAmRbw =
                            data.SafeGet<IFrequencyParameter>("AFResBW");
                        var correction = 45.62293 + 10 * Math.Log10(afSpAmRbw.Value);
                        switch ((AfSpectrumUnitAM)(afSpAmUnits.Value))
                        {
                            case AfSpectrumUnitAM.Percent:
                                markerY.Value = Math.Pow(10, markerYTemp / 20);
                                break;
                            case AfSpectrumUnitAM.DbAm:
                                markerY.Value = markerYTemp;
                                break;
                            case AfSpectrumUnitAM.DbcPerHz:
                                markerY.Value = markerYTemp - correction;
                                break;
                        }
                    }
                    else
                    {
                        markerY.Value = markerYTemp;
                    }
                }
                else
                {
                    // For other names, the AF spectrum is turned linear with 10^(y/20) unless its
                    // unit is logarithmic; every other trace takes y as fetched.
                    markerY.Value = markerTrace == MarkerTrace.AfSpectrum && !IsAfSpectrumTraceInLogScale(data) ? Math.Pow(10, markerYTemp / 20) : markerYTemp;
                }
            }
            else
            {
                MarkerTrace_Stereo markerTrace_Stereo = (MarkerTrace_Stereo)markerTracePars[index].Value;
                var markerXPars_Stereo = data.SafeGet<IDoubleParameterArray>("MarkerXAbs");
                var markerX_Stereo = markerXPars_Stereo[index].Value;
                var metrics = data["Metrics"] as ADemodResults;
                var metricsPoint_Stereo = (int)Math.Round(metrics.SpectrumPoint(markerTrace_Stereo, markerX_Stereo));
                var markerYTemp_Stereo = metrics.FetchYFromTrace(markerTrace_Stereo, metricsPoint_Stereo);
                var markerY_Stereo = (data["MarkerY"] as ISwitchableParameterArray)[index];
                // Stereo spectrum traces are always made linear, so 6 becomes about 2.0. All other
                // traces keep the fetched value.
                switch (markerTrace_Stereo)
                {
                    case MarkerTrace_Stereo.MPXSpectrum:
                    case MarkerTrace_Stereo.MonoSpectrum:
                    case MarkerTrace_Stereo.StereoSpectrum:
                    case MarkerTrace_Stereo.LeftSpectrum:
                    case MarkerTrace_Stereo.RightSpectrum:
                        markerY_Stereo.Value = Math.Pow(10, markerYTemp_Stereo / 20);
                        break;
                    default:
                        markerY_Stereo.Value = markerYTemp_Stereo;
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the unit parameter to read by dictionary name: AM counts DbAm and DbcPerHz as
        /// logarithmic, FM only DbHz, and PM DbRad and DbDeg. Any other name returns false, which
        /// means linear.
        /// </summary>
        static bool IsAfSpectrumTraceInLogScale(IDataDictionary data)
        {
            switch (((ISaveRecallable)data).Name)
            {
                case "AM":
                    {
                        IEnumParameter afSpAmUnits = data.SafeGet<IEnumParameter>("AfSpectrumUnitAM");
                        return afSpAmUnits.Value.Equals(AfSpectrumUnitAM.DbAm) || afSpAmUnits.Value.Equals(AfSpectrumUnitAM.DbcPerHz);
                    }
                case "FM":
                    {
                        IEnumParameter afSpFMUnits = data.SafeGet<IEnumParameter>("AfSpectrumUnitFM");
                        return afSpFMUnits.Value.Equals(AfSpectrumUnitFM.DbHz);
                    }
                case "PM":
                    {
                        IEnumParameter afSpPMUnits = data.SafeGet<IEnumParameter>("AfSpectrumUnitPM");
                        return afSpPMUnits.Value.Equals(AfSpectrumUnitPM.DbRad) || afSpPMUnits.Value.Equals(AfSpectrumUnitPM.DbDeg);
                    }
                default:
                    return false;
            }
        }

        #endregion
        
        /// <summary>
        /// Demotes to Norm every Delta marker whose one-based MarkerRef points at this marker; for
        /// example, with _mkrIndex 1 that is any delta with MarkerRef 2. Markers in other modes are
        /// left alone even if they reference this one.
        /// </summary>
        private void RefMarkerTurnoff()
        {
            IEnumParameterArray markerModeArray = _data.SafeGet<IEnumParameterArray>("MarkerMode");
            IIntParameterArray markerRefArray = _data.SafeGet<IIntParameterArray>("MarkerRef");
            for (int i = 0; i < markerRefArray.Size; i++)
            {
                // Every delta marker that references this one is demoted to Norm.
                if (markerRefArray[i].Value - 1 == _mkrIndex && (MarkerMode)(markerModeArray[i].Value) == MarkerMode.Delta)
                {
                    markerModeArray[i].Value = MarkerMode.Norm;
                    continue;
                }
            }
        }

        /// <summary>
        /// Writes only when the flag is true, so a state that is already false is not written
        /// again.
        /// </summary>
        private void MarkerStateTurnoff()
        {
            if (_markerState.Value)
            {
                _markerState.Value = false;
            }
        }

        /// <summary>
        /// Empty superior list, combined with the index suffix in the constructor's base call.
        /// </summary>
        private static String[] _sups = new String[] { };
	}
	#endregion
}

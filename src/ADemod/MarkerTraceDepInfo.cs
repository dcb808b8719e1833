/*
 * Keeps one marker's trace-dependent settings consistent in the analog demodulation measurement,
 * with separate handling for the "FM" and "FMSTereo" data dictionaries and a shared path for any
 * other. The constructor caches the marker's entries from per-marker parameter arrays, plus shared
 * display parameters, from the dictionary. FirstChange reacts when the marker's trace changes. It
 * turns an Off marker on at a default X point, or moves the X position across windows through the
 * metrics' SpectrumPoint and SpectrumX. In delta mode it rescales Y through AdjustY, and for
 * FMSTereo it switches the View to match the trace. Adjust works the other way for FMSTereo,
 * moving the trace into the group of the current View.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.ADemod
{
	/// <summary>
	/// This class represents the set of marker parameters that are dependent
	/// on which function is being displayed in the marker's trace.  Thus
	/// an instance of this class is needed for each marker's set of parameters.
	/// </summary>
	public class MarkerTraceDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Single-entry name list handed to the base constructor together with this marker's trace
		/// parameter; the name matches the View parameter that FirstChange writes and Adjust reads.
		/// </summary>
		static string [] _sups = new string [] {"View"};

		/// <summary>
		/// _markerX is the parameter whose InternalUnit is switched between Hz and PERCENT;
		/// _markerXAbs holds the X value passed to and returned from SpectrumPoint and SpectrumX.
		/// </summary>
		ITimeFreqParameter    _markerX;
		IDoubleParameter      _markerXAbs;

        ISwitchableParameter  _markerY;

		IFrequencyParameter   _cf;
		IFrequencyParameter   _afStartFreq;
		IFrequencyParameter   _afStopFreq;
		IFrequencyParameter   _span;
		ITimeParameter        _sweepTime;

		/// <summary>
		/// Sized 4 but only slots 1 to 3 are filled, so a window number 1 to 3 indexes these arrays
		/// directly and slot 0 stays unset.
		/// </summary>
		INumericParameter [] _refLevel = new INumericParameter[4];
		INumericParameter [] _scalePDiv = new INumericParameter[4];
		IEnumParameter    [] _refPosition = new IEnumParameter[4];

		IEnumParameterArray  _markerTraceArray;
		IEnumParameter       _markerTrace;		

		IBooleanParameter    _markerTraceAutoInit;     // inits trace when it was inactive

		IEnumParameter       _markerMode;
		IIntParameter        _selectedMarker;
		IIntParameter        _referenceMarker;

		/// <summary>
		/// Zero-based marker index; SelectedMarker is given index + 1.
		/// </summary>
		int                  _markerIndex;

		IEnumParameter       _views;		
		
		// FM Envelope parameters
		IAmplitudeParameter         _refLvlRFEnvelope;
		/// <summary>
		/// Filled only when the dictionary is named "FM", where windows 4 and 5 have their own
		/// scale parameters; every read of these fields sits behind the same FM check.
		/// </summary>
		IRelativeAmplitudeParameter _scalePDivRFEnvelope;
		IEnumParameter              _refPositionRFEnvelope;

		// FM Demod Wave parameters
		IFrequencyParameter         _refLvlDemodWave;
		IFrequencyParameter         _scalePDivDemodWave;
		IEnumParameter              _refPositionDemodWave;

		/// <summary>
		/// The index picks this marker's element from each per-marker array (MarkerX, MarkerY,
		/// MarkerTraceNum, MarkerMode, MarkerRef and others); center frequency, span, sweep time
		/// and the per-window scale settings are shared by all markers.
		/// </summary>
		public MarkerTraceDepInfo(IDataDictionary dict, int index)
			: base((dict.SafeGet<IParameterArray>("MarkerTraceNum")[(int) index]), _sups, "MarkerTraceNum[" + index + "]")
		{
			_data = dict;

			_markerX = (dict["MarkerX"] as ITimeFreqParameterArray)[index];
			_markerXAbs = dict.SafeGet<IDoubleParameterArray>("MarkerXAbs")[index];
			_markerY = dict.SafeGet<ISwitchableParameterArray>("MarkerY")[index];

			// The whole trace array is kept as well as this marker's element.
			_markerTraceArray = dict.SafeGet<IEnumParameterArray>("MarkerTraceNum");
			_markerTrace = _markerTraceArray[index];

			_markerTraceAutoInit = dict.SafeGet<IBooleanParameterArray>("MarkerTraceAuto")[index];

			_markerMode = dict.SafeGet<IEnumParameterArray>("MarkerMode")[index];

			_cf = dict.SafeGet<IFrequencyParameter>("Center Frequency");
			_sweepTime = dict.SafeGet<ITimeParameter>("Sweep Time");

			_afStartFreq = dict.SafeGet<IFrequencyParameter>("AFStartFreq");
			_afStopFreq  = dict.SafeGet<IFrequencyParameter>("AFStopFreq");
			_span        = dict.SafeGet<IFrequencyParameter>("Span");

			_selectedMarker = dict.SafeGet<IIntParameter>("SelectedMarker");
			_referenceMarker = dict.SafeGet<IIntParameterArray>("MarkerRef")[index];
			_markerIndex = index;

			// Starts at 1 so that window numbers from MarkerUtil or MarkerStereoUtil line up with
			// the array slots used in AdjustY.
			for (int i=1; i<=3; i++)
			{
				_refLevel[i] = dict.SafeGet<INumericParameter>("ReferenceLevel" + i);
				_scalePDiv[i] = dict.SafeGet<INumericParameter>("YScalePerDiv" + i);
				_refPosition[i] = dict.SafeGet<IEnumParameter>("YReferencePosition" + i);
			}


			if(_data.Name == "FM")
			{
				// Window 4 is read as an amplitude and window 5 as a frequency, which is why they
				// are not folded into the numeric arrays above.
				_refLvlRFEnvelope         = dict.SafeGet<IAmplitudeParameter>("ReferenceLevel4");
				_scalePDivRFEnvelope      = dict.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv4");
				_refPositionRFEnvelope    = dict.SafeGet<IEnumParameter>("YReferencePosition4");

				_refLvlDemodWave          = dict.SafeGet<IFrequencyParameter>("ReferenceLevel5");
				_scalePDivDemodWave       = dict.SafeGet<IFrequencyParameter>("YScalePerDiv5");
				_refPositionDemodWave     = dict.SafeGet<IEnumParameter>("YReferencePosition5");
			}


			_views = dict.SafeGet<IEnumParameter>("View");
		}

		/// <summary>
		/// Performed on first change to trace. Inits X, Y, and trace enabling.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			// A manual trace change clears the auto-init flag for this marker.
			_markerTraceAutoInit.Value = false;

			//if we're going from Off to enabling the trace, make sure we get a reasonable
			//marker point
			MarkerMode MarkerModeAtFirstChange = (MarkerMode)_markerMode.Value;

			// Window of the new trace; FMSTereo traces map to windows through a separate helper
			// and enum.
			int window;

			if(_data.Name == "FMSTereo")
			{
				 window = MarkerStereoUtil.Window(_markerTrace);
			}
			else
			{
				window = MarkerUtil.Window(_markerTrace);
			}
			
			// Off branch: picking a trace turns the marker on in NORMAL mode and places it at a
			// default point, with no conversion from the old trace.
			if ((MarkerMode) _markerMode.Value == MarkerMode.OFF)
			{
				_markerMode.Value = MarkerMode.NORMAL;  //default to normal when turned off
                // In FM, windows 1 and 3 use Hz and windows 2, 4 and 5 use PERCENT; elsewhere only
                // windows 1 to 3 are mapped, and any other window leaves the unit unchanged.
                if(_data.Name == "FM")
                {
				    //Set Marker X Value to an activated trace on first setting of marker
				    switch(window)
				    {
					    case 1: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
					    case 2: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
					    case 3: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
					    case 4: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
					    case 5: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
				    }
                }
                else
                {
				    //Set Marker X Value to an activated trace on first setting of marker
				    switch(window)
				    {
					    case 1: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
					    case 2: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
					    case 3: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
				    }
				
                }

				ADemodResults metrics = (ADemodResults) _data["Metrics"];

				//Constant Analysis Frequency Spectrum Traces should only show Delta Markers
                if(_data.Name == "FM")
                {
				    // In FM the envelope and demod-wave windows (4 and 5) start from point 0;
				    // every other window starts from point 500, converted into this trace's X
				    // value by SpectrumX.
				    if((window == 4) || (window == 5))
				    {
					    _markerXAbs.Value = metrics.SpectrumX(_markerTrace, (double) 0);
				    }
				    else
				    {
					    _markerXAbs.Value = metrics.SpectrumX(_markerTrace, (double) 500);
				    }
                }
                else
                {
				    _markerXAbs.Value = metrics.SpectrumX(_markerTrace, (double) 500);
                }

				// Returns here, so turning a marker on skips both the later selection step and the
				// FMSTereo view sync.
				_selectedMarker.Value = _markerIndex + 1;
				return;
			}
			else  //simply changing the trace we're operating on here.
			{
                ADemodResults metrics;
				
				// The X value is converted only when the new trace lies in a different window from
				// PreviousValue; traces in the same window keep their X value untouched.
				if(_data.Name != "FMSTereo")
				{ 
					if(window != MarkerUtil.Window((MarkerTrace) _markerTrace.PreviousValue))
					{
						// Leaving OPTIMIZE on a window change drops the marker back to NORMAL.
						if(MarkerModeAtFirstChange == MarkerMode.OPTIMIZE)
						{
							_markerMode.Value = MarkerMode.NORMAL;  //switching from optimize to normal
						}

						// Order matters: the old point is read from the old trace before the unit
						// changes, then SpectrumX turns that point back into an X value for the
						// new trace.
						metrics = _data["Metrics"] as ADemodResults;
						// Go from the old trace to a point (hz, s, etc.)
						double cf = metrics.SpectrumPoint((MarkerTrace) _markerTrace.PreviousValue, _markerXAbs.Value);

                        if(_data.Name == "FM")
                        {
						    switch(window)
						    {
							    case 1: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
							    case 2: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
							    case 3: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
							    case 4: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
							    case 5: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
						    }
                        }
                        else
                        {
						    switch(window)
						    {
							    case 1: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
							    case 2: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
							    case 3: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
						    }
                        }

						//calculate the window for the old trace with the new marker value.
						//Converts back to new units
						_markerXAbs.Value = metrics.SpectrumX(_markerTrace, cf);

						// Uses the mode captured before the change; AdjustY maps Y from the
						// previous window's scale onto the new one.
						if(MarkerModeAtFirstChange == MarkerMode.DELTA)
						{
							//recalculate value in delta mode
							AdjustY();
						}
					}
				}
				else
				{

                    // Same steps as the non-stereo branch, but with the stereo trace enum and only
                    // windows 1 to 3 mapped to units.
                    if(window != MarkerStereoUtil.Window((MarkerTrace_Stereo) _markerTrace.PreviousValue))
                    {
						if(MarkerModeAtFirstChange == MarkerMode.OPTIMIZE)
						{
							_markerMode.Value = MarkerMode.NORMAL;  //switching from optimize to normal
						}

						metrics = _data["Metrics"] as ADemodResults;
						// Go from the old trace to a point (hz, s, etc.)
                        double cf = metrics.SpectrumPoint((MarkerTrace_Stereo) _markerTrace.PreviousValue, _markerXAbs.Value);

						switch(window)
						{
							case 1: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
							case 2: _markerX.InternalUnit = TimeFrequencyUnit.PERCENT; break;
							case 3: _markerX.InternalUnit = TimeFrequencyUnit.Hz; break;
						}
		
						//calculate the window for the old trace with the new marker value.
						//Converts back to new units
						_markerXAbs.Value = metrics.SpectrumX(_markerTrace, cf);

						if(MarkerModeAtFirstChange == MarkerMode.DELTA)
						{
							//recalculate value in delta mode
							AdjustY();
						}
                    }
				}
			}

			// Reached only from the trace-change branch; the marker becomes the selected one
			// unless its mode is Off.
			if((MarkerMode) _markerMode.Value != MarkerMode.OFF)
			{
				_selectedMarker.Value = _markerIndex + 1;
			}

			// For FMSTereo without the WPF presentation, the View follows the trace's group (MPX,
			// Left, Right, Stereo or Mono); a trace value with no case leaves the View as is.
			if((_data.Name == "FMSTereo") && (!ADemodUtils.IsWpfPresentation()))
			{
				switch((MarkerTrace_Stereo) _markerTrace.Value)
				{
					case MarkerTrace_Stereo.RfSpectrum:
						_views.Value = ADemodViews_Stereo.MPX;
						return;

					case MarkerTrace_Stereo.MPXSpectrum:
						_views.Value = ADemodViews_Stereo.MPX;
						return;

					case MarkerTrace_Stereo.MPXDemod:
						_views.Value = ADemodViews_Stereo.MPX;
						return;

					case MarkerTrace_Stereo.MPXDemodMax:
						_views.Value = ADemodViews_Stereo.MPX;
						return;

					case MarkerTrace_Stereo.MPXDemodMin:
						_views.Value = ADemodViews_Stereo.MPX;
						return;

					case MarkerTrace_Stereo.MPXDemodAvg:
						_views.Value = ADemodViews_Stereo.MPX;
						return;

					case MarkerTrace_Stereo.LeftSpectrum:
						_views.Value = ADemodViews_Stereo.Left;
						return;

					case MarkerTrace_Stereo.LeftDemod:
						_views.Value = ADemodViews_Stereo.Left;
						return;

					case MarkerTrace_Stereo.LeftDemodMax:
						_views.Value = ADemodViews_Stereo.Left;
						return;

					case MarkerTrace_Stereo.LeftDemodMin:
						_views.Value = ADemodViews_Stereo.Left;
						return;

					case MarkerTrace_Stereo.LeftDemodAvg:
						_views.Value = ADemodViews_Stereo.Left;
						return;

					case MarkerTrace_Stereo.RightSpectrum:
						_views.Value = ADemodViews_Stereo.Right;
						return;

					case MarkerTrace_Stereo.RightDemod:
						_views.Value = ADemodViews_Stereo.Right;
						return;

					case MarkerTrace_Stereo.RightDemodMax:
						_views.Value = ADemodViews_Stereo.Right;
						return;

					case MarkerTrace_Stereo.RightDemodMin:
						_views.Value = ADemodViews_Stereo.Right;
						return;

					case MarkerTrace_Stereo.RightDemodAvg:
						_views.Value = ADemodViews_Stereo.Right;
						return;

					case MarkerTrace_Stereo.StereoSpectrum:
						_views.Value = ADemodViews_Stereo.Stereo;
						return;

					case MarkerTrace_Stereo.StereoDemod:
						_views.Value = ADemodViews_Stereo.Stereo;
						return;

					case MarkerTrace_Stereo.StereoDemodMax:
						_views.Value = ADemodViews_Stereo.Stereo;
						return;

					case MarkerTrace_Stereo.StereoDemodMin:
						_views.Value = ADemodViews_Stereo.Stereo;
						return;

					case MarkerTrace_Stereo.StereoDemodAvg:
						_views.Value = ADemodViews_Stereo.Stereo;
						return;

					case MarkerTrace_Stereo.MonoSpectrum:
						_views.Value = ADemodViews_Stereo.Mono;
						return;

					case MarkerTrace_Stereo.MonoDemod:
						_views.Value = ADemodViews_Stereo.Mono;
						return;

					case MarkerTrace_Stereo.MonoDemodMax:
						_views.Value = ADemodViews_Stereo.Mono;
						return;

					case MarkerTrace_Stereo.MonoDemodMin:
						_views.Value = ADemodViews_Stereo.Mono;
						return;

					case MarkerTrace_Stereo.MonoDemodAvg:
						_views.Value = ADemodViews_Stereo.Mono;
						return;
				}
			}
		}

		/// <summary>
		/// For FMSTereo, moves the trace into the group of the current View and keeps its variant.
		/// The variant is the trace's integer value modulo 5: 0 Spectrum, 1 Demod, 2 DemodMax, 3
		/// DemodMin, 4 DemodAvg. For example, a value whose remainder is 2 becomes
		/// &lt;View&gt;DemodMax. A trace whose integer value is 0 is left as is.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();


			ADemodViews_Stereo viewAdjust;
			
			// Other dictionaries get only the base adjustment.
			if(_data.Name == "FMSTereo")
			{
				viewAdjust = (ADemodViews_Stereo) _views.Value;

                switch(viewAdjust)
                {
					case ADemodViews_Stereo.MPX:

						if(((int)(MarkerTrace_Stereo) _markerTrace.Value) != 0)
						{
							switch(((int)(MarkerTrace_Stereo) _markerTrace.Value)%5)
							{
								case 0: 
									_markerTrace.Value = MarkerTrace_Stereo.MPXSpectrum;
                                break;

								case 1: 
									_markerTrace.Value = MarkerTrace_Stereo.MPXDemod;
								break;

								case 2: 
									_markerTrace.Value = MarkerTrace_Stereo.MPXDemodMax;
								break;

								case 3: 
									_markerTrace.Value = MarkerTrace_Stereo.MPXDemodMin;
								break;

								case 4: 
									_markerTrace.Value = MarkerTrace_Stereo.MPXDemodAvg;
								break;
							}
						}
						else
						{
							return;
						}
						break;
					
					// Mono, Stereo, Left and Right repeat the MPX remainder mapping with their own
					// trace values.
					case ADemodViews_Stereo.Mono:

						if(((int)(MarkerTrace_Stereo) _markerTrace.Value) != 0)
						{
							switch(((int)(MarkerTrace_Stereo) _markerTrace.Value%5))
							{
								case 0: 
									_markerTrace.Value = MarkerTrace_Stereo.MonoSpectrum;
								break;

								case 1: 
									_markerTrace.Value = MarkerTrace_Stereo.MonoDemod;
								break;

								case 2: 
									_markerTrace.Value = MarkerTrace_Stereo.MonoDemodMax;
								break;

								case 3: 
									_markerTrace.Value = MarkerTrace_Stereo.MonoDemodMin;
								break;

								case 4: 
									_markerTrace.Value = MarkerTrace_Stereo.MonoDemodAvg;
								break;
							}
						}
						else
						{
							return;
						}
						break;

					case ADemodViews_Stereo.Stereo:

						if(((int)(MarkerTrace_Stereo) _markerTrace.Value) != 0)
						{
							switch(((int)(MarkerTrace_Stereo) _markerTrace.Value%5))
							{
								case 0: 
									_markerTrace.Value = MarkerTrace_Stereo.StereoSpectrum;
								break;

								case 1: 
									_markerTrace.Value = MarkerTrace_Stereo.StereoDemod;
								break;

								case 2: 
									_markerTrace.Value = MarkerTrace_Stereo.StereoDemodMax;
								break;

								case 3: 
									_markerTrace.Value = MarkerTrace_Stereo.StereoDemodMin;
								break;

								case 4: 
									_markerTrace.Value = MarkerTrace_Stereo.StereoDemodAvg;
								break;
							}
						}
						else
						{
							return;
						}
						break;

					case ADemodViews_Stereo.Left:

						if(((int)(MarkerTrace_Stereo) _markerTrace.Value) != 0)
						{
							switch(((int)(MarkerTrace_Stereo) _markerTrace.Value%5))
							{
								case 0: 
									_markerTrace.Value = MarkerTrace_Stereo.LeftSpectrum;
								break;

								case 1: 
									_markerTrace.Value = MarkerTrace_Stereo.LeftDemod;
								break;

								case 2: 
									_markerTrace.Value = MarkerTrace_Stereo.LeftDemodMax;
								break;

								case 3: 
									_markerTrace.Value = MarkerTrace_Stereo.LeftDemodMin;
								break;

								case 4: 
									_markerTrace.Value = MarkerTrace_Stereo.LeftDemodAvg;
								break;
							}
						}
						else
						{
							return;
						}
						break;
					
					case ADemodViews_Stereo.Right:

						if(((int)(MarkerTrace_Stereo) _markerTrace.Value) != 0)
						{
							switch(((int)(MarkerTrace_Stereo) _markerTrace.Value%5))
                            {
								case 0: 
									_markerTrace.Value = MarkerTrace_Stereo.RightSpectrum;
								break;

								case 1: 
									_markerTrace.Value = MarkerTrace_Stereo.RightDemod;
								break;

								case 2: 
									_markerTrace.Value = MarkerTrace_Stereo.RightDemodMax;
								break;

								case 3: 
									_markerTrace.Value = MarkerTrace_Stereo.RightDemodMin;
								break;

								case 4: 
									_markerTrace.Value = MarkerTrace_Stereo.RightDemodAvg;
								break;
							}
						}
						else
						{
							return;
						}
						break;
				}
			}
		}


		//rehashed into two methods because I don't want the view change to be considered an adjustment.
		//Otherwise it trumps recalling a state with an enabled marker.
		private void AdjustY()
		{
            // Keeps the marker Y at the same screen height when the trace moves to a window with
            // another scale. Y is normalized against the previous window, (Y − ref) / (10 × scale
            // per div). That window's reference-position offset is added, then the new window's
            // offset is subtracted, and the result is mapped back with ref + norm × 10 × scale.
            // Example: ref 0, scale 10, TOP, Y −50 gives −0.5 + 1 = 0.5; new window ref 0, scale
            // 5, BOTTOM gives 0.5 × 50 = 25.
            int window;
			int lastWindow;

			// Both windows come from the same helper so that old and new trace values are read
			// through the same enum.
			if(_data.Name != "FMSTereo")
			{
				window = MarkerUtil.Window((MarkerTrace) _markerTrace.Value);
				lastWindow = MarkerUtil.Window((MarkerTrace) _markerTrace.PreviousValue);
			}
			else
			{
				window = MarkerStereoUtil.Window((MarkerTrace_Stereo) _markerTrace.Value);
				lastWindow = MarkerStereoUtil.Window((MarkerTrace_Stereo) _markerTrace.PreviousValue);
			}
			
			//calculate normalized value
			double normAmpl;

			// In FM, windows 4 and 5 read their own reference level and scale fields instead of
			// the arrays.
			if(_data.Name == "FM")
			{
				switch(lastWindow)
				{
					case 1: normAmpl = (_markerY.Value - (double) _refLevel[lastWindow].Value) / (10 * (double) _scalePDiv[lastWindow].Value); break;
					case 2: normAmpl = (_markerY.Value - (double) _refLevel[lastWindow].Value) / (10 * (double) _scalePDiv[lastWindow].Value); break;
					// Window 3 is treated as a linear quantity shown on a dB scale: 20·log10(Y /
					// ref) gives dB from the reference. Example: Y 0.5, ref 1, scale 2 gives about
					// −6.02 / 20 ≈ −0.301.
					case 3: normAmpl = 20.0 * Math.Log10(_markerY.Value / (double) _refLevel[lastWindow].Value) / (10 * (double) _scalePDiv[lastWindow].Value); break;
					case 4: normAmpl = (_markerY.Value - (double) _refLvlRFEnvelope.Value) / (10 * _scalePDivRFEnvelope.Value); break;
					case 5: normAmpl = (_markerY.Value - (double) _refLvlDemodWave.Value) / (10 * _scalePDivDemodWave.Value); break;
					default: normAmpl = (_markerY.Value - (double) _refLevel[lastWindow].Value) / (10 * (double) _scalePDiv[lastWindow].Value); break;
				}
			}
			else
			{
				// Outside FM the linear form is computed first and replaced by the logarithmic
				// form when the previous window is 3.
				normAmpl = (_markerY.Value - (double) _refLevel[lastWindow].Value) / (10 * (double) _scalePDiv[lastWindow].Value);
				if(lastWindow == 3) { normAmpl = 20.0 * Math.Log10(_markerY.Value / (double) _refLevel[lastWindow].Value) / (10 * (double) _scalePDiv[lastWindow].Value); }
			}
			
			//calculate Reference position adjustments
			//top is 1, middle is .5, bottom is 0

			if(_data.Name == "FM")
			{
				// Windows up to 3 take their reference position from the array, and 4 and 5 from
				// the FM-only fields. Top adds 1 and middle adds 0.5, turning the value into a
				// fraction of the full height measured from the bottom.
				if(lastWindow <= 3)
				{
					switch((YRefPosition) _refPosition[lastWindow].Value)
					{
						case YRefPosition.TOP:
							normAmpl += 1;
							break;
						case YRefPosition.MIDDLE:
							normAmpl += .5;
							break;
						case YRefPosition.BOTTOM:
							break;
					}
				}
				else if(lastWindow == 4)
				{
					switch((YRefPosition) _refPositionRFEnvelope.Value)
					{
						case YRefPosition.TOP:
							normAmpl += 1;
							break;
						case YRefPosition.MIDDLE:
							normAmpl += .5;
							break;
						case YRefPosition.BOTTOM:
							break;
					}
				}
				else if(lastWindow == 5)
				{
					switch((YRefPosition) _refPositionDemodWave.Value)
					{
						case YRefPosition.TOP:
							normAmpl += 1;
							break;
						case YRefPosition.MIDDLE:
							normAmpl += .5;
							break;
						case YRefPosition.BOTTOM:
							break;
					}
				}
			}
			else
			{
				switch((YRefPosition) _refPosition[lastWindow].Value)
				{
					case YRefPosition.TOP:
						normAmpl += 1;
						break;
					case YRefPosition.MIDDLE:
						normAmpl += .5;
						break;
					case YRefPosition.BOTTOM:
						break;
				}
			}

			// Subtracting the new window's offset makes the fraction relative to the new window's
			// reference line again.
			if(_data.Name == "FM")
			{
				if(window <= 3)
				{
					switch((YRefPosition) _refPosition[window].Value)
					{
						case YRefPosition.TOP:
							normAmpl -= 1;
							break;
						case YRefPosition.MIDDLE:
							normAmpl -= .5;
							break;
						case YRefPosition.BOTTOM:
							break;
					}
				}
				else if(window == 4)
				{
					switch((YRefPosition) _refPositionRFEnvelope.Value)
					{
						case YRefPosition.TOP:
							normAmpl -= 1;
							break;
						case YRefPosition.MIDDLE:
							normAmpl -= .5;
							break;
						case YRefPosition.BOTTOM:
							break;
					}
				}
				else if(window == 5)
				{
					switch((YRefPosition) _refPositionDemodWave.Value)
					{
						case YRefPosition.TOP:
							normAmpl -= 1;
							break;
						case YRefPosition.MIDDLE:
							normAmpl -= .5;
							break;
						case YRefPosition.BOTTOM:
							break;
					}
				}
			}
			else
			{
				switch((YRefPosition) _refPosition[window].Value)
				{
					case YRefPosition.TOP:
						normAmpl -= 1;
						break;
					case YRefPosition.MIDDLE:
						normAmpl -= .5;
						break;
					case YRefPosition.BOTTOM:
						break;
				}
			}

			//calculate and display new value

			double newValue;

			if(_data.Name == "FM")
			{
				// ActiveParameterIndex is set to 0 for windows 1 and 4 and to 2 for windows 2, 3
				// and 5; the non-FM branch below leaves it unchanged.
				switch(window)
				{
					case 1: 
						newValue = (double) _refLevel[window].Value + normAmpl * (10 * (double) _scalePDiv[window].Value);
						_markerY.ActiveParameterIndex = 0;
						break;
					case 2: 
						newValue = (double) _refLevel[window].Value + normAmpl * (10 * (double) _scalePDiv[window].Value);
						_markerY.ActiveParameterIndex = 2;
						break;
					case 3: 
						// Inverse of the window-3 logarithm: the dB offset (norm × 10 × scale) is
						// converted back into a ratio with 10^(dB/20) and multiplied by the
						// reference level.
						newValue = (double) _refLevel[window].Value * Math.Pow(10, (normAmpl * (10 * (double) _scalePDiv[window].Value))/20.0);
						_markerY.ActiveParameterIndex = 2;
						break;
					case 4: 
						newValue = _refLvlRFEnvelope.Value + normAmpl * (10 * _scalePDivRFEnvelope.Value);
						_markerY.ActiveParameterIndex = 0;
						break;
					case 5: 
						newValue = _refLvlDemodWave.Value + normAmpl * (10 * _scalePDivDemodWave.Value);
						_markerY.ActiveParameterIndex = 2;
						break;
					default: 
						newValue = (double) _refLevel[window].Value + normAmpl * (10 * (double) _scalePDiv[window].Value);
						_markerY.ActiveParameterIndex = 0;
						break;
				}
			}
			else
			{
				// Linear form unless the new window is 3, which uses the same inverse logarithm as
				// in FM.
				newValue = (double) _refLevel[window].Value + normAmpl * (10 * (double) _scalePDiv[window].Value);
				if(window == 3) 
				{
					newValue = (double) _refLevel[window].Value * Math.Pow(10, (normAmpl * (10 * (double) _scalePDiv[window].Value))/20.0);
				}
			}

			// Written once, after the new window's active index, if any, has been set above.
			_markerY.Value = newValue;
		}
	}
}

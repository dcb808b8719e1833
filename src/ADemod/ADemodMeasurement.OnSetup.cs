/*
 * Prepares one analog demodulation measurement run. It first clears the RDS and max-hold results
 * and picks a gain-ranging routine from the front-end gain mode. Then, under _stateLock, it copies
 * parameter values from the data dictionary into _macMeas (typed properties and named Variables)
 * and into the _listen audio engine, with filter, de-emphasis, IF path, carrier and signaling
 * choices depending on _demodType. After the lock it sets the detector mode, sets to NaN the
 * metrics the chosen detector does not produce, and builds the result option mask. Finally it runs
 * _setupAssistant, then _macMeas.Setup, and only then reads AnalogOutConflict and calls
 * _listen.Execute. The private helpers turn filter enum choices into the cutoff, order and type
 * values written into the Variables.
 */
using System;

using BriroDor.Application;
using BriroDor.GPSA.Rules;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.Vsa.Assets.Interop;
using Keysight.SA.Data;
using Agilent.Physics;



namespace BriroDor.Measurements.ADemod
{
	public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
	{
        protected override void OnSetup()
		{
            _isAborted = false;   // clear any prior aborted flag.

            // Max-hold values start over on every setup; the detector switch further down then
            // sets to NaN the ones the selected detector will not produce.
            _results.ResetMaxholdMetrics();

            //Reset RDS metrics
            _results.Metrics.RDSTotalBlockCount = 0.0;
            _results.Metrics.RDSErrBlockCount   = 0.0;
            _results.Metrics.RDSBLER            = 0.0;
            // Every decoded RDS field goes back to the "---" placeholder, and the block counts and
            // BLER above go back to zero, so nothing from a previous setup carries into this run.
            _results.Metrics.RDS_GroupType0_AF          = "---" ;
            _results.Metrics.RDS_GroupType0_AFS         = "---" ;  
            _results.Metrics.RDS_GroupType0_Artificial  = "---" ;
            _results.Metrics.RDS_GroupType0_Compress    = "---" ;  
            _results.Metrics.RDS_GroupType0_MS          = "---" ;
            _results.Metrics.RDS_GroupType0_PS          = "---" ;
            _results.Metrics.RDS_GroupType0_PTY         = "---" ; 
            _results.Metrics.RDS_GroupType0_Stereo      = "---" ;
            _results.Metrics.RDS_GroupType0_TA          = "---" ;
            _results.Metrics.RDS_GroupType1_ECC         = "---" ;
            _results.Metrics.RDS_GroupType1_LA          = "---" ;
            _results.Metrics.RDS_GroupType1_Langurage   = "---" ;
            _results.Metrics.RDS_GroupType1_PINC        = "---" ;
            _results.Metrics.RDS_GroupType4_LTO         = "---" ;  
            _results.Metrics.RDS_GroupType4_MJD         = "---" ;
            _results.Metrics.RDS_GroupType4_UTCH        = "---" ;
            _results.Metrics.RDS_GroupType4_UTCM        = "---" ;
            _results.Metrics.RDS_GroupType2_Text        = "---" ;

            // Three paths: Off calls AutoAtten; any mode other than Off or Manual runs auto
            // ranging; Manual does nothing here and keeps the stored gain and attenuation values.
            if ((ManualAutoOff)_feGainMode.Value == ManualAutoOff.Off)
            {
                AutoAtten();
            }
            else if ((ManualAutoOff)_feGainMode.Value != ManualAutoOff.Manual)
            {
                // Power ranging wins when available, and auto front-end gain is the fallback; if
                // neither is available, this auto mode does no ranging at all.
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }
                else if (IoUtils.AutoFeGainAvailable())
                {
                    AutoFeGain();
                    // Only this branch copies the resulting gain and mode into _macMeas; the
                    // AutoAtten and power-ranging branches do not write FeGain here.
                    _macMeas.FeGain = _feGain.Value;
                    _macMeas.FeGainMode = (ManualAutoOff)_feGainMode.Value;
                }
            }

		    // All writes that configure _macMeas and _listen are grouped under _stateLock; the
		    // detector switch, result options and the Setup and Execute calls below run outside
		    // it.
		    lock (_stateLock)
			{
				//Set up the input/output values
			    _macMeas.DataSourceLocationType = (LocationType)((IEnumParameter)_dataDictionary[NameStringDiagAcq.PhysicsSourceLocationType]).Value;
			    _macMeas.DataSourceLocation = ((IStringParameter)_dataDictionary[NameStringDiagAcq.PhysicsSourceLocation]).Value;
			    _macMeas.DataSourceSimulationType = (SimulationType)((IEnumParameter)_dataDictionary[NameStringDiagAcq.PhysicsSourceSimulationType]).Value;
				InputOutputUtility.SetOutputValues(_dataDictionary, _macMeas);

				// The same ModulationType boolean drives both ModulationSignalType and
				// StabilizeWaveform; if the entry is not an IBooleanParameter, the ?? fallback
				// makes both true.
				_macMeas.Variables["ModulationSignalType"].Value = (_dataDictionary["ModulationType"] as IBooleanParameter)?.Value??true;
			    _macMeas.StabilizeWaveform = (_dataDictionary["ModulationType"] as IBooleanParameter)?.Value??true;
                
				//
				//Low Pass Filter
				var lpFilterData = base.DataDictionary.SafeGet<IEnumParameter>("LPFilter");

				// With no LPFilter parameter, both _listen.LowPass and the low-pass Variables keep
				// whatever values they held before.
				if (lpFilterData != null)
				{
					LPFilter lpFilter = (LPFilter)lpFilterData.Value;

					// The listen engine gets the enum value itself, boxed by ConvertLPtoPhysicsLP.
					_listen.LowPass = ConvertLPtoPhysicsLP(lpFilter);

					// Filter off writes a fixed set of values: state false, bandwidth 0.0, order
					// 3, type 0, pre-wrap flag false and pre-wrap frequency 100000.0.
					if (lpFilter == LPFilter.OFF)
					{
						_macMeas.Variables["LowPassFilterState"].Value = false;
						_macMeas.Variables["LowPassFilterBW"].Value = 0.0;
						_macMeas.Variables["LowPassFilterOrder"].Value = 3;
						_macMeas.Variables["LowPassFilterType"].Value = 0;
						_macMeas.Variables["LowPassFilterPreWrapFlag"].Value = false;
						_macMeas.Variables["LowPassFilterPreWrapFreq"].Value = 100000.0;

					}
					else
					{
						_macMeas.Variables["LowPassFilterState"].Value = true;
						// The bandwidth comes from ConvertLPtoDouble, for example Filter15kHz
						// gives 15000.0 and Manual gives _lpCutoffFreq. The order, type and flag
						// helpers return the same constants as the off branch, so only State and
						// BW differ from it.
						_macMeas.Variables["LowPassFilterBW"].Value = ConvertLPtoDouble(lpFilter);
						_macMeas.Variables["LowPassFilterOrder"].Value = GetLPFilterOrder(lpFilter);
						_macMeas.Variables["LowPassFilterType"].Value = GetLPFilterType(lpFilter);
						_macMeas.Variables["LowPassFilterPreWrapFlag"].Value = GetLPFilterPreWrapFlag(lpFilter);
						_macMeas.Variables["LowPassFilterPreWrapFreq"].Value = 100000.0;    //Matches fixed value on old SA
					}
				}
					
				//
				//High Pass and Band Pass Filters
				IEnumParameter hpFilterData = base.DataDictionary.SafeGet<IEnumParameter>("HPFilter");
				IEnumParameter bpFilterData = base.DataDictionary.SafeGet<IEnumParameter>("BPFilter");
				
				// The high-pass and band-pass settings are written only when both parameters
				// exist; if either is missing, _listen.HighPass and every HP/BP Variable stay
				// unchanged.
				if (hpFilterData != null && bpFilterData != null)
				{
					// The same stored BPFilter value is read as BPFilter here and as
					// BPFilter_Stereo in the FM Stereo branch, and each branch writes to a
					// different Variable name: BandPassFilterType here, bpFilterType there.
					if (_demodType != DemodType.FMStereo)
					{
						HPFilter hpFilter = (HPFilter)hpFilterData.Value;
						BPFilter bpFilter = (BPFilter)bpFilterData.Value;
					
						// Band-pass takes precedence in the value passed to _listen; see
						// ConvertHPBPtoHBP.
						_listen.HighPass = ConvertHPBPtoHBP(hpFilter, bpFilter);
						// With both filters off, everything is switched off.
						// CCITTWeightFilterState is written only in this case.
						if (hpFilter == HPFilter.OFF &&
							bpFilter == BPFilter.OFF)
						{
							_macMeas.Variables["HighPassFilterState"].Value = false;
							_macMeas.Variables["HighPassFilterBW"].Value = 0.0;
							_macMeas.Variables["HighPassFilterOrder"].Value = 2;
							_macMeas.Variables["HighPassFilterType"].Value = 0;
							_macMeas.Variables["CCITTWeightFilterState"].Value = false;

							_macMeas.Variables["BandPassFilterType"].Value = 0;
						}
						else
						{
							// Each band-pass choice maps to a numeric type code. CCITTCompress is
							// 7 and CCITTExpand is 6, which is the reverse of the ART pair
							// (Compress 4, Expand 5), so edit these case by case rather than by
							// pattern.
							switch (bpFilter)
							{
								case BPFilter.CCITT:
									_macMeas.Variables["BandPassFilterType"].Value = 3;
									break;

								case BPFilter.ART:
									_macMeas.Variables["BandPassFilterType"].Value = 1;
									break;

								case BPFilter.ARCH:
									_macMeas.Variables["BandPassFilterType"].Value = 2;
									break;

								case BPFilter.ARTCompress:
									_macMeas.Variables["BandPassFilterType"].Value = 4;
									break;

								case BPFilter.ARTExpand:
									_macMeas.Variables["BandPassFilterType"].Value = 5;
									break;

								case BPFilter.CCITTCompress:
									_macMeas.Variables["BandPassFilterType"].Value = 7;
									break;

								case BPFilter.CCITTExpand:
									_macMeas.Variables["BandPassFilterType"].Value = 6;
									break;

								// This case is reached only with a high-pass filter selected,
								// because the case with both off was handled above. The high-pass
								// values come from the helpers: for example Filter300Hz gives BW
								// 300.0, order 2, type 0, and the band-pass type is 0.
								case BPFilter.OFF:
									if (hpFilter != HPFilter.OFF)
									{
										_macMeas.Variables["HighPassFilterState"].Value = true;
										_macMeas.Variables["HighPassFilterBW"].Value = ConvertHPtoDouble(hpFilter);
										_macMeas.Variables["HighPassFilterOrder"].Value = GetHPFilterOrder(hpFilter);
										_macMeas.Variables["HighPassFilterType"].Value = GetHPFilterType(hpFilter);
										_macMeas.Variables["BandPassFilterType"].Value = 0;
									}
									break;

							}

							// Any band-pass choice writes the high-pass Variables with the same
							// values as the both-off case, so a band-pass filter and an active
							// high-pass filter are never written together on this path.
							if (bpFilter != BPFilter.OFF)
							{
								_macMeas.Variables["HighPassFilterState"].Value = false;
								_macMeas.Variables["HighPassFilterBW"].Value = 0.0;
								_macMeas.Variables["HighPassFilterOrder"].Value = 2;
								_macMeas.Variables["HighPassFilterType"].Value = 0;
							}
						}
					} // END if (_demodType != DemodType.FMStereo) 

					else
					{
						// In FM Stereo the high-pass and band-pass settings are independent: the
						// high-pass Variables depend only on hpFilter, and the band-pass code is
						// written separately.
						HPFilter hpFilter = (HPFilter)hpFilterData.Value;
						BPFilter_Stereo bpFilter = (BPFilter_Stereo)bpFilterData.Value;
					
						_listen.HighPass = ConvertHPBPtoHBP_FMStereo(hpFilter, bpFilter);
						if (hpFilter == HPFilter.OFF)
						{
							//Physics wants variable "HighPassFilterState" to be false
							_macMeas.Variables["HighPassFilterState"].Value = false;
							_macMeas.Variables["HighPassFilterBW"].Value = 0.0;
							_macMeas.Variables["HighPassFilterOrder"].Value = 2;
							_macMeas.Variables["HighPassFilterType"].Value = 0;
						}
						else
						{
							//Physics wants variable "HighPassFilterState" to be true
							_macMeas.Variables["HighPassFilterState"].Value = true;
							_macMeas.Variables["HighPassFilterBW"].Value = ConvertHPtoDouble(hpFilter);
							_macMeas.Variables["HighPassFilterOrder"].Value = GetHPFilterOrder(hpFilter);
							_macMeas.Variables["HighPassFilterType"].Value = GetHPFilterType(hpFilter);
						}

						// Stereo band-pass codes are 0, 1 and 2; a value outside these three cases
						// leaves bpFilterType unchanged.
						switch (bpFilter)
						{
							case BPFilter_Stereo.OFF:
								_macMeas.Variables["bpFilterType"].Value = 0;
								break;

							case BPFilter_Stereo.CCITT:
								_macMeas.Variables["bpFilterType"].Value = 1;
								break;

							case BPFilter_Stereo.AAUDIO:
								_macMeas.Variables["bpFilterType"].Value = 2;
								break;
						}
						

						// The mono and MPX bandwidths are set only for FM Stereo. Unlike the
						// filter lookups, these SafeGet results are used without a null check, so
						// both parameters must exist in this mode.
						_macMeas.Variables["Mono Signal Bandwidth"].Value = _dataDictionary.SafeGet<IFrequencyParameter>("Mono Bandwidth").Value;
						_macMeas.Variables["MPX Signal Bandwidth"].Value = _dataDictionary.SafeGet<IFrequencyParameter>("MPX Bandwidth").Value;
					} // END else
				} // END if (hpFilterData != null && bpFilterData != null)
					
				//
				//Deemphasis
				if (_demodType == DemodType.FM || _demodType == DemodType.FMStereo)
				{
					// De-emphasis applies only to FM and FM Stereo; if the entry is not an
					// IEnumParameter, the de-emphasis settings stay unchanged.
					var deEmphasisData = _dataDictionary["Deemphasis"] as IEnumParameter;
					if (deEmphasisData != null)
					{
						Deemphasis deEmphasis = (Deemphasis)deEmphasisData.Value;

						// Off disables de-emphasis in both engines and writes a time constant of
						// 0.0.
						if (deEmphasis == Deemphasis.Off)
						{
							_listen.DeEmphasisEnable = false;
							_macMeas.Variables["DeEmphasisState"].Value = false;
							_macMeas.Variables["DeEmphasisTao"].Value = 0.0;

						}
						else
						{
							//Non-zero deemphasis value
							_listen.DeEmphasis = PhysicsTypeRules.DeEmphasisToTime(deEmphasis);
							_listen.DeEmphasisEnable = true;
							_macMeas.Variables["DeEmphasisState"].Value = true;
							// The time constant is stored on _listen first and then copied, so
							// DeEmphasisTao always equals the listen engine's value.
							_macMeas.Variables["DeEmphasisTao"].Value = _listen.DeEmphasis;
						}
					}
				}

				//
				//Preamp - Physics preamp gain settings
				var preampData = base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
				var preampBandData = base.DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
				// Enabled preamp with band Low gives PreAmpMode.Low, and any other band value
				// gives High. Both lookups are used without null checks, so the parameters must
				// exist.
				if (preampData.Value)
				{
				    if ((preampBandData.Value).Equals(PreampBand.Low))
				    {
				        _macMeas.PreAmpMode = PreAmpMode.Low;
				    }
				    else
				    {
				        _macMeas.PreAmpMode = PreAmpMode.High;
				    }
				}
				else
				{
					//off
				    _macMeas.PreAmpMode = PreAmpMode.Off;
				}
                
                _macMeas.ElecAttenuation = _electricalAtten.Value;
                _macMeas.ElecAttBypass = _elecAttBypass.Value;
                _macMeas.MechAttenuation = _mechanicalAtten.Value;

			    // The IF path is chosen only for non-stereo types with the option licensed;
			    // otherwise IFType and ArbitrarySampleRate keep their previous values. The wider
			    // of span and channel bandwidth picks the path: for example span 30e6 with
			    // ChannelBW 10e6 gives 30e6, which is below 40e6 and at least 25e6, so the 25 MHz
			    // type is used.
			    if ((_demodType != DemodType.FMStereo) && (LicenseUtils.IsOptionAFPLicensed))
			    {
			        
			        var spanData = DataDictionary.SafeGet<IFrequencyParameter>("Span");
			        var demodBandwidthData = DataDictionary.SafeGet<IFrequencyParameter>("ChannelBW");
			        var testBandwidth = Math.Max(spanData.Value, demodBandwidthData.Value);

				    if (testBandwidth >= 40e6)
				    {
				        _macMeas.IFType = IFTypes.Rev_2_2_5_40MHz;
				    }
                    else if (testBandwidth >= 25e6)
			        {
                        _macMeas.IFType = IFTypes.Rev_2_2_5_25MHz;
                    }
			        else
			        {
                        _macMeas.IFType = IFTypes.Rev_2_2_5_10MHz;
                    }

			        // _forceArbSampleOff overrides the IF path helper, so the arbitrary sample
			        // rate is off whatever the data dictionary says.
			        if (_forceArbSampleOff)
			        {
			            _macMeas.ArbitrarySampleRate = false;
			        }
			        else if (IFPathStateHelpers.IsArbitrarySampleRateActive(DataDictionary))
			        {
			            _macMeas.ArbitrarySampleRate = true;
			        }
			        else
			        {
			            _macMeas.ArbitrarySampleRate = false;
			        }
			    }

				// The listen engine copies its channel bandwidth, center frequency and IF
				// bandwidth (which is the span) from _macMeas right after each is set, so both
				// engines use the same numbers.
				_macMeas.RFSpectrumRBW = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
				_macMeas.ChannelBW = DataDictionary.SafeGet<IFrequencyParameter>("ChannelBW").Value;
				_listen.ChannelBandwidth = _macMeas.ChannelBW;
				_macMeas.AFRBW = DataDictionary.SafeGet<IFrequencyParameter>("AFResBW").Value;
				_macMeas.CenterFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
				_listen.CenterFrequency = _macMeas.CenterFrequency;
				_macMeas.AFStartFreq = DataDictionary.SafeGet<IFrequencyParameter>("AFStartFreq").Value;
				_macMeas.AFStopFreq = DataDictionary.SafeGet<IFrequencyParameter>("AFStopFreq").Value;
				_macMeas.RFSpectrumSpan = DataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
				_listen.IFBandwidth = _macMeas.RFSpectrumSpan;

				// time
				_macMeas.WaveformSweepTime = DataDictionary.SafeGet<ITimeParameter>("Sweep Time").Value;
				_macMeas.WaveformOffsetTime = DataDictionary.SafeGet<ITimeParameter>("DemodWaveformOffsetTime").Value;
				_macMeas.WaveformPoints = DataDictionary.SafeGet<IIntParameter>("DemodWaveformPoints").Value;
				_macMeas.DemodTime = DataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;

				// The SINAD bandwidth and microwave path options are set only for AM, FM and PM;
				// other demod types keep the values from an earlier setup.
				if (_demodType == DemodType.AM || _demodType == DemodType.FM || _demodType == DemodType.PM)
				{
					_macMeas.SINADBandwidth = _sinadCalBw.Value;

					// extra paras;
					_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
					_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
					_macMeas.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(DataDictionary);
					_macMeas.RemoveTiggerJitter = _removeTrigJitter.Value;
				}

				// Carrier 
				if (_demodType == DemodType.PM)
					_macMeas.AutoCarrierPhase = DataDictionary.SafeGet<IBooleanParameter>("AutoCarrierPhase").Value;
				else
					_macMeas.AutoCarrierPhase = false;

				// AutoCarrierPhase (set just above) applies only to PM, and AutoCarrierFrequency
				// applies to FM and PM; other types get false rather than keeping a stale true.
				if (_demodType == DemodType.FM || _demodType == DemodType.PM)
					_macMeas.AutoCarrierFrequency = DataDictionary.SafeGet<IBooleanParameter>("AutoCarrierFrequency").Value;
				else
					_macMeas.AutoCarrierFrequency = false;

				// Signaling
				if (_demodType == DemodType.FM)
				{
					// Signaling applies only to FM; every other type turns it off and writes a
					// tone frequency of 250.0.
					_macMeas.SignalingMode = _signalingState.Value;
					_macMeas.SignalingToneFreq = _signalingToneFreq.Value;
				}
				else
				{
					_macMeas.SignalingMode = false;
					_macMeas.SignalingToneFreq = 250.0;
				}

				// negate minus
				_macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(_dataDictionary);

				// ExternalAtten was just written as the negated external gain, so a gain value of
				// 10 becomes -10. Trigger parameters are then applied using _peakPowerHolder.
				TriggerUtils.SetMacParameters(_macMeas, DataDictionary, _peakPowerHolder.Value);

				// Listen Vsa
				if (_demodType == DemodType.FM || _demodType == DemodType.FMStereo)
					_listen.ScaleFactor = _analogOutAdjFactor.Value;
				else
					_listen.ScaleFactor = 1;

				//Speaker control
				var speakerControl = DataDictionary.SafeGet<IBooleanParameter>("SpeakerControl");
				// ScaleFactor (set just above) uses _analogOutAdjFactor only for FM and FM Stereo,
				// and 1 otherwise. Audio output follows SpeakerControl directly.
				if (speakerControl.Value) _listen.AudioEnable = true;
				else _listen.AudioEnable = false;

				var analogOutData = _dataDictionary["Analog Out"] as IEnumParameter;
				// Analog output is off only when the entry exists and is NoOutput; a missing or
				// non-enum entry leaves it on.
				if (analogOutData != null && ((AnalogOutMode)analogOutData.Value) == AnalogOutMode.NoOutput)
					_listen.AnalogOut = false;
				else
					_listen.AnalogOut = true;

                // Cleared so that no carrier power from an earlier run is used as the previous
                // value.
                _carrierPowerPrevious = double.NaN;
            } // lock (_stateLock)

	
			/* CompileToDocumentation - AdditionalBehaviors: Metric states and labels are configured based on this states */ 
			switch (_results.Metrics.DetectorState)
			{
				// All keeps every detector result and clears only the RMS ratio and reference
				// values for each channel. The same holds for each case below: a DetectorState
				// value with no case leaves DetectAllFlag and DetectorMode as they were.
				case DetectorMetricState.All:
					_macMeas.DetectAllFlag = true;
					_macMeas.DetectorMode = 2;
					_results.Metrics.RMSRatioMaxHold = double.NaN;
					_results.Metrics.RMSRef = double.NaN;

					_results.Metrics.MPXDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSRef = double.NaN;

					_results.Metrics.MonoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSRef = double.NaN;

					_results.Metrics.StereoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSRef = double.NaN;

					_results.Metrics.LeftDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSRef = double.NaN;

					_results.Metrics.RightDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RightDevRMSRef = double.NaN;

					_results.Metrics.PilotDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSRef = double.NaN;

					_results.Metrics.RDSDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSRef = double.NaN;

					break;

				// PosPeak uses mode 0 without detect-all and keeps only the positive-peak
				// max-holds; negative peak, RMS, ratio and reference are cleared for every
				// channel.
				case DetectorMetricState.PosPeak:
					_macMeas.DetectAllFlag = false;
					_macMeas.DetectorMode = 0;

					_results.Metrics.NegPeakMaxhold = double.NaN;
					_results.Metrics.RMSMaxhold = double.NaN;
					_results.Metrics.RMSRatioMaxHold = double.NaN;
					_results.Metrics.RMSRef = double.NaN;
					
					_results.Metrics.MPXDevNegPkMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSRef = double.NaN;

					_results.Metrics.MonoDevNegPkMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSRef = double.NaN;

					_results.Metrics.StereoDevNegPkMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSRef = double.NaN;

					_results.Metrics.LeftDevNegPkMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSRef = double.NaN;

					_results.Metrics.RightDevNegPkMaxhold = double.NaN;
					_results.Metrics.RightDevRMSMaxhold = double.NaN;
					_results.Metrics.RightDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RightDevRMSRef = double.NaN;

					_results.Metrics.PilotDevNegPkMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSRef = double.NaN;

					_results.Metrics.RDSDevNegPkMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSRef = double.NaN;

					break;

				// PeakAverage uses the same engine settings as All but clears every peak and RMS
				// max-hold, ratio and reference listed here.
				case DetectorMetricState.PeakAverage:
					_macMeas.DetectAllFlag = true;
					_macMeas.DetectorMode = 2;

					_results.Metrics.PosPeakMaxhold = double.NaN;
					_results.Metrics.NegPeakMaxhold = double.NaN;
					_results.Metrics.RMSMaxhold = double.NaN;
					_results.Metrics.RMSRatioMaxHold = double.NaN;
					_results.Metrics.RMSRef = double.NaN;

					_results.Metrics.MPXDevPosPkMaxhold = double.NaN;
					_results.Metrics.MPXDevNegPkMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSRef = double.NaN;

					_results.Metrics.MonoDevPosPkMaxhold = double.NaN;
					_results.Metrics.MonoDevNegPkMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSRef = double.NaN;

					_results.Metrics.StereoDevPosPkMaxhold = double.NaN;
					_results.Metrics.StereoDevNegPkMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSRef = double.NaN;

					_results.Metrics.LeftDevPosPkMaxhold = double.NaN;
					_results.Metrics.LeftDevNegPkMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSRef = double.NaN;

					_results.Metrics.RightDevPosPkMaxhold = double.NaN;
					_results.Metrics.RightDevNegPkMaxhold = double.NaN;
					_results.Metrics.RightDevRMSMaxhold = double.NaN;
					_results.Metrics.RightDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RightDevRMSRef = double.NaN;

					_results.Metrics.PilotDevPosPkMaxhold = double.NaN;
					_results.Metrics.PilotDevNegPkMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSRef = double.NaN;

					_results.Metrics.RDSDevPosPkMaxhold = double.NaN;
					_results.Metrics.RDSDevNegPkMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSRef = double.NaN;

					break;

				// RMS uses mode 3 and keeps the RMS max-holds, clearing peaks, ratio and
				// reference.
				case DetectorMetricState.RMS:
					_macMeas.DetectAllFlag = false;
					_macMeas.DetectorMode = 3;

					_results.Metrics.PosPeakMaxhold = double.NaN;
					_results.Metrics.NegPeakMaxhold = double.NaN;
					_results.Metrics.RMSRatioMaxHold = double.NaN;
					_results.Metrics.RMSRef = double.NaN;

					_results.Metrics.MPXDevPosPkMaxhold = double.NaN;
					_results.Metrics.MPXDevNegPkMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MPXDevRMSRef = double.NaN;

					_results.Metrics.MonoDevPosPkMaxhold = double.NaN;
					_results.Metrics.MonoDevNegPkMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.MonoDevRMSRef = double.NaN;

					_results.Metrics.StereoDevPosPkMaxhold = double.NaN;
					_results.Metrics.StereoDevNegPkMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.StereoDevRMSRef = double.NaN;

					_results.Metrics.LeftDevPosPkMaxhold = double.NaN;
					_results.Metrics.LeftDevNegPkMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.LeftDevRMSRef = double.NaN;

					_results.Metrics.RightDevPosPkMaxhold = double.NaN;
					_results.Metrics.RightDevNegPkMaxhold = double.NaN;
					_results.Metrics.RightDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RightDevRMSRef = double.NaN;

					_results.Metrics.PilotDevPosPkMaxhold = double.NaN;
					_results.Metrics.PilotDevNegPkMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.PilotDevRMSRef = double.NaN;

					_results.Metrics.RDSDevPosPkMaxhold = double.NaN;
					_results.Metrics.RDSDevNegPkMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSRatioMaxhold = double.NaN;
					_results.Metrics.RDSDevRMSRef = double.NaN;

					break;

				// RMSRatio has the same engine settings as RMS but keeps the RMS, ratio and
				// reference values, clearing only the positive and negative peaks.
				case DetectorMetricState.RMSRatio:
					_macMeas.DetectAllFlag = false;
					_macMeas.DetectorMode = 3;

					_results.Metrics.PosPeakMaxhold = double.NaN;
					_results.Metrics.NegPeakMaxhold = double.NaN;

					_results.Metrics.MPXDevPosPkMaxhold = double.NaN;
					_results.Metrics.MPXDevNegPkMaxhold = double.NaN;

					_results.Metrics.MonoDevPosPkMaxhold = double.NaN;
					_results.Metrics.MonoDevNegPkMaxhold = double.NaN;

					_results.Metrics.StereoDevPosPkMaxhold = double.NaN;
					_results.Metrics.StereoDevNegPkMaxhold = double.NaN;

					_results.Metrics.LeftDevPosPkMaxhold = double.NaN;
					_results.Metrics.LeftDevNegPkMaxhold = double.NaN;

					_results.Metrics.RightDevPosPkMaxhold = double.NaN;
					_results.Metrics.RightDevNegPkMaxhold = double.NaN;

					_results.Metrics.PilotDevPosPkMaxhold = double.NaN;
					_results.Metrics.PilotDevNegPkMaxhold = double.NaN;

					_results.Metrics.RDSDevPosPkMaxhold = double.NaN;
					_results.Metrics.RDSDevNegPkMaxhold = double.NaN;

					break;
			}

			// Each flag was just added by the OR, so subtracting it removes it. With both states
			// false, only Result_PeakPower is left.
			_macMeas.ResultOpt = (int)ResultOption.Result_PeakPower | 
				(int)ResultOption.Result_DemodVoltage | 
				(int)ResultOption.Result_DemodFrequency;

			if (!_results.Metrics.ModulationRateState)
				_macMeas.ResultOpt -= (int)ResultOption.Result_DemodFrequency;

			if (!_results.Metrics.DistortionState)
				_macMeas.ResultOpt -= (int)ResultOption.Result_DemodVoltage;


			// This order is required: the assistant runs once all properties are written,
			// _macMeas.Setup follows, and AnalogOutConflict can only be read after Setup, before
			// _listen.Execute.
			_setupAssistant.Run();

			_macMeas.Setup();

			//Set this after physics setup
		    _listen.AnalogOutConflict = _macMeas.SAInputOutputs.AnalogOutConflict;

			//Execute the listen engine here
			_listen.Execute();
		}

		// The listen engine takes the filter choice itself (its LowPass/HighPass are untyped).
		private object ConvertLPtoPhysicsLP(LPFilter lpFilter)
		{
			// Returns the enum boxed as object, unchanged.
			return lpFilter;
		}

		private double ConvertLPtoDouble(LPFilter lpFilter)
		{
			// Gives the cutoff in Hz. Manual reads _lpCutoffFreq; OFF and any unlisted value give
			// 0.0, the same bandwidth OnSetup writes when the filter is off.
			switch (lpFilter)
			{
				case LPFilter.Filter300Hz:      return 300.0;
				case LPFilter.Filter3kHz:       return 3e3;
				case LPFilter.Filter15kHz:      return 15e3;
				case LPFilter.Filter30kHz:      return 30e3;
				case LPFilter.Filter80kHz:      return 80e3;
				case LPFilter.Filter300kHz:     return 300e3;
				case LPFilter.Filter20to100kHz: return 100e3;    // SCPI "LPF100K"
				case LPFilter.Manual:           return _lpCutoffFreq.Value;
				default:                        return 0.0;
			}
		}

		// Nothing gives per-filter order, type or pre-wrap codes: the values OnSetup writes with the filter off.
		private int GetLPFilterOrder(LPFilter lpFilter)
		{
			return 3;
		}

		private int GetLPFilterType(LPFilter lpFilter)
		{
			return 0;
		}

		private bool GetLPFilterPreWrapFlag(LPFilter lpFilter)
		{
			return false;
		}

		// A band-pass filter takes over from the high-pass filter, as in the engine variables.
		private object ConvertHPBPtoHBP(HPFilter hpFilter, BPFilter bpFilter)
		{
			// For example, high-pass Filter300Hz with band-pass CCITT gives BPFilter.CCITT; with
			// band-pass OFF it gives HPFilter.Filter300Hz.
			return bpFilter != BPFilter.OFF ? (object)bpFilter : hpFilter;
		}

		private object ConvertHPBPtoHBP_FMStereo(HPFilter hpFilter, BPFilter_Stereo bpFilter)
		{
			// Same rule for FM Stereo: any stereo band-pass choice other than OFF is returned
			// instead of the high-pass filter.
			return bpFilter != BPFilter_Stereo.OFF ? (object)bpFilter : hpFilter;
		}

		private double ConvertHPtoDouble(HPFilter hpFilter)
		{
			// Gives the high-pass cutoff in Hz. OFF and any unlisted value give 0.0, matching the
			// bandwidth written with the high-pass filter off.
			switch (hpFilter)
			{
				case HPFilter.Filter20Hz:       return 20.0;
				case HPFilter.Filter50Hz:       return 50.0;
				case HPFilter.Filter300Hz:      return 300.0;
				case HPFilter.Filter400Hz:      return 400.0;
				case HPFilter.Filter10to100kHz: return _hpCutoffFreq.Value;    // the manual HPF
				default:                        return 0.0;
			}
		}

		// As for the low-pass filter: the values OnSetup writes with the filter off.
		private int GetHPFilterOrder(HPFilter hpFilter)
		{
			return 2;
		}

		private int GetHPFilterType(HPFilter hpFilter)
		{
			return 0;
		}
    }
}

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.PlatformDatabase;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using System;
using System.Windows.Forms;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Digital Demodulation Base Class
    /// </summary>
    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        #region Private Methods
        /// <summary>
        /// Resets the filter, search, equalizer, FSK, CPM and APSK settings that every standard
        /// shares. The preset for a particular standard is expected to override any of them.
        /// </summary>
        private void ApplyCommonDefaults()
        {
            //standard parameters common for all standards
            _measFilterType.Value = MeasFilterType.RootRaisedCosine;
            _refFilterType.Value = RefFilterType.RaisedCosine;
            _filterAlpha.Value = 0.35;
            _pointsPerSymbol.Value = 5;

            _burstSearchState.Value = false;
            _syncSearchState.Value = false;
            _clockAdjustInSymbol.Value = 0;
            _iqNormalize.Value = true;
            _lowSnrEnhancement.Value = false;
            _spectrumInversionType.Value = SpectrumType.Normal;
            _eqFilterState.Value = false;

            _eqFilterHoldState.Value = false;
            _eqFilterLength.Value = 21;
            _eqFilterConvergence.Value = 0.0000001;

            _fskDeviationRefAuto.Value = true;
            _fskDeviationRef.Value = 25000;
            _syncSearchOffset.Value = 0;
            _iqRotationInDegree.Value = 0;
            _gainImbQuadSkewCoupling.Value = false;
            _cpmIndexAuto.Value = false;
            _cpmIndex.Value = (int)CpmIndexType.Idx1;
            _r2r1RatioApsk.Value = 2.84;
            _r3r1RatioApsk.Value = 5.27;
        }

        private void PresetToStd_ValueChanged(object sender, EventArgs e)
        {
            PresetToStandard();
        }

        private void PresetToStd_DataTouched(object sender, EventArgs e)
        {
            PresetToStandard();
        }

        /// <summary>
        /// An empty hook. Each subclass applies the settings for its own standard, and both the
        /// value-changed and the data-touched events lead here.
        /// </summary>
        protected virtual void PresetToStandard()
        {

        }

        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            AbortAndRestart(true);
        }

        private void RestartProcessResults(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.ProcessNextIQCaptureResults);
        }
      
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            DiagAcqEventArgs args = e as DiagAcqEventArgs;
            if (args != null)
            {
                // The diagnostic source settings are passed to the MAC only when the event carries
                // DiagAcqEventArgs, but the restart happens either way.
                _macMeas.DataSourceLocationType = args.PhysicsSourceLocationType;
                _macMeas.DataSourceLocation = args.PhysicsSourceLocation;
                _macMeas.DataSourceSimulationType = args.SimulationType;
            }

            AbortAndRestart();
        }

        #endregion

        #region IPhysicsMeasurement Members

        public override void DoAutoCouple(BriroDor.Types.CoupleType option)
        {
            bool coupleStateBool = option == CoupleType.Auto;

            // Couples all three parameters in one batch. The dependency resolution runs once at
            // Resolve instead of after each write.
            DependencyResolver.DeferResolve();

            // A parameter missing from the dictionary is skipped, because SafeGet may return null.
            IBooleanParameter booleanParameter = base.DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            if (booleanParameter != null)
            {
                booleanParameter.Value = coupleStateBool;
            }
            
            booleanParameter = base.DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (booleanParameter != null)
            {
                booleanParameter.Value = coupleStateBool;
            }
            
            booleanParameter = base.DataDictionary.SafeGet<IBooleanParameter>("FskDeviationRefAuto");
            if (booleanParameter != null)
            {
                booleanParameter.Value = coupleStateBool;
            }

            DependencyResolver.Resolve();

            if (_messageService != null)
            {
                if (coupleStateBool)
                {
                    _messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources._9_FORMAT_FORCED_TO_IQ));
                }
                else
                {
                    _messageService.ClearMsgLine();
                }
            }
        }

        #region IMeasurement Members

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Marks the measurement as aborted before stopping the MAC. OnSetup clears the flag
            // again on the next pass.
            _isAborted = true;
            _macMeas.Abort();
        }

        /// <summary>
        /// Setup digital demod parameters
        /// </summary>
        protected override void OnSetup()
        {
            _isAborted = false;

            ResetResultBuffer();

            // The front-end gain mode picks the ranging method. Off uses auto attenuation, Manual
            // leaves the hardware alone, and any other mode uses RF power ranging or, where that
            // is not available, auto front-end gain.
            if (_feGainMode.Value == ManualAutoOff.Off)
            {
                AutoAtten();
            }
            else if (_feGainMode.Value != ManualAutoOff.Manual)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }
                else // query FE Gain and cache FE Gain and FE Gain mode settings.
                {
                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                        // The MAC is only given the gain values after AutoFeGain has updated
                        // _feGain, so it gets the newly found gain.
                        _macMeas.FeGain = _feGain.Value;
                        _macMeas.FeGainMode = (ManualAutoOff)_feGainMode.Value;
                    }
                }
            }

            // The MAC parameters and the reference constellation are built together under
            // _stateLock, so other users of the lock never see one updated without the other.
            lock (_stateLock)
            {
                SetupMacParameters();
                GetReferenceConstellationIqPoints();
            }
            _macMeas.Setup();

            // Runs after _macMeas.Setup() because it reads the acquisition time and sample
            // interval that setup settled on.
            MemoryLimitCheck();
        }

        protected virtual void GetReferenceConstellationIqPoints()
        {
            if (_iqNormalize.Value)
            {
                ConstlnNormalizeType normalizeConstlnType = (ConstlnNormalizeType)_normalizeConstlnType.Value;
                // Rotates only when the angle is non-zero, so a zero angle avoids the extra pass
                // over the points.
                if (Math.Abs(_iqRotationInDegree.Value) > Double.Epsilon)
                {
                    // Converts degrees to radians. For example, 45° becomes π/4 ≈ 0.785.
                    var iqRotationInRadian = _iqRotationInDegree.Value / 180 * Math.PI;
                    _resIqModulationMapDataArraySegment.CopyFrom(DDemodMeasUtils.PhaseRotate(DDemodMeasUtils.GetRefConstlnIqPoints(DataDictionary, normalizeConstlnType), iqRotationInRadian));
                }
                else
                {
                    _resIqModulationMapDataArraySegment.CopyFrom(DDemodMeasUtils.GetRefConstlnIqPoints(DataDictionary, normalizeConstlnType));
                }
            }
            else
            {
                // With IQ normalization off there is no reference constellation, and the published
                // map is empty.
                _resIqModulationMapDataArraySegment.Resize(0);
            }

            _resIqModulationMapV.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(_resIqModulationMapDataArraySegment);
        }

        private void MemoryLimitCheck()
        {
            double actualAcqTime = _macMeas.AcquisitionTime;
            double sampleRate = 1 / _macMeas.SampleInterval;
            double sampleInterval = IFBwUtilities.GetSampleInterval(sampleRate);
            double numberSamples = actualAcqTime * sampleRate;

            //Note that the ACQKCHanalyzer does a good job for auto time selections.  
            //The problem occurs when the user manually selects a small span.  When the acq size exceeds 4M, we need
            //to choose an appropriate IFBW.  The FFT length cannot exceed 4M since that is the size of the Phy window and 
            //MAC does not chop up the acq into segments.  For arbitrary sample rates Acq collects 1sec independant
            //of the actual sample rate (since ARB does not have a specific samplerate)
            if (numberSamples > MaxNumberOfAcqPoints)
            {
                _messageService.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber)(-225), "Memory limit caused Data Acquisition to be truncated");
                // Caps the acquisition at 4,000,000 samples, minus 2, multiplied by the sample
                // interval from IFBwUtilities. maxAcqTime holds this time in
                // seconds from this line on.
                double maxAcqTime = (MaxNumberOfAcqPoints - 2) * sampleInterval; //4M is the max number of time samples supported by physics window. -2 is due to floor function in PhyAnalyzer.cs causing div by zero in FftLengthEstimator

                // Subtracts the hardware settling time so that settling plus the usable capture
                // still fit inside the sample limit.
                maxAcqTime -= _macMeas.HwSettlingTime;

                _macMeas.AcquisitionTime = maxAcqTime;
                
                // Shrinks the measurement interval or the burst search length so the next setup
                // does not ask for more than the truncated acquisition time.
                UpdateAcqRequestParameters(maxAcqTime);

                // Zeroes SampleTime and sets IFBW again from the info bandwidth, so the MAC works
                // out its sampling from the bandwidth and the shortened acquisition time.
                _macMeas.SampleTime = 0;
                _macMeas.IFBW = _infoBw.Value;

                //after calculating the Ifbw, we need to override the accumiulation , see CAShared SynchedMeasuremtn.cs
                //in particular: DefaultMacAccumulationSetup 
                IIntParameter accumParam = this.DataDictionary["HwAveraging"] as IIntParameter;
                if (accumParam != null)
                {
                    int averageCount = accumParam.Value;

                    if (averageCount > 1)
                    {
                        _macMeas.AccumulationCount = averageCount;
                        _macMeas.AccumulationMode = AccumulationMode.Manual;

                        // Record count equals truncated time times sample rate. For example, 0.5 s
                        // at 8 MHz gives 4,000,000 records, and Floor makes it a whole number for
                        // the accumulation period.
                        double numAnalyzerRecords = maxAcqTime * sampleRate;
                        int analyzerRecordsPerAccum = (int)Math.Floor(numAnalyzerRecords);
                        _macMeas.AccumulationPeriod = analyzerRecordsPerAccum; ;
                    }
                    else
                    {
                        // With a HwAveraging count of 1 or less, accumulation is turned off and
                        // both count and period are set to 1.
                        _macMeas.AccumulationCount = 1;//64 is glutchy, so we need to have one average to make the screen a little stable 
                        _macMeas.AccumulationPeriod = 1;
                        _macMeas.AccumulationMode = AccumulationMode.Off;
                    }
                }
            }
        }

        private void UpdateAcqRequestParameters(double newAcqTime)
        {
            // Resolving is deferred until both values have been written, so dependent parameters
            // are recomputed once, from a consistent pair.
            DependencyResolver.DeferResolve();
            //newAcqTime provides measurement interval, and burstsearchLength if burst search is ON
            if (_burstSearchState.Value || _syncSearchState.Value)
            {
                // Converts symbols to seconds and scales by BurstSearchMeasIntervalRatio, which
                // gives the capture time the current interval needs while burst or sync search is
                // on.
                double originalCaptureTimeForMeasInterval = (_measInterval.Value / _symbolRate.Value) * BurstSearchMeasIntervalRatio; //neccessary to get the original value back on the next setup() call

                // The interval only ever shrinks here. When it already fits inside the truncated
                // time it is left alone.
                if (originalCaptureTimeForMeasInterval > newAcqTime)
                {
                    // The inverse of the conversion above. For example, 0.01 s with a ratio of 2
                    // at 1 Msym/s gives Floor(5000) = 5000 symbols.
                    _measInterval.Value = (int)Math.Floor((newAcqTime / BurstSearchMeasIntervalRatio) * _symbolRate.Value);
                }
                _burstSearchLength.Value = newAcqTime;
            }
            else
            {
                // With no search, the whole acquisition holds the measurement interval, so symbols
                // = Floor(time × symbol rate).
                _measInterval.Value = (int)Math.Floor(newAcqTime * _symbolRate.Value);
            }
            DependencyResolver.Resolve();
        }

        protected virtual void ResetResultBuffer()
        {
            //calculate packet error only if the measurement success, 
            //if some exception occurs in the pipeline, e.g. if the queue reaches the max size causing an exception which calls
            //awhile before we got a chance to calculate the packet error then the previous value of the measurement is used.              
            IDoubleParameter packetErrorRatio = base.DataDictionary.SafeGet<IDoubleParameter>("ResPacketErrorRatio");
            IDoubleParameter errorPacketNum = base.DataDictionary.SafeGet<IDoubleParameter>("ResErrorPacketNum");
            IDoubleParameter totalPacketNum = base.DataDictionary.SafeGet<IDoubleParameter>("ResTotalPactketNum");
            // NaN marks the packet results as not valid until a decode fills them in. With
            // decoding on they begin again from 0.
            packetErrorRatio.Value = Double.NaN;
            errorPacketNum.Value = Double.NaN;
            totalPacketNum.Value = Double.NaN;
            
            // Assumes DecodeState and the three result parameters exist. Unlike the lookups in
            // DoAutoCouple, these are used without a null check.
            bool doDecode = base.DataDictionary.SafeGet<IBooleanParameter>("DecodeState").Value;
            if (doDecode)
            {
                packetErrorRatio.Value = 0;
                errorPacketNum.Value = 0;
                totalPacketNum.Value = 0;
            }
        }
        #endregion
        #endregion
    }
}

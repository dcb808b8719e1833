/*
 * Works out resolution bandwidth, acquisition time and acquisition point count from one another,
 * using the sample rate, span, window shape and hardware-averaging settings held in the shared
 * data dictionary. Update picks a route by instigator. The automatic route derives a capture time
 * from the bandwidth and then a point count from it. The manual route starts from a point count,
 * takes time as points over sample rate and bandwidth as window factor times sample rate over
 * points. Results go through SetFinalValues, and Update then flips the AcqCombined flag. A shared
 * _isCalled flag makes any call to Update or UpdateForHwAvg that arrives while another is running
 * return at once.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using Keysight.Ccl.Api;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Manages the creation and geometry of acquisitions
    /// </summary>
    /// <remarks>
    /// All instigators of the measurement reconfiguration must be routed
    /// through this manager.  This will ensure that the acquisition geometry is
    /// consistent throughout.
    /// </remarks>
    public class AcqCombinedManager
    {
        /// <summary>
        /// Keeps references to the named parameters and the message service, so the routes read
        /// each parameter's current Value at every Update rather than values taken here.
        /// </summary>
        public AcqCombinedManager(IDataDictionary data)
        {
            _data = data;
            _resBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
            _resBwAuto = data.SafeGet<IBooleanParameter>("SPEC_ResBwAutoMan");
            _windowShape = data.SafeGet<IEnumParameter>("SPEC_FftWindowType");
            _span = data.SafeGet<IFrequencyParameter>("SPEC_Span");
            _sampleRate = data.SafeGet<IFrequencyParameter>("SPEC_SampleRate");
            _fftLengthAuto = data.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto");
            _acqTime = data.SafeGet<ITimeParameter>("SPEC_SweepTime");
            _acqPts = data.SafeGet<IIntParameter>("SPEC_FftWindowLength");
            _acqCombined = data.SafeGet<IBooleanParameter>("AcqCombined");
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();
            _memoryRestrictionOccurred = data.SafeGet<IBooleanParameter>("SPEC_MemoryRestrictionOccurred");

            // HwAvg
            _hwAvg = data.SafeGet<IIntParameter>("HwAveraging");
            _hwAvgAuto = data.SafeGet<IBooleanParameter>("HwAveragingAuto");

            // Active IF Database
            _activeIfDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
        }

        #region Properties

        /// <summary>
        /// Returns the last value stored by SetFinalValues; Update never resets it, so it keeps the
        /// previous result when a route returns early, for example on a zero or negative sample
        /// rate.
        /// </summary>
        public double ResBw
        { get { return _finalResBw; } }

        public double AcqTime
        { get { return _finalAcqTime; } }

        public int AcqPts
        { get { return _finalAcqPts; } }

        #endregion Properties

        /// <summary>
        /// All instigators must call this method
        /// </summary>
        /// <param name="instigator">Specifies the originator of the control messages</param>
        public void Update(Instigators instigator)
        {
			// Any call made while another Update or UpdateForHwAvg is running on this instance
			// returns here without recalculating or toggling.
			if (_isCalled)
				return;

			_isCalled = true;
			
            // With None no route runs, but AcqCombined is still toggled below.
            if (instigator != Instigators.None)
            {
                if (instigator == Instigators.SampleRate)
                {
                    // A sample-rate change holds whichever quantity the user controls: with auto
                    // FFT length the bandwidth is held and the points follow; with manual length
                    // the stored point count is held and bandwidth and time follow.
                    if (_fftLengthAuto.Value)
                        AutoLengthControlRoute();
                    else // (!_fftLengthAuto)
                        ManualLengthControlRoute();
                }
                else if (instigator == Instigators.ResBw)
                {
                    // A bandwidth change always takes the auto route, whatever the FFT-length auto
                    // flag says.
                    AutoLengthControlRoute();
                }
                else if (instigator == Instigators.AcqPts)
                {
                    // Change from auto FFT to manual FFT Length-  preserve the current FFT Length value
                    ManualLengthControlRoute();
                }
                else
                {
                    // LengthCtrl and AcqTime end up here; the flag is cleared before throwing so
                    // that later calls are not blocked.
                    _isCalled = false;
                    throw new Exception("Undefined instigator: " + instigator.ToString());
                }
            }
            // Flipping the flag, rather than setting a fixed value, makes every call change the
            // parameter's value.
            ToggleAcqCombined();
			_isCalled = false;
        }

        /// <summary>
        /// Accepts only ResBw and recalculates nothing; it only toggles AcqCombined, guarded by the
        /// same _isCalled flag as Update.
        /// </summary>
        public void UpdateForHwAvg(Instigators instigator)
        {
            if (_isCalled)
                return;

            _isCalled = true;

            if (instigator != Instigators.ResBw)
            {
                _isCalled = false;
                throw new Exception("Undefined instigator: " + instigator.ToString());
            }
            ToggleAcqCombined();
            _isCalled = false;
        }

        private void AutoLengthControlRoute()
        {
            double actualResBw = _resBw.Value;

            // With auto RBW the bandwidth is span / 50; a 10 MHz span gives 200 kHz.
            if (_resBwAuto.Value)
                actualResBw = _span.Value / 50;

            double captureTime = SpecStateHelpers.DeriveCaptureTimeFromResBw(actualResBw, _windowShape); //calculate ActualCaptureTime 
            // Points are capture time times sample rate; 1 ms at 1 MHz gives 1000 points.
            int acqPts = ConvertUtil.SafeConvertToInt32(captureTime * _sampleRate.Value);

            // With hardware averaging on, a failed averaging condition replaces the count with the
            // IF database limit. The manual route then recomputes bandwidth and time from the
            // resulting count, so the requested bandwidth is not kept.
            if (HwAvgUtilities.IsHwAvgOn(_data))
            {
                if (!HwAvgUtilities.CheckHwAvgCondition(_data, _sampleRate.Key, _acqTime.Key))
                {
                    acqPts = _activeIfDb.GetHwAvgAcqPointLimit();
                }
                ManualLengthControlRoute(acqPts);
            }
            else if (!IsAcqPtsWithinLimit(acqPts))
            {
                // An out-of-range count is clipped, and bandwidth and time are recomputed from the
                // clipped count, so the stored bandwidth can differ from the requested one.
                acqPts = ClipAcqPts(acqPts);
                ManualLengthControlRoute(acqPts);
            }
            else
            {
                // In range, the requested bandwidth and its capture time are stored as they are.
                SetFinalValues(actualResBw, captureTime, acqPts);
            }
        }

        /// <summary>
        /// Variant of the auto route that derives points with DeriveWindowPointsFromCaptureTime.
        /// With hardware averaging on, it recomputes capture time and bandwidth inline from the
        /// point count instead of going through the manual route.
        /// </summary>
        private void AutoLengthControlRouteHwAvg(Instigators instigator)
        {
            double actualResBw = _resBw.Value;

            if (_resBwAuto.Value)
                actualResBw = _span.Value / 50;

            double captureTime = SpecStateHelpers.DeriveCaptureTimeFromResBw(actualResBw, _windowShape); //calculate ActualCaptureTime 
            int acqPts = SpecStateHelpers.DeriveWindowPointsFromCaptureTime(_sampleRate.Value, captureTime);

            if (!IsAcqPtsWithinLimit(acqPts))
            {
                ManualLengthControlRoute(acqPts);
            }

            if (HwAvgUtilities.IsHwAvgOn(_data))
            {
                if (!HwAvgUtilities.CheckHwAvgCondition(_data, _sampleRate.Key, _acqTime.Key))
                {
                    acqPts = _activeIfDb.GetHwAvgAcqPointLimit();
                }
                captureTime = acqPts / _sampleRate.Value;
                double windowShapeFactor = SpecStateHelpers.GetWindowShapeFactor(_windowShape);
                // Same relation as the manual route: 4096 points at 1 MHz gives 4.096 ms and a
                // bandwidth of window factor × 244.14 Hz.
                actualResBw = windowShapeFactor * _sampleRate.Value / acqPts;
            }

            SetFinalValues(actualResBw, captureTime, acqPts);
        }

        /// <summary>
        /// Manual route that takes the current FFT length
        /// and re-calculates Resolution BW and Acquistion Time
        /// based on the current FFT length
        /// </summary>
        private void ManualLengthControlRoute()
        {
            int acqPts = _acqPts.Value; //respect FFT length value

            ManualLengthControlRoute(acqPts);
        }

        /// <summary>
        /// Shared tail of both routes: it limits the given count, then derives time and bandwidth
        /// from it and stores all three.
        /// </summary>
        private void ManualLengthControlRoute(int acqPts)
        {
            // A zero or negative rate would make the divisions below meaningless, so nothing is
            // stored and the earlier final values stay.
            if (_sampleRate.Value <= 0)
                return;

            
            if (HwAvgUtilities.IsHwAvgOn(_data))
            {
                // Only the sample-rate condition is checked here, and the count is lowered to the
                // IF database limit only when it exceeds it, whereas the auto route replaces the
                // count outright.
                bool conditionAlreadyMet = HwAvgUtilities.CheckHwAvgSampleRateCondition(_data, _sampleRate.Value);
                if (!conditionAlreadyMet)
                {
                    int limit = _activeIfDb.GetHwAvgAcqPointLimit();
                    if (acqPts > limit)
                        acqPts = limit;
                }
            }
            // Counts below the parameter minimum are raised to it; counts above 524288 become
            // 524288 and a warning is posted.
            if (!IsAcqPtsWithinLimit(acqPts))
            {
                acqPts = ClipAcqPts(acqPts);
            }


            // An int count divided by a double rate gives seconds as a double; 2048 points at 1
            // MHz is 2.048 ms.
            double acqTime = acqPts / _sampleRate.Value;

            double windowShapeFactor = SpecStateHelpers.GetWindowShapeFactor(_windowShape);

            // Bandwidth is inversely proportional to the count: with factor k, 1 MHz and 2048
            // points give k × 488.28 Hz.
            double resBw = windowShapeFactor * _sampleRate.Value / acqPts;


            SetFinalValues(resBw, acqTime, acqPts);
        }

        #region Private Methods

        private void ClearFinalValues()
        {
            _finalResBw = double.MinValue;
            _finalAcqTime = double.MinValue;
            _finalAcqPts = Int32.MinValue;
        }

        /// <summary>
        /// The three values always land in the fields read by the properties; the parameters
        /// themselves are written only in the branch below.
        /// </summary>
        private void SetFinalValues(double resBw, double acqTime, int acqPts)
        {
            _finalResBw = resBw;
            _finalAcqTime = acqTime;
            _finalAcqPts = acqPts;

            // if _finalAcqPts is negative the values are written
            // directly to the parameters.
            if (_finalAcqPts < 0)
            {
                bool resBwEnabled = true;
                bool acqTimeEnabled = true;
                bool acqPtsEnabled = true;

                // Disabled parameters are enabled just long enough to be written, and each one's
                // earlier Enabled state is put back afterwards.
                if (!_resBw.Enabled)
                {
                    resBwEnabled = false;
                    _resBw.Enabled = true;
                }
                if (!_acqTime.Enabled)
                {
                    acqTimeEnabled = false;
                    _acqTime.Enabled = true;
                }
                if (!_acqPts.Enabled)
                {
                    acqPtsEnabled = false;
                    _acqPts.Enabled = true;
                }

                _resBw.Value = resBw;
                _acqTime.Value = acqTime;
                _acqPts.Value = acqPts;

                _resBw.Enabled = resBwEnabled;
                _acqTime.Enabled = acqTimeEnabled;
                _acqPts.Enabled = acqPtsEnabled;

                return;
            }
        }

        /// <summary>
        /// Checks whether specified FFT length satisfies all condition or not
        /// </summary>
        private bool IsAcqPtsWithinLimit(double acqPts)
        {
            // 524288 is 2^19, the upper bound on FFT size; the lower bound is the AcqPts
            // parameter's MinValue, and both ends are inclusive.
            const int LIMIT_FFT_SIZE = 524288;
            bool retAvailable;

            if (acqPts <= LIMIT_FFT_SIZE && acqPts >= _acqPts.MinValue)
            {
                // within range
                retAvailable = true;
            }
            else
            {
                // limited
                retAvailable = false;
            }
            return retAvailable;
        }

        /// <summary>
        /// Perform clipping to specified FFT length to maximum limit value if exceeded
        /// </summary>
        private int ClipAcqPts(int acqPts)
        {
            const int LIMIT_FFT_SIZE = 524288;
            // Starts from the upper bound, so any count not below the minimum is treated as too
            // large; both callers reach this only after IsAcqPtsWithinLimit has failed.
            int ret = LIMIT_FFT_SIZE;
            // condition: outside range
            if (acqPts < _acqPts.MinValue)
            {
                ret = _acqPts.MinValue;
            }
            else
            {
                // post warning message to the GUI for "Acq Points Limited"
                _msgService.PostWarningMsg(ScpiStatusNumber.SETTINGS_CONFLICT, "Acquired Points Limited");
            }
            return ret;
        }

        /// <summary>
        /// Toggles the value of the AcqCombined parameter to 
        /// initiate the resconfig process
        /// </summary>
        private void ToggleAcqCombined()
        {
            if (_acqCombined.Value)
                _acqCombined.Value = false;
            else
                _acqCombined.Value = true;
        }

        private bool IsHwAvgOn()
        {
            bool retValue = false;
            // Averaging counts as on only when the parameter is enabled and asks for more than one
            // average.
            if (_hwAvg.Enabled && _hwAvg.Value > 1)
                retValue = true;
            return retValue;
        }
        #endregion Private Methods




        #region Data Members

        /// <summary>
        /// Need to indicate where the instigation of an parameter modification comes from
        /// </summary>
        public enum Instigators { None, SampleRate, LengthCtrl, ResBw, AcqTime, AcqPts };

        // Parameters used in determining ResBw, AcqPts, and AcqTime
        private IFrequencyParameter _resBw;
        private IBooleanParameter _resBwAuto;

        /// <summary>
        /// Passed to SpecStateHelpers to get the window shape factor that links bandwidth, capture
        /// time and point count.
        /// </summary>
        private IEnumParameter _windowShape;

        private IFrequencyParameter _span;

        private IFrequencyParameter _sampleRate;

        private IBooleanParameter _fftLengthAuto;

        private ITimeParameter _acqTime;

        private IIntParameter _acqPts;

        // Control Param for initiating AcqCombined event
        private IBooleanParameter _acqCombined;

        // Grey status updates
        private IBooleanParameter _memoryRestrictionOccurred;

        // Local storage for the determined values
        private double _finalResBw;
        private double _finalAcqTime;
        private int _finalAcqPts;

        // HwAvg
        private IIntParameter _hwAvg;
        private IBooleanParameter _hwAvgAuto;

        // Active IF Database
        private ActiveIFDatabase _activeIfDb;

        // Active IsCalled
        private bool _isCalled;

        // access to state
        private IDataDictionary _data;

        // Message service
        private IMessageService _msgService;

        #endregion	// Data Members

    }   // End of class AcqCombinedManager
}

using System.Collections.Generic;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Platform.FrameworkPresentation.ExplorerBar.MeasurementControlStrip;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using FrequencyErrorResults = BriroDor.Measurements.MeasurementOperation.FreqErrorEstimator.FrequencyErrorResults;

namespace Keysight.SA.Measurements.PAvT
{
    /// <summary>
    /// This class represents a Modulation Analysis Source measurement
    /// </summary>
    public class VmaWidebandObtPAvTMeas : PAvTMeasurement
    {
        /// <summary>
        /// The sample rate used for the wideband MAC measurement. SetupMacParameters turns it into
        /// a sample time.
        /// </summary>
        private const double PAVT_SAMPLE_RATE = 10312499.996777344;
        private IFrequencyParameter _freqShift;

        /// <summary>
        /// The constructor
        /// </summary>
        public VmaWidebandObtPAvTMeas(string name, string scpiName, IApplication parent, MeasConfig measConfig, MeasMode measMode)
            : base(name, scpiName, parent, measConfig, measMode)
        {

        }   // end of - VmaWidebandObtPAvTMeas()

		#region PAvTMeasurement overrides

	    /// <summary>
        /// Create the new MAC object.
        /// </summary>
        /// <param name="appName">The appName used to determine if we are in SIM mode.</param>
        /// <param name="macFactory">The mac factory to use to create the MAC object.</param>
        protected override void CreateMacMeas(string appName, MacFactory macFactory)
        {
            var requestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            // The cast requires the factory to return an BriroDor.MAC.PAvT for this measurement
            // name.
            _macMeas = (BriroDor.MAC.PAvT) macFactory.CreateMeasurement("BriroDor.MAC.WidebandObtPAvT", appName, "MeasScience");
            _macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            // The server location and platform database are set before Initialize, so the MAC
            // object has them when it initializes.
            _macMeas.PhysicsServerLocation = requestFactories.HostName;
            _macMeas.PlatformDatabase = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            _macMeas.Initialize(null);
        }   // end of - CreateMacMeas()

        /// <summary>
        /// Get the center frequency to use when making measurements
        /// </summary>
        /// <returns>The MAC center frequency (center frequency - freq shift)</returns>
        protected override double GetCenterFrequency()
        {
            // The MAC is tuned below the displayed centre by the shift. For example, a 1 GHz
            // centre with a 1 MHz shift tunes to 999 MHz.
            return base.GetCenterFrequency() - _freqShift.Value;
        }   // end of - GetCenterFrequency()

        /// <summary>
        /// Get the time to wait for acquisition-based measurement value to capture/use.
        /// </summary>
        /// <returns>Time delay needed for a measured value to capture/use the right data set with the current settings.</returns>
        protected override double GetAcquisitionTime()
        {
            return base.GetAcquisitionTime() + 1.93939394e-4;
        }   // end of - GetAcquisitionTime()

        /// <summary>
        /// Returns the frequency error to report in the MAC
        /// </summary>
        /// <returns>The frequency error plus the freq shift</returns>
        protected override double GetFrequencyError()
        {
            // Adds back the shift removed in GetCenterFrequency, so the reported error is relative
            // to the displayed centre.
            return  base.GetFrequencyError() + _freqShift.Value;
        }   // end of - GetFrequencyError()
        
        /// <summary>
        /// Create this measurement's data objects and factories.
        /// </summary>
        /// <param name="factoryManager">Platform StateFactoryManager.</param>
        protected override void CreateDataObjects(StateFactoryManager factoryManager)
        {
            base.CreateDataObjects(factoryManager);
            // Registering this factory creates the "FreqShift" parameter. The lookup on the next
            // line depends on that, so the order must stay.
            factoryManager.Add(new VmaWidebandObtPAvTMeasSetupStateFactory(DataDictionary, ScpiName), true);
            _freqShift = DataDictionary.SafeGet<IFrequencyParameter>("FreqShift");
        }   // end of - CreateDataObjects

		/// <summary>
		/// Handles "extra" Data List hierarchy management for derived classes
		/// </summary>
		/// <param name="instigators">The string list being used to build the instigator list.</param>
		protected override void AdjustDependencyInfosForDerivedMeas(List<string> instigators)
		{
			base.AdjustDependencyInfosForDerivedMeas(instigators);
            // Changing FreqShift moves the tuned frequency, so it must trigger the same
            // re-measurement as the other instigators.
            instigators.Add("FreqShift");
		}   // end of - AdjustDependencyInfosForDerivedMeas()

        /// <summary>
        /// Do an FFT based frequency error measurement.
        /// </summary>
        protected override void DoMeasFreqError()
        {
            if (_isFreqErrorEstimationEnabled)
            {
                // The running measurement is paused and restarted before the estimator is set up,
                // and it is resumed at the end whether or not the estimate succeeded.
                Pause();
                AbortAndRestart();

                FrequencyErrorResults results;

                // The setup reads shared data objects, so it happens under the global data lock.
                // Operate runs outside the lock.
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    _freqErrorEstimatorMop.GeneralSetup(MeasurementMode, GetCenterFrequency(), _infoBw.Value, 
                                                        GetAcquisitionTime());
                    _freqErrorEstimatorMop.SignalPathOptMode = SignalPathOptimizationMode.Vector_Modulation_Analysis_Extraction;
                    _freqErrorEstimatorMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
                }

                results = _freqErrorEstimatorMop.Operate();                

                if (results.Success)
                {
                    // The estimate is measured at the shifted tuning. Subtracting the shift gives
                    // the stored error, and GetFrequencyError adds the shift back for reporting. A
                    // failed estimate leaves the previous value unchanged.
                    _autoCalcFreqError.Value = results.EstFreqOffset - _freqShift.Value;
                }

                Resume();
            }
        }   // end of - DoMeasFreqError()
        #endregion // end of - PAvTMeasurement overrides

        #region IAbi
        /// <summary>
        /// The startup SetupMacParameters method.  Takes states from the UI 
        /// and sets them to the mac values used for ABI.
        /// </summary>
        protected override void SetupMacParameters()
        {
            base.SetupMacParameters();
            // Uses the shifted centre, not the displayed one.
            _macMeas.RFCenterFrequency = this.GetCenterFrequency();

            const double SAMPLE_RATE = PAVT_SAMPLE_RATE;
            // For example, 1 / 10312499.996777344 is about 96.97 ns per sample.
            const double SAMPLE_TIME = 1.0 / SAMPLE_RATE;

            // sampling rate to produce exactly 180 samples per "burst"
            _macMeas.SampleTime = SAMPLE_TIME;

            // force the center frequency
            if (_macMeas.RFInputPowerRange.CenterFrequency.Length >= 1)
            {
                // Only the first entry is overwritten, and only when the array is not empty.
                _macMeas.RFInputPowerRange.CenterFrequency[0] = this.GetCenterFrequency();
            }            
        }   // end of - SetupMacParameters()
        #endregion // end of - IAbi

        #region IState
        /// <summary>
        /// Resets measurement default values.
        /// </summary>
        protected override void ResetDefaultValues()
        {
            base.ResetDefaultValues();

            _infoBw.EntryQuantizer = null;
            // Equals 0.8 times PAVT_SAMPLE_RATE.
            _infoBw.DefaultValue = 8.249999997421876e+6;
            _infoBw.Value = _infoBw.DefaultValue;
            // Disabled by default, so the user cannot change the bandwidth after a reset.
            _infoBw.DefaultEnableState = false;
            _infoBw.Enabled = _infoBw.DefaultEnableState;

            _measTime.DefaultValue = 0.002;
            _measTime.Value = _measTime.DefaultValue;
        }   // end of - ResetDefaultValues()	
        #endregion // end of - IState
    }
}

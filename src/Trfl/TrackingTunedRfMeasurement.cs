/*
 * Runs the tracking variant of the tuned RF level measurement, registered under "TTRF". Initialize
 * must run before setup because it caches the RBW, track range and integration bandwidth
 * parameters that later steps read. OnSetup holds _stateLock while it copies those values into the
 * shared MAC measurement, with a Gaussian filter and a center-frequency offset, and then calls
 * Setup. OnTunedFreqNeeded later recomputes that offset from the MAC's tuned frequency, unless the
 * run has been aborted. AddDependencyInfos and GetAbortAndRestartSuperiorKeys choose which
 * parameter changes take part in dependency resolution or restart the run. AddScpi adds a CALF
 * command and query that write and read twelve parameters by position.
 */
using System;
using System.Resources;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using Common;
using Common.DR;
using BriroDor.Vsa.Data;

using BriroDor.InternalSource;
using BriroDor.Measurements.VSA;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using RBWType = BriroDor.MAC.PhysicsEnums.RBWType;
namespace BriroDor.Measurements.Trfl
{
    public class TrackingTunedRfMeasurement : TunedRfLvlBaseMeasurement
    {
        public TrackingTunedRfMeasurement(IApplication parent, IMeasConfig measConfig)
			: base("TTRF", parent, measConfig, SCPI_NAME, DISPLAY_NAME, _resultkeys)
		{
            // 3.9 * 1000 * 1000 = 3,900,000 Hz, ten times the 390 kHz that the non-tracking
            // measurement sets.
            noiseFreqOffset2 = 3.9 * 1000 * 1000; //3.9MHz
		}

        #region Variables ============================================================================
        /// <summary>
        /// These three fields are assigned in Initialize. OnSetup and OnTunedFreqNeeded dereference
        /// them, so Initialize must run before either one.
        /// </summary>
        private IFrequencyParameter _rbw;
        private IFrequencyParameter _trackRange;
        private IFrequencyParameter _integBw;
        #endregion

        #region constants -----------------------------------------------------------
        /// <summary>
        /// The same value forms the node path :CALCulate:TTRF that AddMeasParamsScpi looks up.
        /// </summary>
        public const string SCPI_NAME = "TTRF";
        public const string DISPLAY_NAME = "Tuned RF Level with Tracking";
        #endregion

        protected override void Initialize()
        {
            // Base initialization runs first; the three lookups that follow only read from
            // DataDictionary.
            base.Initialize();
            _rbw = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _trackRange = DataDictionary.SafeGet<IFrequencyParameter>("TrackRange");
            _integBw = DataDictionary.SafeGet<IFrequencyParameter>("IntegBw");
        }

        protected override void AddDependencyInfos()
        {
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "TrackRange", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "IntegBw", false));

            DependencyResolver.Add(new TrackingTrfRbwDepInfo(DataDictionary));
            DependencyResolver.Add(new TrackRangeDepInfo(DataDictionary));
            DependencyResolver.Add(new IntegBwDepInfo(DataDictionary));
            // The restart dependency gets the eight keys from GetAbortAndRestartSuperiorKeys as
            // its superior keys.
            DependencyResolver.Add(new TrackingTrfAbortAndRestartDepInfo(this, GetAbortAndRestartSuperiorKeys()));
        }

        protected override void AddStateFactories(StateFactoryManager manager)
        {
            //Select and add measure state factory
            manager.Add(new TrackingTrfMeasSetupStateFactory(this, ScpiName), true);
        }

        /// <summary>
        /// A change to any key in this list is meant to abort and restart the run. "Mechanical
        /// Atten" and "MmrRfInputAutoRange" are the two parameters that AttenDepInfo also works
        /// with.
        /// </summary>
        protected override string[] GetAbortAndRestartSuperiorKeys() 
        {
            return new String[]
            {
                "Center Frequency",
                "AccuracyMode",
                "TrackRange",
                "IntegBw",
                "MmrRfInputAutoRange",
                "Mechanical Atten",
                "PowerSensorActiveCf",
                "ExternalAttenuation"  //Need to add EXTERNAL_ATTEN key to avoid restart measurement
            };
        }

        protected override void OnSetup()
        {
            // While _aborted is true, OnTunedFreqNeeded returns early; clearing it here lets
            // tuned-frequency updates through for the new run.
            _aborted = false;
            lock (_stateLock)
            {
                // Common MAC settings are applied before the tracking-specific values, and
                // _macMeas.Setup is called only after every value has been assigned, all inside
                // the lock.
                SetupCommonMac();

                _macMeas.Rbw = _rbw.Value;
                // The span comes from the TrackRange parameter.
                _macMeas.Span = _trackRange.Value;
                _macMeas.FilterShape = RBWType.Gaussian;
                _macMeas.IntegBw = _integBw.Value;

                // The first offset uses the user's center frequency; OnTunedFreqNeeded later
                // replaces it with one computed from the MAC's tuned frequency.
                _macMeas.CfOffsetFreq = GetCentFreqOffsetValue(_centFreq.Value, _rbw.Value);

                _macMeas.Setup();
            }
        }

        /// <summary>
        /// Unless the run is aborted, this recomputes the center-frequency offset from
        /// _macMeas.TunedFreq and the current RBW, then clears CfOffsetFreqPendingAdjust.
        /// </summary>
        protected override void OnTunedFreqNeeded(object sender, EventArgs args)
        {
            if (_aborted)
            {
                return;
            }

            _macMeas.CfOffsetFreq = GetCentFreqOffsetValue(_macMeas.TunedFreq, _rbw.Value);
            _macMeas.CfOffsetFreqPendingAdjust = false;
        }

        #region IScpiProvider
        public override void AddScpi(ScpiTree theTree)
        {
            // Base commands are added first. AddMeasParamsScpi fetches :CALCulate:TTRF with
            // FindNode and uses the result directly, so that node must already exist.
            base.AddScpi(theTree);
            AddMeasParamsScpi(theTree);
        }

        /// <summary>
        /// These result keys go to the base constructor. TrackRange and IntegBw stand where the
        /// non-tracking list has IfBandwidth.
        /// </summary>
        private static string[] _resultkeys = new String[]
        {
            "TrackRange", 
            "IntegBw",
            "AccuracyMode",
            "RangeSwitchingMode",
            "RangeHoldState",
            "PowerSensorModelNumber",
            "CalFactor1", 
            "CalFactor2", 
            "CalFactor3", 
            "SwitchingLevel2", 
            "SwitchingLevel3",
            "Center Frequency",
            "MeasurementMode",
            "DisplayMode",
            "DisplayUnit",
            "RatioMode",
        };

        /// <summary>
        /// The parameter order must match SetMeasParams and the order of data elements given to
        /// CommandUIAction, because the twelve values are bound by position.
        /// </summary>
        private delegate void SetMeasParamsDelegate(
            double centFreq,
            double inputAtten,
            double extGain,
            double calFactor1,
            double calFactor2,
            double calFactor3,
            double switchingLevel1,
            double switchingLevel2,
            double trackRange,
            double integBw,
            NormalHigh accuracy,
            double rfTunedLevel);

        /// <summary>
        /// The out parameters follow the same twelve-position order as the set delegate, so the
        /// query reports values in the order the command accepts them.
        /// </summary>
        private delegate void GetMeasParamsDelegate(
            out double centFreq,
            out double inputAtten,
            out double extGain,
            out double calFactor1,
            out double calFactor2,
            out double calFactor3,
            out double switchingLevel1,
            out double switchingLevel2,
            out double trackRange,
            out double integBw,
            out NormalHigh accuracy,
            out double rfTunedLevel);

        /// <summary>
        /// Builds one data element per field and shares each one between the CALF command and the
        /// query. The order is: center frequency, attenuation, external gain, three cal factors,
        /// two switching levels, track range, integration bandwidth, accuracy, tuned level.
        /// </summary>
        private void AddMeasParamsScpi(ScpiTree theTree)
        {
            #region SetMeasParams Command

            // Every numeric element starts at 0 with a fixed accuracy of 9 places; the accuracy
            // enum starts at NORMAL.
            const int DEF_PLACES = 9;
            DoubleDataElement centFreq = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_centFreq = new DecimalNumericParameter(centFreq);

            DoubleDataElement inputAtten = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_inputAtten = new DecimalNumericParameter(inputAtten);

            DoubleDataElement extGain = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_extGain = new DecimalNumericParameter(extGain);

            DoubleDataElement calFactor1 = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_calFactor1 = new DecimalNumericParameter(calFactor1);

            DoubleDataElement calFactor2 = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_calFactor2 = new DecimalNumericParameter(calFactor2);

            DoubleDataElement calFactor3 = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_calFactor3 = new DecimalNumericParameter(calFactor3);

            DoubleDataElement switchingLevel1 = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_switchingLevel1 = new DecimalNumericParameter(switchingLevel1);

            DoubleDataElement switchingLevel2 = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_switchingLevel2 = new DecimalNumericParameter(switchingLevel2);

            DoubleDataElement trackRange = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_trackRange = new DecimalNumericParameter(trackRange);

            DoubleDataElement integBw = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_integBw = new DecimalNumericParameter(integBw);

            EnumDataElement accuracy = new EnumDataElement(NormalHigh.NORMAL);
            ScpiParameter scpi_accuracy = new EnumParameter(accuracy);

            DoubleDataElement rfTunedLevel = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_rfTunedLevel = new DecimalNumericParameter(rfTunedLevel);

            SetMeasParamsDelegate setHandler = new SetMeasParamsDelegate(SetMeasParams);
            // The element list here, the ScpiParameter array below and the delegate's parameters
            // must stay in the same order. Swapping two entries in one place would bind a value to
            // the wrong field.
            CommandUIAction setAction = new CommandUIAction(setHandler, null,
                    centFreq, inputAtten, extGain, calFactor1, calFactor2, calFactor3, switchingLevel1, switchingLevel2, trackRange, integBw, accuracy, rfTunedLevel);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] {
                scpi_centFreq, 
                scpi_inputAtten, 
                scpi_extGain, 
                scpi_calFactor1,
                scpi_calFactor2, 
                scpi_calFactor3, 
                scpi_switchingLevel1,
                scpi_switchingLevel2,
                scpi_trackRange,
                scpi_integBw,
                scpi_accuracy, 
                scpi_rfTunedLevel
            }, setAction);
            #endregion

            #region GetMeasParams Query
            GetMeasParamsDelegate getHandler = new GetMeasParamsDelegate(GetMeasParams);
            // The query reuses the command's elements and the same order, so a response lists
            // values exactly as a set command takes them.
            QueryUIAction queryAction = new QueryUIAction(getHandler, null,
                    centFreq, inputAtten, extGain, calFactor1, calFactor2, calFactor3, switchingLevel1, switchingLevel2, trackRange, integBw, accuracy, rfTunedLevel);
            ScpiQuery query = new ScpiQuery(null, queryAction,
                new ScpiParameter[] {
                    scpi_centFreq, 
                    scpi_inputAtten, 
                    scpi_extGain, 
                    scpi_calFactor1,
                    scpi_calFactor2, 
                    scpi_calFactor3, 
                    scpi_switchingLevel1,
                    scpi_switchingLevel2,
                    scpi_trackRange,
                    scpi_integBw,
                    scpi_accuracy,
                    scpi_rfTunedLevel
                });
            #endregion

            // CALF becomes a child of :CALCulate:TTRF and carries both the set command and the
            // query.
            ScpiNode node = theTree.FindNode(":CALCulate:" + SCPI_NAME);
            node.AddChild("CALF", command, query);
        }


        /// <summary>
        /// Assigns each incoming value to its measurement parameter, following the command's
        /// positional order.
        /// </summary>
        private void SetMeasParams(
            double centFreq,
            double inputAtten,
            double extGain,
            double calFactor1,
            double calFactor2,
            double calFactor3,
            double switchingLevel1,
            double switchingLevel2,
            double trackRange,
            double integBw,
            NormalHigh accuracy,
            double rfTunedLevel)
        {
            _centFreq.Value = centFreq;
            _inputAtten.Value = inputAtten;
            _extGainPreampDb.Value = extGain;
            _calFactor1.Value = calFactor1;
            _calFactor2.Value = calFactor2;
            _calFactor3.Value = calFactor3;
            _switchingLevel1.Value = switchingLevel1;
            _switchingLevel2.Value = switchingLevel2;
            _trackRange.Value = trackRange;
            _integBw.Value = integBw;
            _accuracyMode.Value = accuracy;
        }

        /// <summary>
        /// Reads the current parameter values. NaN cal factors, switching levels and tuned level
        /// are reported as -999; center frequency, attenuation, gain, track range and integration
        /// bandwidth are returned unchanged.
        /// </summary>
        private void GetMeasParams(
            out double centFreq,
            out double inputAtten,
            out double extGain,
            out double calFactor1,
            out double calFactor2,
            out double calFactor3,
            out double switchingLevel1,
            out double switchingLevel2,
            out double trackRange,
            out double integBw,
            out NormalHigh accuracy,
            out double rfTunedLevel)
        {
            centFreq = _centFreq.Value;
            inputAtten = _inputAtten.Value;
            extGain = _extGainPreampDb.Value;
            // Example: if _calFactor1.Value is NaN, calFactor1 is -999; a value of 0.95 passes
            // through as 0.95.
            calFactor1 = Double.IsNaN(_calFactor1.Value) ? -999 : _calFactor1.Value;
            calFactor2 = Double.IsNaN(_calFactor2.Value) ? -999 : _calFactor2.Value;
            calFactor3 = Double.IsNaN(_calFactor3.Value) ? -999 : _calFactor3.Value;
            switchingLevel1 = Double.IsNaN(_switchingLevel1.Value) ? -999 : _switchingLevel1.Value;
            switchingLevel2 = Double.IsNaN(_switchingLevel2.Value) ? -999 : _switchingLevel2.Value;
            trackRange = _trackRange.Value;
            integBw = _integBw.Value;
            accuracy = _accuracyMode.Value;
            rfTunedLevel = Double.IsNaN(_rfTunedLevel.Value) ? -999 : _rfTunedLevel.Value;
        }
        #endregion
    }

}

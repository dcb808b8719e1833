/*
 * Runs the non-tracking tuned RF level measurement, with "TRFL" as its base id and "TRFLevel" as
 * its SCPI name. Initialize fetches the IfBandwidth enum parameter, and OnSetup reads it later, so
 * Initialize must run first. OnSetup holds _stateLock while it sets up the shared MAC measurement
 * with a flat-top filter. Both the RBW and the center-frequency offset come from the IF mode
 * through GetIfBwValue. AddScpi adds a CALF command and query that set and read eleven parameters
 * by position; the query reports NaN levels and factors as -999.
 */
using System;
using System.Resources;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.Trfl
{
    public class TunedRfLvlMeasurement : TunedRfLvlBaseMeasurement
    {
        /// <summary>
        /// The id "TRFL" and SCPI_NAME "TRFLevel" are passed to the base as separate arguments.
        /// </summary>
        public TunedRfLvlMeasurement(IApplication parent, IMeasConfig measConfig)
			: base("TRFL", parent, measConfig, SCPI_NAME, DISPLAY_NAME, _resultkeys)
		{
            // 390 * 1000 = 390,000 Hz, one tenth of the 3.9 MHz that the tracking measurement
            // sets.
            noiseFreqOffset2 = 390*1000; //390kHz
		}

        #region Variables ============================================================================
        /// <summary>
        /// Holds the selected IF bandwidth mode. It is fetched in Initialize and converted to a
        /// frequency by GetIfBwValue each time the MAC is configured.
        /// </summary>
        private IEnumParameter<TunedRfLvlIfBwMode> _ifBw;
        #endregion

        #region constants -----------------------------------------------------------
        public const string SCPI_NAME = "TRFLevel";
        public const string DISPLAY_NAME = "Tuned RF Level";
        #endregion

        protected override void Initialize()
        {
            // Base initialization runs before the IfBandwidth lookup.
            base.Initialize();
            _ifBw = DataDictionary.SafeGet<IEnumParameter<TunedRfLvlIfBwMode>>("IfBandwidth");
        }

        protected override void OnSetup()
        {
            // The tracking variant checks this same flag to skip tuned-frequency updates; it is
            // cleared here before the lock is taken.
            _aborted = false;
            lock (_stateLock)
            {
                SetupCommonMac();

                // The RBW and the offset both come from the same IfBandwidth mode, so a new mode
                // changes both at the next setup.
                _macMeas.Rbw = GetIfBwValue(_ifBw.Value);
                // This class uses a flat-top filter, where the tracking variant uses a Gaussian
                // one. No span or integration bandwidth is set here.
                _macMeas.FilterShape = RBWType.FlatTop;
                _macMeas.CfOffsetFreq = GetCentFreqOffsetValue(_centFreq.Value, _ifBw.Value);
                // Setup runs last, after every MAC value has been assigned, and still inside the
                // lock.
                _macMeas.Setup();
            }
        }

        /// <summary>
        /// Registers only the non-tracking setup state factory.
        /// </summary>
        protected override void AddStateFactories(StateFactoryManager manager)
        {
            //Select and add measure state factory
            manager.Add(new TrflMeasSetupStateFactory(this, ScpiName), true);
        }

        /// <summary>
        /// Converts the enum mode to a frequency with GetIfBwValue, then calls the inherited double
        /// overload. The offset therefore uses the same bandwidth value as the RBW.
        /// </summary>
        private double GetCentFreqOffsetValue(double freq, TunedRfLvlIfBwMode ifBw) 
        {
            return GetCentFreqOffsetValue(freq, GetIfBwValue(ifBw));
        }

        #region IScpiProvider
        public override void AddScpi(ScpiTree theTree)
        {
            // Base commands are added first, and AddMeasParamsScpi relies on them. It uses the
            // FindNode result for this measurement's :CALCulate node directly, so that node must
            // already exist.
            base.AddScpi(theTree);
            AddMeasParamsScpi(theTree);
        }

        /// <summary>
        /// These result keys go to the base constructor. IfBandwidth stands where the tracking list
        /// has TrackRange and IntegBw.
        /// </summary>
        private static string[] _resultkeys = new String[]
        {
            "IfBandwidth",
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
        /// The parameter order must match SetMeasParams and the data elements given to
        /// CommandUIAction, because the eleven values are bound by position.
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
            TunedRfLvlIfBwMode ifBw,
            NormalHigh accuracy,
            double rfTunedLevel);

        /// <summary>
        /// The out parameters follow the set delegate's order, so the query answers in the same
        /// layout the command accepts.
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
            out TunedRfLvlIfBwMode ifBw,
            out NormalHigh accuracy,
            out double rfTunedLevel);


        /// <summary>
        /// Builds one data element per field and shares each one between the command and the query.
        /// The order is: center frequency, attenuation, external gain, three cal factors, two
        /// switching levels, IF bandwidth mode, accuracy, tuned level.
        /// </summary>
        private void AddMeasParamsScpi(ScpiTree theTree)
        {
            #region SetMeasParams Command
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

            // The enum elements start at NARROW and NORMAL; the numeric elements start at 0 with 9
            // fixed places.
            EnumDataElement ifBw = new EnumDataElement(TunedRfLvlIfBwMode.NARROW);
            ScpiParameter scpi_ifBw = new EnumParameter(ifBw);

            EnumDataElement accuracy = new EnumDataElement(NormalHigh.NORMAL);
            ScpiParameter scpi_accuracy = new EnumParameter(accuracy);

            DoubleDataElement rfTunedLevel = new DoubleDataElement(0, AccuracyFactory.Fixed(DEF_PLACES));
            ScpiParameter scpi_rfTunedLevel = new DecimalNumericParameter(rfTunedLevel);

            SetMeasParamsDelegate setHandler = new SetMeasParamsDelegate(SetMeasParams);
            // This element list, the ScpiParameter array below and the delegate must stay in the
            // same order. A mismatch would write a value into the wrong parameter.
            CommandUIAction setAction = new CommandUIAction(setHandler, null,
                    centFreq, inputAtten, extGain, calFactor1, calFactor2, calFactor3, switchingLevel1, switchingLevel2, ifBw, accuracy, rfTunedLevel);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] {
                scpi_centFreq, 
                scpi_inputAtten, 
                scpi_extGain, 
                scpi_calFactor1,
                scpi_calFactor2, 
                scpi_calFactor3, 
                scpi_switchingLevel1,
                scpi_switchingLevel2,
                scpi_ifBw,
                scpi_accuracy, 
                scpi_rfTunedLevel
            }, setAction);
            #endregion

            #region GetMeasParams Query
            GetMeasParamsDelegate getHandler = new GetMeasParamsDelegate(GetMeasParams);
            // The query reuses the command's elements in the same order, so a response lists
            // values in command order.
            QueryUIAction queryAction = new QueryUIAction(getHandler, null,
                    centFreq, inputAtten, extGain, calFactor1, calFactor2, calFactor3, switchingLevel1, switchingLevel2, ifBw, accuracy, rfTunedLevel);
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
                    scpi_ifBw, 
                    scpi_accuracy,
                    scpi_rfTunedLevel
                });
            #endregion

            // The path is built from ScpiName here, whereas the tracking class uses its SCPI_NAME
            // constant.
            ScpiNode node = theTree.FindNode(":CALCulate:" + ScpiName);
            node.AddChild("CALF", command, query);
        }

        /// <summary>
        /// Assigns each incoming value to its parameter in command order. OnSetup reads the new IF
        /// mode the next time it runs.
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
            TunedRfLvlIfBwMode ifBw,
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
            _ifBw.Value = ifBw;
            _accuracyMode.Value = accuracy;
        }

        /// <summary>
        /// NaN cal factors, switching levels and tuned level are mapped to -999. Center frequency,
        /// attenuation, gain and both enum values pass through unchanged.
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
            out TunedRfLvlIfBwMode ifBw,
            out NormalHigh accuracy,
            out double rfTunedLevel)
        {
            centFreq = _centFreq.Value;
            inputAtten = _inputAtten.Value;
            extGain = _extGainPreampDb.Value;
            // Example: a NaN cal factor is returned as -999, while 1.02 is returned as 1.02.
            calFactor1 = Double.IsNaN(_calFactor1.Value) ? -999 : _calFactor1.Value;
            calFactor2 = Double.IsNaN(_calFactor2.Value) ? -999 : _calFactor2.Value;
            calFactor3 = Double.IsNaN(_calFactor3.Value) ? -999 : _calFactor3.Value;
            switchingLevel1 = Double.IsNaN(_switchingLevel1.Value) ? -999 : _switchingLevel1.Value;
            switchingLevel2 = Double.IsNaN(_switchingLevel2.Value) ? -999 : _switchingLevel2.Value;
            ifBw = _ifBw.Value;
            accuracy = _accuracyMode.Value;
            rfTunedLevel = Double.IsNaN(_rfTunedLevel.Value) ? -999 : _rfTunedLevel.Value;
        }
        #endregion
    }

}

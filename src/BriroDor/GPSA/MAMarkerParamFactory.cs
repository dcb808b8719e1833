/*
 * Builds and configures one group of instrument settings parameters, registered under the group
 * name "MAMMarkerGroup", from values held in a shared state dictionary. The constructor reads the
 * platform database and marker count from that dictionary, then creates boolean, enum, time,
 * frequency and amplitude parameters plus three-element arrays, each with its defaults, formats
 * and ranges. Every parameter is collected into one of two lists, so a single availability check
 * can enable or disable all of them and give them one error message. When allScpi is true,
 * ConnectScpi runs last and binds a subset of the parameters to SCPI command and query headers.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using CCLRes = BriroDor.Application.ResourceCatalog.files.Common;

namespace BriroDor.GPSA
{
    /// <summary>
    /// While it is current in walkup mode, eventually this should move to the measurement as it has new scpi and store.
    /// </summary>
    internal class MAMarkerParamFactory : StateFactoryBase
    {
        #region Member Variables

        IBooleanParameter _mamActive;
        IBooleanParameter _mamTotalllyActive;
        IBooleanParameter _mamWindow;
        IBooleanParameter _mamWindowGUI;
        IBooleanParameter _mamCenterPresel;
        IEnumParameter _mamPosition;
        IEnumParameter _mamCoupling;
        IBooleanParameter _mamCouplingBool;
        IFrequencyParameter _mamFrequency;
        IAmplitudeParameterArray _mamDetValue;
        IEnumParameterArray _mamDetector;
        ITimeParameterArray _mamDetDwell;
        IDataDictionary _state;
        System.Collections.Hashtable _platformDatabase;
        int _maxNumMarkers;
        bool _allScpi = true;
        BriroDor.Measurements.GPSAMeasurement _gpsaMeas;

        ITimeParameter _mamDetDwellBwcc;
        IBooleanParameter _mamDetectorAverageBwcc;
        IBooleanParameter _mamDetectorQPeakBwcc;
        
        /// <summary>
        /// These two lists exist only so the availability loops at the end of the constructor reach
        /// every parameter; a new parameter left out of both keeps its own default enable state and
        /// error message.
        /// </summary>
        System.Collections.Generic.List<IParameter> _paramList;
        System.Collections.Generic.List<IParameterArray> _paramArrayList;
        IFrequencyParameterArray _mamRbw;
        #endregion

        #region Constructor
        /// <summary>
        /// Passing allScpi as false leaves every parameter without a SCPI binding, because
        /// ConnectScpi is then never called.
        /// </summary>
        public MAMarkerParamFactory(BriroDor.Measurements.GPSAMeasurement gpsaMeas, IDataDictionary state, bool allScpi = true)
            : base("MAMMarkerGroup")
        {
            _state = state;
            _gpsaMeas = gpsaMeas;
            _allScpi = allScpi;

            // The result is indexed by "Options" further down without a check, so the state must
            // supply a Hashtable under this key.
            _platformDatabase = _state.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // This unboxing cast needs "NumMarkers" to be stored as a boxed int; any other type
            // throws InvalidCastException.
            _maxNumMarkers = (int)_state["NumMarkers"];
            _paramList = new System.Collections.Generic.List<IParameter>();
            _paramArrayList = new System.Collections.Generic.List<IParameterArray>();

            #region Create Parameters

            #region MAMActive (#A5)
            _mamActive = new BooleanParameter
            {
                Key = "MAMActive",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.None
            };
            _paramList.Add(_mamActive);
            #endregion

            #region MAMTap (#A6, #A7)
            _mamTotalllyActive = new BooleanParameter
            {
                Key = "MAMTotallyActive",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.None
            };
            _paramList.Add(_mamTotalllyActive);
            #endregion

            #region MAMWindow (#A24)
            _mamWindow = new BooleanParameter
            {
                Key = "MAMWindow",
                DefaultValue = false
            };
            _paramList.Add(_mamWindow);
            #endregion

            #region MAMGUIWindow
            _mamWindowGUI = new BooleanParameter
            {
                Key = "MAMGUIWindow",
                DefaultValue = false
            };
            _paramList.Add(_mamWindowGUI);
            #endregion

            #region MAMCoupling (#A31)
            // The enum form of the coupling has no SCPI binding; ConnectScpi binds only its
            // boolean counterpart on the next parameter.
            _mamCoupling = new EnumParameter<BwAndAverageType>()
            {
                Key = "MAMCoupling",
                DefaultValue = BwAndAverageType.Both
            };
            _paramList.Add(_mamCoupling);
            #endregion

            #region MAMCouplingBool
            _mamCouplingBool = new BooleanParameter
            {
                Key = "MAMCouplingBool",
                DefaultValue = true
            };
            _paramList.Add(_mamCouplingBool);
            #endregion

            #region MAMPosition (#A25)
            _mamPosition = new EnumParameter<LeftRight>()
            {
                Key = "MAMPosition",
                DefaultValue = LeftRight.Right
            };
            _paramList.Add(_mamPosition);
            #endregion

            #region MAMCenterPresel (#A32)
            _mamCenterPresel = new BooleanParameter()
            {
                Key = "MAMCenterPresel",
                DefaultValue = true
            };
            // The options entry must be a non-empty string array, because only element 0 is read,
            // and through an as cast with no null check.
            string[] opt = _platformDatabase["Options"] as string[];
            // 503 doesn't have presel, default off.
            if (opt[0] == "503")
                _mamCenterPresel.DefaultValue = false;

            _paramList.Add(_mamCenterPresel);
            #endregion

            #region MAMDetector (Array of 3)(#A26)
            // The array is created with PNav and then sized to 3, but each slot is then given
            // QPeak, Average and Rms in turn as both its value and its default.
            _mamDetector = EnumParameterArray<DetectorMAM>.EasyCreateEnumParameterArray(DetectorMAM.PNav, true);
            _mamDetector.Size = 3;
            _mamDetector.Key = "MAMDetector";
            _mamDetector[0].Value = _mamDetector[0].DefaultValue = DetectorMAM.QPeak;
            _mamDetector[1].Value = _mamDetector[1].DefaultValue = DetectorMAM.Average;
            _mamDetector[2].Value = _mamDetector[2].DefaultValue = DetectorMAM.Rms;
            _paramArrayList.Add(_mamDetector);
            #endregion

            #region MAMDetDwell (Array of 3)
            _mamDetDwell = new TimeParameterArray();
            _mamDetDwell.Size = 3;
            _mamDetDwell.Key = "MAMDetDwell";
            _mamDetDwell[0].DisplayName = "Detector 1 Dwell Time";
            // Defaults are 0.2 s for detector 1 and 1 s for detectors 2 and 3, which fall inside
            // the 1 ms to 60 s range set in the loop below.
            _mamDetDwell[0].Value = _mamDetDwell[0].DefaultValue = 0.200;
            _mamDetDwell[1].DisplayName = "Detector 2 Dwell Time";
            _mamDetDwell[1].Value = _mamDetDwell[1].DefaultValue = 1;
            _mamDetDwell[2].DisplayName = "Detector 3 Dwell Time";
            _mamDetDwell[2].Value = _mamDetDwell[2].DefaultValue = 1;

            // Each dwell element gets a 10 ms step, a 1 ms knob step and limits of 0.001 to 60 s;
            // for example, one step up from 0.200 s gives 0.210 s.
            foreach (ITimeParameter tp in _mamDetDwell)
            {
                tp.FormatString = "{0:A3}s";
                tp.StepProvider = new BriroDor.Measurements.ConstantStepProvider(0.010);
                tp.RpgProvider = new BriroDor.Measurements.ConstantStepProvider(0.001);
                tp.MinValue = 0.001;
                tp.MaxValue = 60;
            }
            _paramArrayList.Add(_mamDetDwell);
            #endregion

            // Unlike the dwell array, this single EMI dwell time sets no limits or step providers
            // here, only its key, a 0.2 s default and a format.
            _mamDetDwellBwcc = new TimeParameter();
            _mamDetDwellBwcc.Key = "MAMDetDwellBwcc";
            _mamDetDwellBwcc.DefaultValue = 0.200;
            _mamDetDwellBwcc.FormatString = "{0:A3}s";
            _paramList.Add(_mamDetDwellBwcc);

            // The average and quasi-peak flags both default to true, and ConnectScpi binds them to
            // the EMI AVERage and QPEak state headers.
            _mamDetectorAverageBwcc = new BooleanParameter();
            _mamDetectorAverageBwcc.Key = "MAMDetAverageBwcc";
            _mamDetectorAverageBwcc.DefaultValue = true;
            _paramList.Add(_mamDetectorAverageBwcc);

            _mamDetectorQPeakBwcc = new BooleanParameter();
            _mamDetectorQPeakBwcc.Key = "MAMDetQPeakBwcc";
            _mamDetectorQPeakBwcc.DefaultValue = true;
            _paramList.Add(_mamDetectorQPeakBwcc);

            #region MAMDetValue (Array of 3) (#A27)
            _mamDetValue = new AmplitudeParameterArray();
            _mamDetValue.Size = 3;
            _mamDetValue.Key = "MAMDetValue";

            // Each of the three readings takes its unit and impedance from the state's "Y Axis
            // Unit" and "Impedance" parameters, starts at -999 and uses SweepCount save and
            // recall.
            foreach (IAmplitudeParameter mamdet in _mamDetValue)
            {
                mamdet.AmplitudeUnit = _state.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                mamdet.Impedance = _state.SafeGet<IImpedanceParameter>("Impedance");
                mamdet.DefaultValue = -999;
                mamdet.Value = -999;
                mamdet.FormatString = "{0:F2} dBm";
                mamdet.SaveRecallType = SaveRecallType.SweepCount;
            }
            _paramArrayList.Add(_mamDetValue);
            #endregion

            #region MAMRbw (#A30)
            // All three RBW entries start at 3 MHz. This array, like the detector values and the
            // frequency below, gets no SCPI binding in ConnectScpi.
            _mamRbw = new FrequencyParameterArray();
            _mamRbw.Size = 3;
            _mamRbw.Key = "MAMRbw";
            foreach (IFrequencyParameter mr in _mamRbw)
            {
                mr.DefaultValue = 3.0e6; // 3 MHz
                mr.Value = 3.0e6;
                mr.FormatString = "{0:A4}Hz";
                mr.SaveRecallType = SaveRecallType.SweepCount;
            }
            _paramArrayList.Add(_mamRbw);
            #endregion

            #region MAMFrequency (#A33)
            // Fixed accuracy of 3 and Precision(15, 3) apply to a frequency that defaults to 0 Hz.
            _mamFrequency = new FrequencyParameter();
            _mamFrequency.Key = "MAMFrequency";
            _mamFrequency.DefaultValue = 0; // 0 Hz
            _mamFrequency.FormatString = "{0:A6}Hz";
            _mamFrequency.Accuracy = (Accuracy)AccuracyFactory.Fixed(3);
            _mamFrequency.Precision = new Precision(15, 3);
            _mamFrequency.SaveRecallType = SaveRecallType.SweepCount;
            _paramList.Add(_mamFrequency);
            #endregion

            #endregion

            // check whether the feature is available
            bool enabled = MAMarker.CheckMaMAvailable(false);

            // The message is fetched once and shared by every parameter, so any disabled parameter
            // reports the same text.
            string message = ApplicationResourceHelper.GetMessage(CCLRes.CommonResources.NotAvailableMsg);

            // Enabled and DefaultEnableState get the same value, so a reset to default enable
            // state keeps the result of the availability check.
            foreach (IParameter param in _paramList)
            {
                param.Enabled = enabled;
                param.DefaultEnableState = enabled;
                param.DisabledErrorMessage = message;
            }

            // Arrays are handled element by element, because each element is its own IParameter
            // with its own enable state.
            foreach (IParameterArray paramArray in _paramArrayList)
            {
                foreach (IParameter param in paramArray)
                {
                    param.Enabled = enabled;
                    param.DefaultEnableState = enabled;
                    param.DisabledErrorMessage = message;
                }
            }

            // Binding runs only after every parameter field has been assigned, because ConnectScpi
            // passes those fields to _scpiExtender.
            if (_allScpi)
                ConnectScpi();
        }
        #endregion

        #region Connect Scpi

        /// <summary>
        /// Connect all the new Mam State Factory Objects
        /// </summary>
        private void ConnectScpi()
        {
            // Every binding uses one header string for both the command and the query, so each
            // bound parameter is set and read through the same header. The MAMActive,
            // MAMTotallyActive, GUI window, enum coupling, detector value, RBW and frequency
            // parameters are not bound here.
            string scpiCommand;

            scpiCommand = ":DISPlay:WINDow:MAMarker[:STATe]";
            _scpiExtender.SetScpiCommand(_mamWindow, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamWindow, scpiCommand);

            scpiCommand = ":DISPlay:WINDow:MAMarker:POSition";
            _scpiExtender.SetScpiCommand(_mamPosition, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamPosition, scpiCommand);

            // The array bindings pass false as their third argument, and the detector and dwell
            // arrays use the same <3> header form.
            scpiCommand = ":CALCulate:MAMarker:DETector<3>";
            _scpiExtender.SetArrayScpiCommand(_mamDetector, scpiCommand, false);
            _scpiExtender.SetArrayScpiQuery(_mamDetector, scpiCommand, false);

            scpiCommand = ":CALCulate:MAMarker:DETector<3>:DWELl";
            _scpiExtender.SetArrayScpiCommand(_mamDetDwell, scpiCommand, false);
            _scpiExtender.SetArrayScpiQuery(_mamDetDwell, scpiCommand, false);

            scpiCommand = ":CALCulate:MAMarker:COUPling";
            _scpiExtender.SetScpiCommand(_mamCouplingBool, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamCouplingBool, scpiCommand);

            scpiCommand = ":CALCulate:MAMarker:PCENter";
            _scpiExtender.SetScpiCommand(_mamCenterPresel, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamCenterPresel, scpiCommand);

            // The next three EMI headers are bound to the single dwell, quasi-peak and average
            // parameters, not to the three-element arrays above.
            scpiCommand = "[:SENSe]:EMI:MEASure:DETector:DWELl";
            _scpiExtender.SetScpiCommand(_mamDetDwellBwcc, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamDetDwellBwcc, scpiCommand);

            scpiCommand = "[:SENSe]:EMI:MEASure:DETector:QPEak[:STATe]";
            _scpiExtender.SetScpiCommand(_mamDetectorQPeakBwcc, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamDetectorQPeakBwcc, scpiCommand);

            scpiCommand = "[:SENSe]:EMI:MEASure:DETector:AVERage[:STATe]";
            _scpiExtender.SetScpiCommand(_mamDetectorAverageBwcc, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamDetectorAverageBwcc, scpiCommand);

            // _mamCenterPresel is bound a second time, now to the EMI header; whether the earlier
            // :CALCulate:MAMarker:PCENter binding is kept depends on _scpiExtender.
            scpiCommand = "[:SENSe]:EMI:MEASure:PCENter[:STATe]";
            _scpiExtender.SetScpiCommand(_mamCenterPresel, scpiCommand);
            _scpiExtender.SetScpiQuery(_mamCenterPresel, scpiCommand);
        }
        #endregion
    }
}

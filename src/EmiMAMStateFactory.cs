/*
 * Builds the parameter set behind a marker readout window for an EMI measurement: window
 * visibility and placement, per-detector readings, deltas, delta limit lines and dwell times, plus
 * frequency, phase and PE selections at the marker. All of the work happens in the constructor. It
 * reads the amplitude unit and impedance parameters from the shared data dictionary and a message
 * from the EMIReceiver resource manager, then registers SCPI commands through the base factory.
 * The per-detector arrays are sized from FreqScanMeasurement.DETECTOR_NUM, while DetNum is spliced
 * into their command text.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements;
using Keysight.SA.Hooks;
using BriroDor.Measurements.FrequencyScan;
using Agilent.Physics;
namespace BriroDor.Measurements
{
    public class EmiMAMStateFactory : StateFactoryBase
    {
        protected const int NumMarkers = 12;



        private IDataDictionary _data;
        /// <summary>
        /// Detectors and dwells pair up by index: Average with 0.2, PeakHold with 1 and QuasiPeak
        /// with 1.
        /// </summary>
        protected static readonly System.Enum[] DefaultMAMDetector = new Enum[] { DetectorMAM.Average, DetectorMAM.PeakHold, DetectorMAM.QuasiPeak };
        protected static readonly double[] DefaultMAMDwell = new double[] { 0.2, 1, 1 };
        private string _measNode;
        private ISAResourceManager _resources;
        private ISAResourceManagerFactory _factory;

        protected IBooleanParameter _mamWindow;
        protected IEnumParameter _mamPosition;
        protected IBooleanParameter _mamActive;
        protected IAmplitudeParameterArray _mamDetValue;
        protected IRelativeAmplitudeParameterArray _mamDetDelta;
        protected IIntParameterArray _mamDetDeltaLine;
        protected IFrequencyParameter _mamFrequency;
        protected IEnumParameter _mamPhase;
        protected IEnumParameter _mamPE;
        protected IEnumParameterArray _mamDetType;
        protected ITimeParameterArray _mamDetDwell;

        protected const int DetNum = 3;

        /// <summary>
        /// measNode becomes part of the alias paths. With a node named X, the window state alias
        /// reads :DISPlay:X:WINDow:MAMarker[:STATe].
        /// </summary>
        public EmiMAMStateFactory(IDataDictionary data, string measNode)
            : base("EmiMamStateFactory")
        {
            _measNode = measNode;
            _data = data;
            // _data and _resources must be set before the loops below use them. The value loop
            // reads the unit and impedance from _data, and the delta-line loop takes its disabled
            // message from _resources.
            _factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            _resources = _factory.GetResourceManager("EMIReceiver");


            _mamWindow = new BooleanParameter();
            _mamWindow.Key = "MAMWindow";
            _mamWindow.DefaultValue = false;
            _mamWindow.SaveRecallType = SaveRecallType.AppState;
            base.SetScpiCommand(_mamWindow, "DISPlay:VIEW:WINDow:MACF[:STATe]");
            // The alias lets the same parameter answer to a measurement-specific command path as
            // well as to the shared view command.
            base.SetScpiCommandAlias(_mamWindow, ":DISPlay:" + _measNode + ":WINDow:MAMarker[:STATe]");

            _mamPosition = new EnumParameter<MAMWindowPosition>(true, null);
            _mamPosition.Key = "MAMPosition";
            _mamPosition.DefaultValue = MAMWindowPosition.Left;
            base.SetScpiCommand(_mamPosition, "DISPlay:VIEW:WINDow:MACF:POSition");
            base.SetScpiCommandAlias(_mamPosition, ":DISPlay:" + _measNode + ":WINDow:MAMarker:POSition");

            // Only a key and a false value are set on this flag; no SCPI command or save/recall
            // type is assigned to it here.
            _mamActive = new BooleanParameter();
            _mamActive.Key = "MAMActive";
            _mamActive.DefaultValue = false;
            _mamActive.Value = false;

            _mamDetValue = new AmplitudeParameterArray();
            _mamDetValue.Size = FreqScanMeasurement.DETECTOR_NUM;
            _mamDetValue.Key = "MAMDetValue";
            for (int i = 0; i < FreqScanMeasurement.DETECTOR_NUM; i++)
            {
                _mamDetValue[i].DefaultValue = -999.0;
                // Each element is tied to the dictionary's Y Axis Unit and Impedance parameters
                // rather than to a fixed unit.
                _mamDetValue[i].AmplitudeUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                _mamDetValue[i].Impedance = _data.SafeGet<IImpedanceParameter>("Impedance");
                _mamDetValue[i].FormatString = "{0:A3}dBm";
                _mamDetValue[i].SaveRecallType = SaveRecallType.Hardware;
            }

            _mamDetDelta = new RelativeAmplitudeParameterArray();
            _mamDetDelta.Size = FreqScanMeasurement.DETECTOR_NUM;
            _mamDetDelta.Key = "MAM Detector Delta";
            for (int i = 0; i < FreqScanMeasurement.DETECTOR_NUM; i++)
            {
                _mamDetDelta[i].DefaultValue = -999.0;
                _mamDetDelta[i].FormatString = "{0:A3}dB";
                _mamDetDelta[i].SaveRecallType = SaveRecallType.Hardware;
            }

            _mamDetDeltaLine = new IntParameterArray();
            _mamDetDeltaLine.Key = "MAM Limit For Delta";
            _mamDetDeltaLine.Size = FreqScanMeasurement.DETECTOR_NUM;
            // This array uses AppStateUpgrade, while the reading and delta arrays above use
            // Hardware.
            _mamDetDeltaLine.SaveRecallType = SaveRecallType.AppStateUpgrade;
            for (int i = 0; i < FreqScanMeasurement.DETECTOR_NUM; i++)
            {
                _mamDetDeltaLine[i].DefaultValue = 1;
                _mamDetDeltaLine[i].Value = 1;
                // An element that is disabled reports the EMIReceiver.MeasurementRunning message
                // from the resource manager.
                _mamDetDeltaLine[i].DisabledErrorMessage = 
                    _resources.GetMessage("EMIReceiver.MeasurementRunning");
            }

            // DetNum is concatenated into the path, giving [:SENSe]:FINal:DETector<3>:LDELta. The
            // next call registers the FSCan:FINal form on the same array, so both paths reach one
            // parameter.
            base.SetScpiCommand(_mamDetDeltaLine, "[:SENSe]:FINal:DETector<" + DetNum + ">:LDELta", false);

            base.SetScpiCommand(_mamDetDeltaLine, "[:SENSe]:FSCan:FINal:DETector<" + DetNum + ">:LDELta", false);

            _mamFrequency = new FrequencyParameter();
            _mamFrequency.Key = "MAMFrequency";
            _mamFrequency.DefaultValue = 0.0;
            _mamFrequency.FormatString = "{0:A5}Hz";
            _mamFrequency.SaveRecallType = SaveRecallType.Hardware;

            _mamPhase = new EnumParameter<UserPortLine>(false, null);
            _mamPhase.Key = "MAM Phase";
            _mamPhase.DefaultValue = UserPortLine.Line;
            _mamPhase.SaveRecallType = SaveRecallType.Hardware;

            _mamPE = new EnumParameter<LISNPEarthNoOFF>(false, null);
            _mamPE.Key = "MAM PE";
            _mamPE.DefaultValue = LISNPEarthNoOFF.NoOff;
            _mamPE.SaveRecallType = SaveRecallType.Hardware;

            _mamDetDwell = new TimeParameterArray();
            _mamDetDwell.Size = FreqScanMeasurement.DETECTOR_NUM;
            _mamDetDwell.Key = "MAMDetDwell";
            _mamDetDwell.SaveRecallType = SaveRecallType.AppStateUpgrade;

            // The dwell array follows the same pairing as the delta limit and answers to both the
            // FINal and FSCan:FINal forms. No per-element defaults are set on it in this
            // constructor.
            base.SetScpiCommand(_mamDetDwell, "[:SENSe]:FINal:DETector<" + DetNum + ">:DWELl", false);

            base.SetScpiCommand(_mamDetDwell, "[:SENSe]:FSCan:FINal:DETector<" + DetNum + ">:DWELl", false);
        }
    }

}

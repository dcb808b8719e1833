using System;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System.ComponentModel;
using MeasurementInterfaces = BriroDor.InstInterfaces;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Factory class for detector parameters and settings.  This class is instantiated
    /// by the ParamGroupFactory class.  To see how this class fits into the measurement bigger
    /// architecture, take a look at that code for details.
    /// </summary>
    [DesignerCategory("")]  //Suppress Visual studio bug that refuses to show any text in the editor window.
    public class DetectorParamFactory : StateFactoryBase
    {

        IEnumParameterArray m_detectorFunction;         // IParameterArray used for detector function
        IBooleanParameterArray m_detectorAuto;          // IParameterArray used for detector auto
        IEnumParameter m_legacyDetector;                    // IParameter used for detector function
        IBooleanParameter m_legacyDetectorAuto;             // IParameter used for detector auto
        IBooleanParameter m_detectorRestart;
        ImmediateAction m_detectorAveragePreset;
        ImmediateAction m_detectorSamplePreset;
        ImmediateAction m_detectorAutoAllTraces;

        /// <summary>
        /// Constructor.  Creates detector parameters needed by the detector group.
        /// </summary>
        /// <param name="state">references state dictionary</param>
        /// <param name="generateSCPI">determines whether default scpi interfaces for
        ///  parameters will be set</param>
        public DetectorParamFactory(IDataDictionary state, bool generateSCPI)
            : base("DetectorGroup")
        {
            // Every per-trace array is sized from this count; the entry must exist and be an int,
            // or the cast throws.
            int numTraces = (int)state["NUM_TRACES"];

            // default(Detector) is the first enum member; each element and the legacy parameter
            // also start from it.
            m_detectorFunction = EnumParameterArray<Detector>.EasyCreateEnumParameterArray(default(Detector), true);
            m_detectorFunction.Size = numTraces;
            m_detectorFunction.Key = "Detector";
            for (int i = 0; i < numTraces; i++)
            {
                m_detectorFunction[i].DefaultValue = default(Detector);
                // Element keys are the array key plus the index, so with three traces they are
                // "Detector0", "Detector1" and "Detector2".
                m_detectorFunction[i].Key = m_detectorFunction.Key + i;
            }

            m_detectorAuto = new BooleanParameterArray();
            m_detectorAuto.Size = numTraces;
            m_detectorAuto.Key = "Detector Auto";
            for (int i = 0; i < numTraces; i++)
            {
                // Every trace starts with its detector chosen automatically.
                m_detectorAuto[i].DefaultValue = true;
                m_detectorAuto[i].Key = m_detectorAuto.Key + i;

            }
            // The single legacy parameters sit beside the per-trace arrays; of the two, only the
            // legacy auto flag gets a remote command, and neither has a recall type set here.
            m_legacyDetector = new EnumParameter<Detector>(true, null);
            m_legacyDetector.Key = "LegacyDetector";
            m_legacyDetector.DefaultValue = default(Detector);

            m_legacyDetectorAuto = new BooleanParameter();
            m_legacyDetectorAuto.Key = "LegacyDetectorAuto";
            m_legacyDetectorAuto.DefaultValue = true;

            m_detectorRestart = new BooleanParameter();
            m_detectorRestart.Key = "DetectorRestart";
            m_detectorRestart.DefaultValue = false;

            m_detectorAveragePreset = new ImmediateAction();
            // Only the actions are added to the dictionary here; DetectorFunctionality looks them
            // up by these keys to attach their callbacks.
            state.Add("DetectorAveragePreset", m_detectorAveragePreset);

            m_detectorSamplePreset = new ImmediateAction();
            state.Add("DetectorSamplePreset", m_detectorSamplePreset);

            m_detectorAutoAllTraces = new ImmediateAction();
            state.Add("DetectorAutoAllTraces", m_detectorAutoAllTraces);

            if (generateSCPI)
            {
                // Remote commands are only bound on request, but recall types are always set.
                ConnectScpi();
            }
            ConnectRecall();
        }

        private void ConnectScpi()
        {
            ScpiExtender scpiEx = this._scpiExtender;
            //[:SENSe]:DETector:TRACe4 AVERage|NORMal|NEGative|POSitive|SAMPle|RMS|AVPeak|CAverage|CRMS
            string index = "<" + System.Convert.ToString(m_detectorFunction.Size) + ">";
            scpiEx.SetArrayScpiCommand(m_detectorFunction, "[:SENSe]:DETector:TRACe" + index, false);
            scpiEx.SetArrayScpiQuery(m_detectorFunction, "[:SENSe]:DETector:TRACe" + index, false);

            //[:SENSe]:DETector:TRACe:AUTO ON | OFF | 1 | 0
            scpiEx.SetArrayScpiCommand(m_detectorAuto, "[:SENSe]:DETector:TRACe" + index + ":AUTO", false);
            scpiEx.SetArrayScpiQuery(m_detectorAuto, "[:SENSe]:DETector:TRACe" + index + ":AUTO", false);

            //[:SENSe]:DETector:AUTO ON | OFF | 1 | 0 legacy, which turns on auto for all traces.
            scpiEx.SetScpiCommand(m_legacyDetectorAuto, "[:SENSe]:DETector:AUTO");
            scpiEx.SetScpiQuery(m_legacyDetectorAuto, "[:SENSe]:DETector:AUTO");
        }

        private void ConnectRecall()
        {
            // Detector settings are saved and recalled with the sweep coupling, while the restart
            // flag is never saved.
            m_detectorFunction.SaveRecallType = (int)SaveRecallType.SweepCouple;
            m_detectorAuto.SaveRecallType = (int)SaveRecallType.SweepCouple;
            m_detectorRestart.SaveRecallType = (int)SaveRecallType.None;
        }
    }
}

/*
 * Keeps trace settings tied to the per-trace Detector array. When one element changes, that trace
 * is turned on for update and display, and DetectorCoupling then sets detector enable states,
 * couples trace detectors and couples the EMC standard for that index. Adjust repeats only the
 * enable-state and trace-detector steps.
 */
#region Using directives
using System.Diagnostics;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.InstInterfaces;
#endregion Using directives



namespace BriroDor.Measurements.FrequencyScan
{
    public class DetectorDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        private IEnumParameterArray<Detector> m_det;
        private IBooleanParameterArray m_traceUpdate;
        private IBooleanParameterArray m_traceDisplay;

        /// <summary>
        /// Constructor for this class
        /// </summary>
        public DetectorDepInfo(IDataDictionary data)
            : base(data, "Detector", m_superiors, "DetectorDepInfo")
        {
            // _externalObj is the "Detector" array named in the base constructor; it is cast so it
            // can be passed to DetectorCoupling.
            m_det = (IEnumParameterArray<Detector>)_externalObj;
            m_traceUpdate = data.SafeGet<IBooleanParameterArray>("Trace Update");
            m_traceDisplay = data.SafeGet<IBooleanParameterArray>("Trace Display");
        }

        /// <summary>
        /// indexThatChanged indexes Trace Update and Trace Display directly, so both arrays need an
        /// element for every detector index.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // If a new Detector was selected, ensure traces are on
            m_traceUpdate[indexThatChanged].Value = true;
            m_traceDisplay[indexThatChanged].Value = true;

            DetectorCoupling.ModifyEnableState(m_det, true, "");
            DetectorCoupling.CoupleTraceDetector(_data);
            // The EMC standard is coupled only here, with the changed index; Adjust does not touch
            // it.
            DetectorCoupling.CoupleEmcStandard(_data, m_det, indexThatChanged);
        }
        public override void Adjust()
        {
            DetectorCoupling.ModifyEnableState(m_det, true, "");
            DetectorCoupling.CoupleTraceDetector(_data);
        }

        /// <summary>
        /// Superiors
        /// </summary>
        private static string[] m_superiors =
        {
            typeof(TraceTypeDepInfo).Name,
            typeof(TraceUpdateDepInfo).Name,
            typeof(AnalogOutDepInfo).Name,
            typeof(ScanStoppedDepInfo).Name,
            typeof(FMStoppedDepInfo).Name,
            typeof(RemeasStoppedDepInfo).Name
        };
    }//end DetectorDepInfo class
}

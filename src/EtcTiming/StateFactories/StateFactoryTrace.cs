/*
 * Builds the timing trace parameters for the timing measurement: a list of doubles keyed
 * TIM_TimingTrace and an integer length keyed TIM_TimingTraceLength. The constructor configures
 * both and then calls Initialize, which passes the SENSe timing node string to SetupScpiCommand.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.GpsaEngine;
using BriroDor.Types;
using BriroDor.Dsp;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.EtcTiming.StateFactories
{
    /// <summary>
    /// StateFactoryTrace.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactoryTrace : StateFactoryBase
    {
        private SAListParameter<double> m_TimingTrace;
        private IIntParameter m_TimingTraceLength;


        /// <summary>
        /// Constructor for this State factory. This initializes the timing trace
        /// and timing trace length parameters.
        /// </summary>
        public StateFactoryTrace()
            : base("StateFactoryTrace")
        {
            this.m_TimingTrace = new SAListParameter<double>();
            this.m_TimingTrace.Key = "TIM_TimingTrace";
            this.m_TimingTrace.CustomerVisible = true;
            this.m_TimingTrace.DisabledErrorMessage = "";
            this.m_TimingTrace.DisplayName = "";
            this.m_TimingTrace.FormatProvider = null;
            // The trace itself is not saved or recalled and starts as an empty array, while its
            // length parameter below is saved with both trace-internal and mass-storage saves.
            this.m_TimingTrace.SaveRecallType = SaveRecallTypes.None;
            this.m_TimingTrace.DefaultValue = new SAListValue<double>(new double[0]);


            m_TimingTraceLength = new IntParameter();
            m_TimingTraceLength.Key = "TIM_TimingTraceLength";
            // The length is never below zero and begins at zero, which matches the empty default
            // trace.
            m_TimingTraceLength.MinValue = 0;
            m_TimingTraceLength.DefaultValue = 0;
            m_TimingTraceLength.Value = m_TimingTraceLength.DefaultValue;
            m_TimingTraceLength.SaveRecallType = SaveRecallTypes.TraceInternal | SaveRecallTypes.TraceMassStorage;

            Initialize();
        }
        private void Initialize()
        {

            // In SCPI syntax, the square brackets mark the SENSe keyword as optional.
            string s = "[:SENSe]:TIMing";

            SetupScpiCommand(s);
        }

        /// <summary>
        /// Create SCPI command interface for the associated Parameter
        /// </summary>
        /// <param name="node">Base SCPI Command string & subsystem path</param>
        protected void SetupScpiCommand(string node)
        {
        }


    }
}

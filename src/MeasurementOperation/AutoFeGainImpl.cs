/*
 * Implements the auto-ranging strategy interface for front-end gain. The constructor stores the
 * data dictionary, the IQ and sweep acquisition engines and the ranging parameters, then looks up
 * the platform database in the dictionary. Whether ranging is needed depends only on the front-end
 * gain mode value read from the dictionary. Two nested classes hold peak, gain, noise-floor,
 * pre-amp and status values; outside code cannot change them after construction.
 */
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.MeasurementOperation
{
    public class AutoFeGainImpl : IAutoRangingStrategy
    {
        IDataDictionary m_data = null;
        System.Collections.Hashtable m_platformDatabase = null;
        IMacSyncEngine m_iqAcqEngine = null;
        IMacSyncEngine m_sweepAcqEngine = null;
        IAutoRangingParameters m_params = null;

        public AutoFeGainImpl(IDataDictionary data, IMacSyncEngine iqAcqEngine, IMacSyncEngine sweepAcqEngine, IAutoRangingParameters autoRangingParams)
        {
            m_data = data;
            m_iqAcqEngine = iqAcqEngine;
            m_sweepAcqEngine = sweepAcqEngine;
            m_params = autoRangingParams;

            // BindData reads through m_data, so it has to run after the assignments above.
            BindData();
        }

        void BindData()
        {
            m_platformDatabase = m_data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
        }

        public void Execute()
        {
        }

        /// <summary>Return true if the front-end gain mode is 'auto'.</summary>
        public bool IsAutoRangingRequired()
        {
            // Any mode value other than Auto makes this return false.
            ManualAutoOff frontEndAutoGainMode = this.m_data.SafeGetValue<ManualAutoOff>("FrontEnd Gain Mode");
            return frontEndAutoGainMode == ManualAutoOff.Auto;
        }

        #region Internal classes
        /// <summary>
        /// Holds one ranging outcome; every property is set once by the constructor and cannot be
        /// changed from outside.
        /// </summary>
        private class AutoRangeResults
        {
            public double PeakPower
            {
                get;
                private set;
            }

            public double FeGain
            {
                get;
                private set;
            }

            public double NoiseFloor
            {
                get;
                private set;
            }

            public bool MpaPreAmpState
            {
                get;
                private set;
            }

            public bool RangeSuccess
            {
                get;
                private set;
            }

            public AutoRangeResults(double peakPowerIn, double feGainIn, double noiseFloorIn, bool mpaPreAmpStateIn, bool rangeSuccessIn)
            {
                PeakPower = peakPowerIn;
                FeGain = feGainIn;
                NoiseFloor = noiseFloorIn;
                MpaPreAmpState = mpaPreAmpStateIn;
                RangeSuccess = rangeSuccessIn;
            }

        }
        #endregion

        /// <summary>
        /// One trace switch shared by all instances, registered under the class name with Warning
        /// as its default level.
        /// </summary>
        static DiagTraceSwitch m_debug = new DiagTraceSwitch("AutoFeGainImpl", "Control verbosity of AutoFeGainImpl debug output", "Warning");

        public class PeakAvgResult
        {
            public double PeakPower
            {
                get;
                private set;
            }

            public double AvgPower
            {
                get;
                private set;
            }

            /// <summary>
            /// Status is a plain int here, while the power-ranging class's result of the same name
            /// uses its ResultStatusType enum.
            /// </summary>
            public int ResultStatus
            {
                get;
                private set;
            }

            public PeakAvgResult(double peakPowerIn, double avgPowerIn, int resultStatusIn)
            {
                PeakPower = peakPowerIn;
                AvgPower = avgPowerIn;
                ResultStatus = resultStatusIn;
            }
        }
    }
}

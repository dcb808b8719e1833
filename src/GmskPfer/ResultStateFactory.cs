/*
 * Creates the Pfer result parameters in the constructor. These are a nine-element double trace
 * array and double, integer and Boolean parameters for averaged and maximum phase error, frequency
 * error, I/Q origin offset, T0 offset, detected TSC, midamble and burst sample positions,
 * pass/fail flags and trace delay time. Every parameter is built once in DefineDataObjects and
 * kept in a private field. All of them except the trace array are saved and recalled with the
 * result setup.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Data;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    ///   A class to create Results data objects for Pfer.
    /// </summary>
    [DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="ResultStateFactory" /> class.
        /// </summary>
        public ResultStateFactory()
            : base("ResultStateFactory")
        {
            // Every parameter is built here once, and no other code in this class assigns these
            // fields.
            DefineDataObjects();
        }

        #endregion

        #region Methods

        private void DefineDataObjects()
        {
            // The array is fixed at nine entries and marked SaveRecallTypes.None, so unlike every
            // other result parameter here it is left out of result-setup save and recall.
            m_traceArray = new SAListParameterArray<double>
                               {
                                   Key = "ResultTraceArray",
                                   Size = 9,
                                   SaveRecallType = SaveRecallTypes.None
                               };

            // The double result parameters all allow NaN and declare a default of -999, except the
            // two frequency-error ones, which use -9.99E9. Their Value is not set from the default
            // here, unlike the Boolean pass/fail flags further down.
            m_avgRmsPhaseError = new DoubleParameter
                                     {
                                         Key = "Average RMS Phase Error",
                                         NanAllowed = true,
                                         DefaultValue = -999d,
                                         SaveRecallType = SaveRecallTypes.ResultSetup
                                     };

            // This is the peak counterpart of the averaged RMS phase error, and it is paired with
            // the symbol-position parameter that follows.
            m_avgPeakPhaseError = new DoubleParameter
                                      {
                                          Key = "Average Peak Phase Error",
                                          NanAllowed = true,
                                          DefaultValue = -999d,
                                          SaveRecallType = SaveRecallTypes.ResultSetup
                                      };

            // Holds where the averaged peak phase error occurred, stored as a double under its own
            // key, with the same -999 default as the other phase results.
            m_peakPhaseSymbol = new DoubleParameter
                                    {
                                        Key = "Average Peak Phase Error Symbol Position",
                                        NanAllowed = true,
                                        DefaultValue = -999d,
                                        SaveRecallType = SaveRecallTypes.ResultSetup
                                    };


            // The frequency-error default is -9.99E9 instead of -999, so any check for an unset
            // value has to compare against this parameter's own DefaultValue, not -999.
            m_frequencyError = new DoubleParameter
                                   {
                                       Key = "Average Frequency Error",
                                       NanAllowed = true,
                                       DefaultValue = -9.99E9,
                                       SaveRecallType = SaveRecallTypes.ResultSetup
                                   };

            // I/Q origin offset for the averaged set; its maximum counterpart is m_maxIqOffset
            // further down.
            m_iqOffset = new DoubleParameter
                             {
                                 Key = "I/Q Origin Offset",
                                 NanAllowed = true,
                                 DefaultValue = -999d,
                                 SaveRecallType = SaveRecallTypes.ResultSetup
                             };

            // Averaged T0 offset; its maximum counterpart is m_maxT0OffsetTime.
            m_t0OffsetTime = new DoubleParameter
                                 {
                                     Key = "Average T0 Offset",
                                     NanAllowed = true,
                                     DefaultValue = -999d,
                                     SaveRecallType = SaveRecallTypes.ResultSetup
                                 };

            // The maximum-set parameters from here to m_maxT0OffsetTime mirror the averaged set
            // above one for one. Each key uses Maximum in place of Average, and each keeps the
            // same default: -999, or -9.99E9 for frequency error.
            m_maxRmsPhaseError = new DoubleParameter
                                     {
                                         Key = "Maximum RMS Phase Error",
                                         NanAllowed = true,
                                         DefaultValue = -999d,
                                         SaveRecallType = SaveRecallTypes.ResultSetup
                                     };

            m_maxPeakPhaseError = new DoubleParameter
                                      {
                                          Key = "Maximum Peak Phase Error",
                                          NanAllowed = true,
                                          DefaultValue = -999d,
                                          SaveRecallType = SaveRecallTypes.ResultSetup
                                      };

            m_maxPeakPhaseSymbol = new DoubleParameter
                                       {
                                           Key = "Maximum Peak Phase Error Symbol Position",
                                           NanAllowed = true,
                                           DefaultValue = -999d,
                                           SaveRecallType = SaveRecallTypes.ResultSetup
                                       };

            // Uses the same -9.99E9 default as the averaged frequency error, so both frequency
            // results share one default.
            m_maxFrequencyError = new DoubleParameter
                                      {
                                          Key = "Maximum Frequency Error",
                                          NanAllowed = true,
                                          DefaultValue = -9.99E9,
                                          SaveRecallType = SaveRecallTypes.ResultSetup
                                      };

            m_maxIqOffset = new DoubleParameter
                                {
                                    Key = "Maximum I/Q Origin Offset",
                                    NanAllowed = true,
                                    DefaultValue = -999d,
                                    SaveRecallType = SaveRecallTypes.ResultSetup
                                };

            m_maxT0OffsetTime = new DoubleParameter
                                    {
                                        Key = "Maximum T0 Offset",
                                        NanAllowed = true,
                                        DefaultValue = -999d,
                                        SaveRecallType = SaveRecallTypes.ResultSetup
                                    };

            // Integer result with a default of -999; its Value is not set here.
            m_detectedTsc = new IntParameter
                                {Key = "TscAutoDetected", DefaultValue = -999, SaveRecallType = SaveRecallTypes.ResultSetup};

            // The burst offset and width in samples are both integers, but the offset defaults to
            // -999 while the width defaults to 0, so the two do not share a default.
            m_usedBurstOffsetInSamples = new IntParameter
            {
                Key = "usedBurstOffsetInSamples", DefaultValue = -999, SaveRecallType = SaveRecallTypes.ResultSetup
            };
            m_usedBurstWidthInSamples = new IntParameter
            {
                Key = "usedBurstWidthInSamples", DefaultValue = 0, SaveRecallType = SaveRecallTypes.ResultSetup
            };

            // Each Boolean pass/fail flag has its Value copied from its DefaultValue of false
            // right after creation, so all four start as false.
            m_totalPassFail = new BooleanParameter
                                  {
                                      Key = "Total Pass Fail",
                                      SaveRecallType = SaveRecallTypes.ResultSetup,
                                      DefaultValue = false
                                  };
            m_totalPassFail.Value = m_totalPassFail.DefaultValue;

            // The per-test flags for RMS phase error, peak phase error and frequency error follow
            // the same pattern as the total flag above.
            m_passedRmsPhaseErr = new BooleanParameter
                                      {
                                          Key = "PassFailRmsPhaseErr",
                                          SaveRecallType = SaveRecallTypes.ResultSetup,
                                          DefaultValue = false
                                      };
            m_passedRmsPhaseErr.Value = m_passedRmsPhaseErr.DefaultValue;

            m_passedPeakPhaseErr = new BooleanParameter
                                       {
                                           Key = "PassFailPeakPhaseErr",
                                           SaveRecallType = SaveRecallTypes.ResultSetup,
                                           DefaultValue = false
                                       };
            m_passedPeakPhaseErr.Value = m_passedPeakPhaseErr.DefaultValue;

            m_passedFreqErr = new BooleanParameter
                                  {
                                      Key = "PassFailFreqErr",
                                      SaveRecallType = SaveRecallTypes.ResultSetup,
                                      DefaultValue = false
                                  };
            m_passedFreqErr.Value = m_passedFreqErr.DefaultValue;

            // Midamble offset and length are integers with a default of 0, unlike the -999 used by
            // the other integer results apart from burst width.
            m_midambleOffset = new IntParameter
                                   {
                                       Key = "MidambleOffset",
                                       DefaultValue = 0,
                                       SaveRecallType = SaveRecallTypes.ResultSetup
                                   };
            m_midambleLength = new IntParameter
                                   {
                                       Key = "MidambleLength",
                                       DefaultValue = 0,
                                       SaveRecallType = SaveRecallTypes.ResultSetup
                                   };

            // Trace delay time is a double that allows NaN, has a default of -999, and is saved
            // with the result setup like the other scalar results.
            m_traceDelayTime = new DoubleParameter
                                   {
                                       Key = "TraceDelayTime",
                                       NanAllowed = true,
                                       DefaultValue = -999d,
                                       SaveRecallType = SaveRecallTypes.ResultSetup
                                   };
        }

        #endregion

        #region Member Data

        /// <summary>
        /// The trace array keeps its concrete SAListParameterArray&lt;double&gt; type, while the
        /// remaining fields are held through their parameter interfaces.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private IDoubleParameter m_avgRmsPhaseError;
        private IDoubleParameter m_avgPeakPhaseError;
        private IDoubleParameter m_peakPhaseSymbol;
        private IDoubleParameter m_frequencyError;
        private IDoubleParameter m_iqOffset;
        private IDoubleParameter m_t0OffsetTime;
        private IDoubleParameter m_maxRmsPhaseError;
        private IDoubleParameter m_maxPeakPhaseError;
        private IDoubleParameter m_maxPeakPhaseSymbol;
        private IDoubleParameter m_maxFrequencyError;
        private IDoubleParameter m_maxIqOffset;
        private IDoubleParameter m_maxT0OffsetTime;
        private IIntParameter m_detectedTsc;
        private IBooleanParameter m_totalPassFail;
        private IBooleanParameter m_passedRmsPhaseErr;
        private IBooleanParameter m_passedPeakPhaseErr;
        private IBooleanParameter m_passedFreqErr;
        private IIntParameter m_midambleOffset;
        private IIntParameter m_midambleLength;
        private IIntParameter m_usedBurstOffsetInSamples;
        private IIntParameter m_usedBurstWidthInSamples;
        private IDoubleParameter m_traceDelayTime;

        #endregion
    }
}

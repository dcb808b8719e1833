/*
 * Declares the containers that hold one run's results: float traces, readouts of the actual
 * acquisition settings, a pass/fail flag and three fixed-size double arrays. The constructor
 * builds them all through DefineDataObjects. The three array keys come from NameStringResults, so
 * the UI can find them by those names. Every item except PassFail is DoNotSave, so result data is
 * not written with saved state.
 */
using BriroDor.Application;
using BriroDor.InstConfInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Summary description for ResultStateFactory.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class ResultStateFactory : StateFactoryBase
	{
        private SAListParameterArray<float> m_traceArray;       //Results wished to be displayed
        private SAListParameter<float> m_RfEnvelopeTrace;
        private IBooleanParameter m_PassFail;
        private IIntParameter m_RfEnvTraceLength;
        private ITimeParameter m_ActualAcqTime;
        private ITimeParameter m_ActualSampleInterval;
        private IFrequencyParameter m_ActualIFBW;
        private IIntParameter m_ActualNumOfSamples;
        private IDoubleParameterArray m_OutputPwr;
        private IDoubleParameterArray m_OutputSemPwr;
        private IDoubleParameterArray m_ModScalerReslutsArray;
        
        public ResultStateFactory()
			: base("ResultStateFactory")
		{
			DefineDataObjects();
		}

        /// <summary>
        /// DefineDataObjects
        /// </summary>
        private void DefineDataObjects()
        {
            m_traceArray = new SAListParameterArray<float>();
            m_traceArray.Key = "ResultTraceArray";
            // Holds 7 float lists.
            m_traceArray.Size = 7;
            m_traceArray.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_PassFail = new BooleanParameter();
            m_PassFail.Key = "PassFail";
            // The only result saved (as SaveAutoOnly); it starts false.
            m_PassFail.SaveRecallType = SaveRecallInfo.SaveAutoOnly;
            m_PassFail.DefaultValue = false;
            m_PassFail.Value = m_PassFail.DefaultValue;
            
            m_RfEnvelopeTrace = new SAListParameter<float>();
            m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_RfEnvelopeTrace.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_RfEnvTraceLength = new IntParameter();
            m_RfEnvTraceLength.Key = "RfEnvTraceLength";
            // The length cannot be negative, starts at 0 and has no upper limit set.
            m_RfEnvTraceLength.MinValue = 0;
            m_RfEnvTraceLength.DefaultValue = 0;
            m_RfEnvTraceLength.Value = m_RfEnvTraceLength.DefaultValue;
            m_RfEnvTraceLength.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_ActualAcqTime = new TimeParameter();
            m_ActualAcqTime.Key = "ActualAcqTime";
            m_ActualAcqTime.FormatString = "{0:A5}s";
            m_ActualAcqTime.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_ActualSampleInterval = new TimeParameter();
            m_ActualSampleInterval.Key = "ActualSampleInterval";
            m_ActualSampleInterval.FormatString = "{0:A5}s";
            m_ActualSampleInterval.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_ActualIFBW = new FrequencyParameter();
            // This IF bandwidth parameter is keyed "SampleInterval", so lookups by key must use
            // that string rather than the field name.
            m_ActualIFBW.Key = "SampleInterval";
            m_ActualIFBW.FormatString = "{0:A5}Hz";
            m_ActualIFBW.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_ActualNumOfSamples = new IntParameter();
            m_ActualNumOfSamples.Key = "ActualNumOfSamples";
            m_ActualNumOfSamples.FormatString = "{0:D}";
            m_ActualNumOfSamples.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_OutputPwr = new DoubleParameterArray();
            m_OutputPwr.Key = NameStringResults.OutputPwr;
            // Size is set before the loop because the loop indexes elements 0 to Size-1, here 0 to
            // 143, and gives each one three decimals. DefaultValue of -999 is then set once for
            // the whole array.
            m_OutputPwr.Size = 144;
            for (int i = 0; i < m_OutputPwr.Size; i++)
            {
                m_OutputPwr[i].FormatString = "{0:F3}";
            }
            m_OutputPwr.DefaultValue = -999.0;
            m_OutputPwr.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_OutputSemPwr = new DoubleParameterArray();
            m_OutputSemPwr.Key = NameStringResults.OutputSemPwr;
            // 18*8*7 gives 1008 slots, each formatted with three decimals, with a default of -999.
            m_OutputSemPwr.Size = 18*8*7; // 18 subframes  *8 rows(1 overall + 7 SEM)  *7 columns(Masks)
            for (int i = 0; i < m_OutputSemPwr.Size; i++)
            {
                m_OutputSemPwr[i].FormatString = "{0:F3}";
            }
            m_OutputSemPwr.DefaultValue = -999.0;
            m_OutputSemPwr.SaveRecallType = SaveRecallInfo.DoNotSave;

            m_ModScalerReslutsArray = new DoubleParameterArray();
            // 468 slots form 36 groups of 13 values each.
            m_ModScalerReslutsArray.Size = 468;
            for (int i = 0; i < m_ModScalerReslutsArray.Size; i++)
            {
                // Within each group of 13, positions 7 and 11 print as whole numbers and all
                // others with three decimals. For example, i=20 gives 20%13=7, so "{0:F0}"; i=24
                // gives 11, so "{0:F0}"; i=21 gives 8, so "{0:F3}".
                if ((i % 13 == 7) || (i % 13 == 11))
                {
                    m_ModScalerReslutsArray[i].FormatString = "{0:F0}";
                }
                else
                {
                    m_ModScalerReslutsArray[i].FormatString = "{0:F3}";
                }
            }
            // Uses the shared name so the UI can find the reformatted array.
            m_ModScalerReslutsArray.Key = NameStringResults.ModScalerReslutsArray;
            m_ModScalerReslutsArray.SaveRecallType = SaveRecallInfo.DoNotSave;
            m_ModScalerReslutsArray.DefaultValue = -999.0;
        }
	}
}

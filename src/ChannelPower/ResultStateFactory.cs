/*
 * Creates the result data objects of the channel power result state: an array of float lists for
 * MEAS/READ/FETCh results, an array of spectrum traces, and two single float traces for gate sync
 * and gate view. Each object gets its string key in the constructor, and none is filled with data
 * here.
 */
using Keysight.SA.Application.StateMachines;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    [System.ComponentModel.DesignerCategory("")]   // Prevent Winform Designer from being launched when external tools are invoked
    public class ResultStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// No element count is set for this array here, unlike the SCPI results array.
        /// </summary>
        SAListParameterArray<float> m_spectrumTraceDataObjects;
        SAListParameter<float> m_gateSyncTrace;
        SAListParameter<float> m_gateVIewTrace;

        /// <summary>
        /// Holds one float list per SCPI result; the caller chooses the count.
        /// </summary>
        SAListParameterArray<float> m_MeasReadFetchResults;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <remarks>
        /// Initializes the result data objects of this state group.
        /// </remarks>        
        public ResultStateFactory(int numScpiResults)
            : base("ChpResultStateFactory")
        {
            this.m_MeasReadFetchResults = new SAListParameterArray<float>();
            // For example, numScpiResults of 3 gives three result lists.
            this.m_MeasReadFetchResults.Size = numScpiResults;
            this.m_MeasReadFetchResults.Key = "MEAS/READ/FETC Results";

            this.m_spectrumTraceDataObjects = new Keysight.SA.Data.SAListParameterArray<float>();
            this.m_spectrumTraceDataObjects.Key = "ResultTraceArray";
            // The three trace objects use the default save/recall serialization type; the SCPI
            // results array is given none in this constructor.
            this.m_spectrumTraceDataObjects.SaveRecallType = XmlSerializationElementTypes.Default;

            this.m_gateSyncTrace = new SAListParameter<float>();
            this.m_gateSyncTrace.Key = "GateSyncTrace";
            this.m_gateSyncTrace.SaveRecallType = XmlSerializationElementTypes.Default;

            this.m_gateVIewTrace = new SAListParameter<float>();
            this.m_gateVIewTrace.Key = "GateViewTrace";
            this.m_gateVIewTrace.SaveRecallType = XmlSerializationElementTypes.Default;

        }
    }
}

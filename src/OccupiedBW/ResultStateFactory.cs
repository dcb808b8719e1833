/*
 * Builds the keyed list parameters that hold the occupied-bandwidth results under the name
 * "ObwResultStateFactory". There is one spectrum trace array, two single gate traces (view and
 * sync) and a scalar result array whose size the caller sets. All four are marked as not
 * save/recallable.
 */
using Keysight.SA.Data;
using BriroDor.FPGA;

namespace BriroDor.Measurements.OccupiedBW
{
	/// <summary>
	/// This class creates IResultState for ObwMeasurement.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class ResultStateFactory : Application.StateFactoryBase
	{	
        private SAListParameterArray<float> _spectrumTrace;
        private SAListParameter<float> _gateViewTrace;
        private SAListParameter<float> _gateSyncTrace;
        private SAListParameterArray<double> _Results;

        /// <summary>
        /// Initialize a new instance of the OccupiedBwResultStateFactory class. 
        /// </summary>
        public ResultStateFactory(int numScpiResults)
            :base("ObwResultStateFactory")
        {

            // Trace
            _spectrumTrace = new SAListParameterArray<float>();
            _spectrumTrace.Key = "ResultTraceArray";
            // Results are recomputed data, so leaving them out of save/recall keeps them out of
            // saved instrument state; the other three parameters are set the same way.
            _spectrumTrace.SaveRecallType = SaveRecallableTypes.NO_SAVE_RECALL;
            _spectrumTrace.Size = 1; // need single trace

            _gateViewTrace = new SAListParameter<float>();
            _gateViewTrace.Key = "GateViewTrace";
            _gateViewTrace.SaveRecallType = SaveRecallableTypes.NO_SAVE_RECALL;

            _gateSyncTrace = new SAListParameter<float>();
            _gateSyncTrace.Key = "GateSyncTrace";
            _gateSyncTrace.SaveRecallType = SaveRecallableTypes.NO_SAVE_RECALL;

            // Scalar Measurement
            _Results = new SAListParameterArray<double>();
            _Results.Key = "MEAS/READ/FETC Results";
            _Results.SaveRecallType = SaveRecallableTypes.NO_SAVE_RECALL;
            // The caller's numScpiResults sets how many scalar slots exist; for example, passing 3
            // gives three result entries.
            _Results.Size = numScpiResults;
        }
    }
}

/*
 * Creates and keys the QPSK EVM result parameters: scalar statistics, pass/fail flags and a
 * ten-slot list array that holds the fetched vectors. The constructor builds every parameter and
 * points the named vector fields at slots of that array by fetch ID. It then calls Initialize to
 * assign keys, so those keys land on the shared array elements. QpskEvmMeasResultSerializer reads
 * the same elements under the array's key. The scalar results, the array, the compensated vector
 * and the flags are marked NoSaveNoRecall.
 */
using System.ComponentModel;
using System.Collections;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.QpskEvm
{
	#region ResultStateFactory
	/// <summary>
	/// The ResultStateFactory creates state factories in the qpskEvm measurement to store and control its states.
	/// </summary>
	[DesignerCategory("")]
	public class ResultStateFactory : StateFactoryBase
	{
		#region members

		/// <summary>
		/// Fetch IDs index the results array. Slot 0 is left unassigned, so the array needs ten
		/// slots to hold IDs 1 through 9.
		/// </summary>
		public const int FETCH_ID_SCALAR_RESULTS = 1;
		public const int FETCH_ID_EVM = 2;
		public const int FETCH_ID_MAG_ERROR = 3;
		public const int FETCH_ID_PHASE_ERROR = 4;
		public const int FETCH_ID_IQ = 5;
		public const int FETCH_ID_I_POLAR = 6;
		public const int FETCH_ID_Q_POLAR = 7;
		public const int FETCH_ID_I_FULL_POLAR = 8;
		public const int FETCH_ID_Q_FULL_POLAR = 9;

		private IDoubleParameter m_RmsEvmAvg;
		private IDoubleParameter m_RmsEvmMax;
		private IDoubleParameter m_PeakEvmAvg;
		private IDoubleParameter m_PeakEvmMax;
		private IDoubleParameter m_MagErrorAvg;
		private IDoubleParameter m_MagErrorMax;
		private IDoubleParameter m_PhaseErrorAvg;
		private IDoubleParameter m_PhaseErrorMax;
		private IFrequencyParameter m_FreqErrorAvg;
		private IFrequencyParameter m_FreqErrorMax;
		private IRelativeAmplitudeParameter m_IQOffset;
		/// <summary>
		/// Holds one list per fetch ID. Most vector fields below are references to its elements,
		/// not separate parameters.
		/// </summary>
		private SAListParameterArray<double> m_Results;
		private SAListParameter<double> m_IqTraceVector;
		/// <summary>
		/// Unlike the other vectors, this one is created on its own and is not a slot of the
		/// results array.
		/// </summary>
		private SAListParameter<double> m_IqCompensatedVector;
		private SAListParameter<double> m_MagErrorVector;
		private SAListParameter<double> m_PhaseErrorVector;
		private SAListParameter<double> m_EvmVector;
		private SAListParameter<double> m_ScalarResults;
		private SAListParameter<double> m_IPolarVector;
		private SAListParameter<double> m_QPolarVector;
		private SAListParameter<double> m_IFullPolarVector;
		private SAListParameter<double> m_QFullPolarVector;
		private IBooleanParameter m_PassFail;
	    /// <summary>
	    /// These two flags get their keys inline rather than in Initialize, and they are not
	    /// persisted.
	    /// </summary>
	    private IBooleanParameter _isRmsEvmAvgPass = new BooleanParameter
	    {
	        Key = NameStringResults.IsRmsEvmAvgPass,
	        SaveRecallType = SaveRecallType.NoSaveNoRecall
	    };
	    private IBooleanParameter _isFreqErrorAvgPass = new BooleanParameter
	    {
	        Key = NameStringResults.IsFreqErrorAvgPass,
	        SaveRecallType = SaveRecallType.NoSaveNoRecall
        };
		private Hashtable m_Platform;
		#endregion

		#region constructor
		
		public ResultStateFactory( Hashtable platform ) : base("ResultStateFactory")
		{
			m_Platform = platform;

			#region member initializers
			m_RmsEvmAvg = new DoubleParameter();
			m_RmsEvmMax = new DoubleParameter();
			m_PeakEvmAvg = new DoubleParameter();
			m_PeakEvmMax = new DoubleParameter();
			m_MagErrorAvg = new DoubleParameter();
			m_MagErrorMax = new DoubleParameter();
			m_PhaseErrorAvg = new DoubleParameter();
			m_PhaseErrorMax = new DoubleParameter();
			m_FreqErrorAvg = new FrequencyParameter();
			m_FreqErrorMax = new FrequencyParameter();
			m_IQOffset = new RelativeAmplitudeParameter();
			m_Results = new SAListParameterArray<double>();
			// The serializer looks up this same key in the data dictionary to find the results.
			m_Results.Key = "MEAS/READ/FETC Results";
			m_Results.Size = 10;
			m_Results.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			for (int i = 0; i < m_Results.Size; ++i)
			{
				// Every slot starts with a zero-length list of doubles before the first
				// measurement writes to it.
				m_Results[i].Value = new SAListValue<double>(new double[0]);
			}
			m_IqCompensatedVector = new SAListParameter<double>();
			// Each alias refers to an array element. For example, m_EvmVector is m_Results[2], so
			// writing through either one changes the same element.
			m_ScalarResults = m_Results[FETCH_ID_SCALAR_RESULTS];
			m_EvmVector = m_Results[FETCH_ID_EVM];;
			m_MagErrorVector = m_Results[FETCH_ID_MAG_ERROR];;
			m_PhaseErrorVector = m_Results[FETCH_ID_PHASE_ERROR];;
			m_IqTraceVector = m_Results[FETCH_ID_IQ];;
			m_IPolarVector = m_Results[FETCH_ID_I_POLAR];;
			m_QPolarVector = m_Results[FETCH_ID_Q_POLAR];;
			m_IFullPolarVector = m_Results[FETCH_ID_I_FULL_POLAR];;
			m_QFullPolarVector = m_Results[FETCH_ID_Q_FULL_POLAR];;
			m_PassFail = new BooleanParameter();

			#endregion

			
			// Initialize must follow the aliasing above, because it sets keys through those fields
			// and would otherwise dereference null.
			Initialize();
		}

		#endregion

		#region private functions
		private void Initialize()
		{
			m_RmsEvmAvg.Key = NameStringResults.RmsEvmAvg;
			m_RmsEvmAvg.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_RmsEvmMax.Key = NameStringResults.RmsEvmMax;
			m_RmsEvmMax.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_PeakEvmAvg.Key = NameStringResults.PeakEvmAvg;
			m_PeakEvmAvg.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_PeakEvmMax.Key = NameStringResults.PeakEvmMax;
			m_PeakEvmMax.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_MagErrorAvg.Key = NameStringResults.MagErrorAvg;
			m_MagErrorAvg.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_MagErrorMax.Key = NameStringResults.MagErrorMax;
			m_MagErrorMax.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_PhaseErrorAvg.Key = NameStringResults.PhaseErrorAvg;
			m_PhaseErrorAvg.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_PhaseErrorMax.Key = NameStringResults.PhaseErrorMax;
			m_PhaseErrorMax.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_FreqErrorAvg.Key = NameStringResults.FreqErrorAvg;
			m_FreqErrorAvg.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_FreqErrorMax.Key = NameStringResults.FreqErrorMax;
			m_FreqErrorMax.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_IQOffset.Key = NameStringResults.IqOffset;
			m_IQOffset.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			// Setting Key through an alias renames the shared array element. These elements get no
			// SaveRecallType of their own here beyond the array's setting.
			m_IqTraceVector.Key = NameStringResults.IqTraceVector;
			m_IqCompensatedVector.Key = NameStringResults.IqCompensatedVector;
			m_IqCompensatedVector.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			m_MagErrorVector.Key = NameStringResults.MagErrorVector;
			m_PhaseErrorVector.Key = NameStringResults.PhaseErrorVector;
			m_EvmVector.Key = NameStringResults.EvmVector;
			m_ScalarResults.Key = NameStringResults.ScalarResults;
			m_IPolarVector.Key = NameStringResults.IPolarVector;
			m_QPolarVector.Key = NameStringResults.QPolarVector;
			m_IFullPolarVector.Key = NameStringResults.IFullPolarVector;
			m_QFullPolarVector.Key = NameStringResults.QFullPolarVector;
			m_PassFail.Key = NameStringResults.PassFail;
			m_PassFail.SaveRecallType = SaveRecallType.NoSaveNoRecall;
			// The flag starts false, so it reports fail before any result is written.
			m_PassFail.Value = false;
		}
		#endregion
	}
	#endregion
}

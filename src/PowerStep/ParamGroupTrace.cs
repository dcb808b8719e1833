/*
 * Sets up the PowerStep trace store as a data group named TraceGroup. It holds five list-valued
 * slots of doubles, each starting empty, saved and recalled with the mode.
 */
using BriroDor.Infrastructure;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;

using Keysight.Ccl.Api.UI;

using BriroDor.SmiTools;

using BriroDor.InstInterfaces;

using BriroDor.Measurements.PowerStep;

namespace BriroDor.Measurements.PowerStep
{
    public class NameStringTrace
    {
        public static readonly string TraceArray = "TraceArray";
    }

    public class ParamGroupTrace : DataGroup
    {
        #region Private data members

        /// <summary>
        /// One list parameter per trace, indexed 0 to NUM_OF_TRACE - 1.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;

        #endregion // Private data member

        #region Public data members
        public const int NUM_OF_TRACE = 5;
        #endregion // public data members
        #region constructor

		/// <summary>Create an instance of ParameterGroup</summary>
        public ParamGroupTrace()
            : base("TraceGroup")
		{

            m_traceArray = new SAListParameterArray<double>();
            m_traceArray.Key = NameStringTrace.TraceArray;
            m_traceArray.CustomerVisible = true;
            m_traceArray.DisabledErrorMessage = "";
            // The trace data uses Mode, a wider scope than the MeasOnly used for the time and
            // frequency parameters.
            m_traceArray.SaveRecallType = SaveableType.Mode;
            // Size must be set before the loop, because the loop indexes slots 0 to 4.
            m_traceArray.Size = NUM_OF_TRACE;
            for (int i = 0; i < NUM_OF_TRACE; i++)
            {
                // Each slot gets its own empty array, so no trace starts null or shares storage
                // with another.
                m_traceArray[i].Value = new SAListValue<double>(new double[0]);
            }
		}
		#endregion



    }
}

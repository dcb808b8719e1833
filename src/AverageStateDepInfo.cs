/*
 * Adds the average-state flag as a node whose Adjust does nothing, so it serves only as a superior
 * that the detector and trace-type nodes name by type.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	public class AverageStateDepInfo : DataObjDepInfo
	{
		IEnumParameterArray m_traceTypeArray;
		IBooleanParameter m_averageState;

		public AverageStateDepInfo(IBooleanParameter averageState, IEnumParameterArray traceTypeArray)
			: base(averageState)
		{
			m_averageState = averageState;
			m_traceTypeArray = traceTypeArray;
		}
        public override void Adjust()
        {
            //do nothing
            //TraceTypeDepInfo  does all the work
        }
	}
}

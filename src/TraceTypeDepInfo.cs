using System;
using System.Diagnostics;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Keeps trace types consistent with the averaging state. The AverageStateDepInfo type passed
	/// to the base is listed as a superior, so averaging changes drive this adjustment.
	/// </summary>
	public class TraceTypeDepInfo : ParameterArrayDepInfo
	{
		IEnumParameterArray m_traceTypeArray;
		IBooleanParameter m_averageState;

		public TraceTypeDepInfo(IEnumParameterArray traceTypeArray, IBooleanParameter averageState)
			: base(traceTypeArray, typeof(AverageStateDepInfo))
		{
			m_traceTypeArray = traceTypeArray;
			m_averageState = averageState;
		}

		public override void Adjust()
		{
			if (m_averageState.Value == true)
			{
				// Force any trace to be in Average Mode (this could be setting Trace1 or 
				// trace 2 to Average when Trace 1 is the only trace in Average Mode already

				for (int i = 0; i < m_traceTypeArray.Size; i++)
				{
					// One trace already in Average satisfies the rule, so nothing else is touched.
					// Trace 1 is forced only when none is.
					if (m_traceTypeArray[i].Value.Equals(TraceType.Average))
					{
						return;
					}
				}

				// If there are no traces in average mode - We'll set Trace1
				m_traceTypeArray[0].Value = TraceType.Average;
			}
			else
			{
				// Loop thru trace states and if any are average, force to Write
				for (int i = 0; i < m_traceTypeArray.Size; i++)
				{
					// Maintain the Max Hold and Min Hold
					if (m_traceTypeArray[i].Value.Equals(TraceType.Average))
						m_traceTypeArray[i].Value = TraceType.Write;
				}
			}
		}
	}
}

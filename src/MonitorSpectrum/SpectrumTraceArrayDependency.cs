/*
 * Keeps two per-trace arrays in step in both directions: the monitor spectrum's integer trace
 * numbers and the common marker trace enum. Each node names the other as its superior. When one
 * array changes, only the element at the changed index is copied into the other.
 */
using System.Collections;

using Keysight.SA.Data;

using Common.DR;

namespace BriroDor.Measurements.MonitorSpectrum
{
	public class MarkerCommonTraceArrayDepInfo : ParameterArrayDepInfo
	{
		public MarkerCommonTraceArrayDepInfo(IEnumParameterArray commonTraceArray, IIntParameterArray monitorSpecTraceArray)
			: base(commonTraceArray, typeof(MonitorSpecTraceArrayDepInfo))
		{
			m_commonTraceArray = commonTraceArray;
			m_monitorSpecTraceArray = monitorSpecTraceArray;
			m_conversionTable = new Hashtable();
			// Only the numbers 1, 2 and 3 have entries, so any other integer has no marker trace
			// to map to.
			m_conversionTable.Add(1, MarkerTraceEnum.Trace1);
			m_conversionTable.Add(2, MarkerTraceEnum.Trace2);
			m_conversionTable.Add(3, MarkerTraceEnum.Trace3);
		}

		public override void Adjust()
		{
			// Only an array node that reports a ChangedIndex triggers a copy; any other instigator
			// leaves both arrays as they are.
			ParameterArrayDepInfo articulator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (articulator != null)
			{
				m_commonTraceArray[articulator.ChangedIndex].Value = (MarkerTraceEnum)m_conversionTable[m_monitorSpecTraceArray[articulator.ChangedIndex].Value];
			}
		}

		private IEnumParameterArray m_commonTraceArray;
		private IIntParameterArray m_monitorSpecTraceArray;
		private Hashtable m_conversionTable;
	}

	public class MonitorSpecTraceArrayDepInfo : ParameterArrayDepInfo
	{
		public MonitorSpecTraceArrayDepInfo(IIntParameterArray monitorSpecTraceArray, IEnumParameterArray commonTraceArray)
			: base(monitorSpecTraceArray, typeof(MarkerCommonTraceArrayDepInfo))
		{
			m_monitorSpecTraceArray = monitorSpecTraceArray;
			m_commonTraceArray = commonTraceArray;
		}

		public override void Adjust()
		{
			ParameterArrayDepInfo articulator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (articulator != null)
			{
				// This direction uses the enum's underlying number directly rather than the lookup
				// table.
				m_monitorSpecTraceArray[articulator.ChangedIndex].Value = (int)m_commonTraceArray[articulator.ChangedIndex].Value;
			}
		}

		private IIntParameterArray m_monitorSpecTraceArray;
		private IEnumParameterArray m_commonTraceArray;
	}
}

/*
 * Mirrors the "MAM Limit For Delta" integer array into "Signal List Det LLine".
 * ElementFirstChanged copies the one changed element, and Adjust resynchronizes the first three
 * elements.
 */
using System.Collections.Generic;

using Common.DR;
using Common.Debug;

using Acme.SA.Application;
using Keysight.SA.Data;
using Acme.SA.Types;
using Acme.SA.Names;

using Acme.SA.Vsa;
using BriroDor.InstInterfaces;

namespace Acme.SA.Measurements.FrequencyScan
{
	public class MAMDetectorLLineDepInfo : ParameterArrayDepInfo
	{
		private IIntParameterArray m_signalListDetLLine;
		private IIntParameterArray m_mamDetLLine;

		public MAMDetectorLLineDepInfo(IDataDictionary info) : base((IParameterArray)info["MAM Limit For Delta"])
		{
			// This cast throws InvalidCastException if info is not a concrete DataDictionary.
			_data = (DataDictionary)info;

			m_signalListDetLLine = (IIntParameterArray)info["Signal List Det LLine"];
			m_mamDetLLine = (IIntParameterArray)info["MAM Limit For Delta"];

			ConnectDataTouchedEvent();
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{
			m_signalListDetLLine[indexThatChanged].Value = m_mamDetLLine[indexThatChanged].Value;
		}

		public override void Adjust()
		{
			// Only indices 0 to 2 are checked, and an element is written only when the two differ:
			// a MAM value of 7 against a list value of 5 sets the list entry to 7.
			for (int index = 0; index < 3; index++)
			{
				if (m_signalListDetLLine[index].Value != m_mamDetLLine[index].Value)
					m_signalListDetLLine[index].Value = m_mamDetLLine[index].Value;
			}
		}
	}
}

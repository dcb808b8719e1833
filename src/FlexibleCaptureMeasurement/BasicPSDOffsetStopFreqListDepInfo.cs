/*
 * Keeps the per-offset stop-frequency list above the matching start frequencies. The start and
 * stop arrays are copied once in the constructor and then edited in place, so later edits build on
 * those copies. Adjust branches on the resolver's Instigator. A selection change or a stop edit
 * stores the single stop value at the selected offset. A start edit raises the selected stop when
 * it is not above the new start. A start-list change applies that rule across six offsets. The
 * cached stop array is written back after every Adjust.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetStopFreqListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetSelectionDepInfo),
			typeof(BasicPSDOffsetStopFreqDepInfo),
			typeof(BasicPSDOffsetStartFreqDepInfo),
			typeof(BasicPSDOffsetStartFreqListDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IFrequencyParameter m_offsetStartFreq;
		IFrequencyParameter m_offsetStopFreq;
		IListParameter m_offsetStartFreqList;
		IListParameter m_offsetStopFreqList;

		double[] offsetStartFreqArray;
		double[] offsetStopFreqArray;

		public BasicPSDOffsetStopFreqListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset Stop Frequency List"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetStartFreq = (_data.SafeGet<IFrequencyParameter>("Basic PSD Offset Start Frequency"));
			m_offsetStopFreq = (_data.SafeGet<IFrequencyParameter>("Basic PSD Offset Stop Frequency"));
			m_offsetStartFreqList = (_data.SafeGet<IListParameter>("Basic PSD Offset Start Frequency List"));
			m_offsetStopFreqList = (_data.SafeGet<IListParameter>("Basic PSD Offset Stop Frequency List"));

			offsetStartFreqArray = (double[])m_offsetStartFreqList.Value.ToArray();
			offsetStopFreqArray = (double[])m_offsetStopFreqList.Value.ToArray();
		}

		public override void Adjust()
		{
			base.Adjust();
			if ((_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo) || (_dependencyResolver.Instigator is BasicPSDOffsetStopFreqDepInfo))
			{
				int offsetSel = (int)m_offsetSelection.Value;
				offsetStopFreqArray[offsetSel] = m_offsetStopFreq.Value;
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetStartFreqDepInfo)
			{
				int offsetSel = (int)m_offsetSelection.Value;
				// For example, a start of 1e6 with a cached stop of 1e6 sets the stop to 1e6 +
				// 100, because the test includes equality.
				if (offsetStopFreqArray[offsetSel] <= m_offsetStartFreq.Value)
				{
					offsetStopFreqArray[offsetSel] = m_offsetStartFreq.Value + 100;
				}
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetStartFreqListDepInfo)
			{
				// Only this branch refreshes the start copy, and entries 0 to 5 must exist in both
				// arrays.
				offsetStartFreqArray = (double[])m_offsetStartFreqList.Value.ToArray();
				for (int i = 0; i < 6; i++)
				{
					if (offsetStartFreqArray[i] >= offsetStopFreqArray[i])
					{
						offsetStopFreqArray[i] = offsetStartFreqArray[i] + 100;
					}
				}
			}
			m_offsetStopFreqList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetStopFreqArray);
		}
	}
}

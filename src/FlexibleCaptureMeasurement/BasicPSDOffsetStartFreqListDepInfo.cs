/*
 * Maintains the per-offset start-frequency list and keeps each start below its stop. Adjust
 * branches on the resolver's Instigator. A selection change or a start edit stores the single
 * start value at the selected offset. A stop edit lowers the selected start when it is not below
 * the new stop. A stop-list change applies the same rule to all six offsets. The cached array is
 * written back to the list after every Adjust, even when no branch matched.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetStartFreqListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetSelectionDepInfo),
			typeof(BasicPSDOffsetStartFreqDepInfo),
			typeof(BasicPSDOffsetStopFreqDepInfo),
			typeof(BasicPSDOffsetStopFreqListDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IFrequencyParameter m_offsetStartFreq;
		IFrequencyParameter m_offsetStopFreq;
		IListParameter m_offsetStartFreqList;
		IListParameter m_offsetStopFreqList;

		double[] offsetStartFreqArray;
		double[] offsetStopFreqArray;

		public BasicPSDOffsetStartFreqListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset Start Frequency List"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetStartFreq = (_data.SafeGet<IFrequencyParameter>("Basic PSD Offset Start Frequency"));
			m_offsetStopFreq = (_data.SafeGet<IFrequencyParameter>("Basic PSD Offset Stop Frequency"));
			m_offsetStartFreqList = (_data.SafeGet<IListParameter>("Basic PSD Offset Start Frequency List"));
			m_offsetStopFreqList = (_data.SafeGet<IListParameter>("Basic PSD Offset Stop Frequency List"));

			// The start array is cached once here and then edited in place, so later edits build on
			// this copy, not on a fresh read of the list.
			offsetStartFreqArray = (double[])m_offsetStartFreqList.Value.ToArray();
			offsetStopFreqArray = (double[])m_offsetStopFreqList.Value.ToArray();
		}

		public override void Adjust()
		{
			base.Adjust();
			
			if ((_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo) || (_dependencyResolver.Instigator is BasicPSDOffsetStartFreqDepInfo))
			{
				int offsetSel = (int)m_offsetSelection.Value;
				offsetStartFreqArray[offsetSel] = m_offsetStartFreq.Value;
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetStopFreqDepInfo)
			{
				int offsetSel = (int)m_offsetSelection.Value;
				// For example, a cached start of 2e9 with a new stop of 1.5e9 gives a start of
				// 1.5e9 - 100. Equal values also trigger the change, because the test is >=.
				if (offsetStartFreqArray[offsetSel] >= m_offsetStopFreq.Value)
				{
					offsetStartFreqArray[offsetSel] = m_offsetStopFreq.Value - 100;
				}
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetStopFreqListDepInfo)
			{
				// Only this branch refreshes the stop copy, and the loop needs at least six
				// entries in both arrays.
				offsetStopFreqArray = (double[])m_offsetStopFreqList.Value.ToArray();
				for (int i = 0; i < 6; i++)
				{
					if (offsetStopFreqArray[i] <= offsetStartFreqArray[i])
					{
						offsetStartFreqArray[i] = offsetStopFreqArray[i] - 100;
					}
				}
			}
			m_offsetStartFreqList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetStartFreqArray);
		}
	}
}

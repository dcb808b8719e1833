/*
 * Copies the single start-frequency on/off state into the per-offset state list at the selected
 * offset, and writes the whole list back on each Adjust.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetStartFreqStateListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetSelectionDepInfo),
			typeof(BasicPSDOffsetStartFreqStateDepInfo)
		};

		IEnumParameter m_offsetSelection;
		IBooleanParameter m_offsetStartFreqState;
		IListParameter m_offsetStartFreqStateList;

		bool[] offsetStartFreqStateArray;

		public BasicPSDOffsetStartFreqStateListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset State List"), data, sups)
		{
			m_offsetSelection = _data.SafeGet<IEnumParameter>("Basic PSD Offset Selection");
			m_offsetStartFreqState = _data.SafeGet<IBooleanParameter>("Basic PSD Offset Start Frequency State");
			m_offsetStartFreqStateList = _data.SafeGet<IListParameter>("Basic PSD Offset State List");
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;

			// The list is reread on every Adjust, so other offsets keep their flags. For example,
			// selection 4 with state true changes only element 4. The selection must index within
			// the list.
			offsetStartFreqStateArray = (bool[])m_offsetStartFreqStateList.Value.ToArray();
			offsetStartFreqStateArray[offsetSel] = m_offsetStartFreqState.Value;

			m_offsetStartFreqStateList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetStartFreqStateArray);
		}
	}
}

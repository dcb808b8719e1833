/*
 * Writes the single measurement-bandwidth integer into the per-offset bandwidth list at the
 * selected offset. The whole list is read and replaced on every Adjust.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetMeasBWListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetSelectionDepInfo),
			typeof(BasicPSDOffsetMeasBWDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IIntParameter m_offsetMeasBW;
		IListParameter m_offsetMeasBWList;

		int[] offsetMeasBWArray;

		public BasicPSDOffsetMeasBWListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset Meas BW List"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetMeasBW = (_data.SafeGet<IIntParameter>("Basic PSD Offset Meas BW"));
			m_offsetMeasBWList = (_data.SafeGet<IListParameter>("Basic PSD Offset Meas BW List"));
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;
			
			// The array returned must really be an int[] for this cast to succeed. For example,
			// selection 0 with bandwidth 5 turns [1,2,...] into [5,2,...].
			offsetMeasBWArray = (int[])m_offsetMeasBWList.Value.ToArray();
			offsetMeasBWArray[offsetSel] = m_offsetMeasBW.Value;

			m_offsetMeasBWList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetMeasBWArray);
		}
	}
}

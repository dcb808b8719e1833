/*
 * Copies the single resolution-bandwidth frequency into the per-offset resolution-bandwidth list
 * at the selected offset. It then writes the full list back, so the list parameter receives a new
 * value.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetResBWListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetSelectionDepInfo),
			typeof(BasicPSDOffsetResBWDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IFrequencyParameter m_offsetResBW;
		IListParameter m_offsetResBWList;

		double[] offsetResBWArray;

		public BasicPSDOffsetResBWListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset Resolution BW List"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetResBW = (_data.SafeGet<IFrequencyParameter>("Basic PSD Offset Resolution BW"));
			m_offsetResBWList = (_data.SafeGet<IListParameter>("Basic PSD Offset Resolution BW List"));
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;

			// Each Adjust starts from the list's current contents, so the entries for other
			// offsets are kept; the selection index must lie within the list.
			offsetResBWArray = (double[])m_offsetResBWList.Value.ToArray();
			offsetResBWArray[offsetSel] = m_offsetResBW.Value;
			m_offsetResBWList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetResBWArray);
		}
	}
}

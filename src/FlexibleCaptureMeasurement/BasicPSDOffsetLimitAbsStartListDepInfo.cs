/*
 * Keeps the per-offset absolute-start limit list in step with the single absolute-start value.
 * Each Adjust reads the list, overwrites the entry at the selected offset with the scalar value,
 * and writes the whole list back.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetLimitAbsStartListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetLimitAbsStartDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IAmplitudeParameter m_offsetLimitAbsStart;
		IListParameter m_offsetLimitAbsStartList;

		double[] offsetLimitAbsStartArray;

		public BasicPSDOffsetLimitAbsStartListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Start List"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetLimitAbsStart = (_data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Start"));
			m_offsetLimitAbsStartList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Start List"));
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;
			
			// Works on a fresh copy of the list, and the selection is cast straight to an index,
			// so it must lie within the list. For example, selection 2 with start -30 turns
			// [a,b,c,...] into [a,b,-30,...].
			offsetLimitAbsStartArray = (double[])m_offsetLimitAbsStartList.Value.ToArray();
			offsetLimitAbsStartArray[offsetSel] = m_offsetLimitAbsStart.Value;

			m_offsetLimitAbsStartList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStartArray);
		}
	}
}

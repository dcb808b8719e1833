/*
 * Mirrors one entry of the per-offset fail-mask list into the single fail-mask parameter. On each
 * Adjust it reads the list and sets the single parameter to the element at the selected offset.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetLimitFailMaskDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetSelectionDepInfo),
			typeof(BasicPSDOffsetLimitFailMaskListDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IEnumParameter m_offsetLimitFailMask;
		IListParameter m_offsetLimitFailMaskList;

		BriroDor.MAC.Sem.FailMask[] offsetLimitFailMaskArray;

		public BasicPSDOffsetLimitFailMaskDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Basic PSD Offset Limit Fail Mask"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetLimitFailMask = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Limit Fail Mask"));
			m_offsetLimitFailMaskList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Fail Mask List"));
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;

			// The list is only read and is never written here, so a change to the single fail-mask
			// value does not flow back into the list through this class.
			offsetLimitFailMaskArray = (BriroDor.MAC.Sem.FailMask[])m_offsetLimitFailMaskList.Value.ToArray();

			m_offsetLimitFailMask.Value = offsetLimitFailMaskArray[offsetSel];
		}
	}
}

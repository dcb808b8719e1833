/*
 * Derives the single relative-stop auto flag from per-offset state. When the offset selection or
 * the auto-flag list changes, Adjust loads the selected offset's flag into the single flag. When
 * the relative stop value or the stop list changes, it forces the flag to false. Any other
 * instigator leaves the flag untouched.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetLimitRelStopAutoDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetSelectionDepInfo),
			typeof(BasicPSDOffsetLimitRelStopDepInfo),
			typeof(BasicPSDOffsetLimitRelStopAutoListDepInfo),
			typeof(BasicPSDOffsetLimitRelStopListDepInfo),
		};

		IEnumParameter m_offsetSelection;
        IRelativeAmplitudeParameter m_offsetLimitRelStop;
		IBooleanParameter m_offsetLimitRelStopAuto;
		IListParameter m_offsetLimitRelStopAutoList;
		IListParameter m_offsetLimitRelStopList;

        bool[] offsetLimitRelStopAutoArray;
		double[] offsetLimitRelStopArray;

		public BasicPSDOffsetLimitRelStopAutoDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Rel Stop Auto"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetLimitRelStop = (_data.SafeGet<IRelativeAmplitudeParameter>("Basic PSD Offset Limit Rel Stop"));
			m_offsetLimitRelStopAuto = (_data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Rel Stop Auto"));
			m_offsetLimitRelStopAutoList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop Auto List"));
			m_offsetLimitRelStopList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop List"));
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;

			offsetLimitRelStopAutoArray = (bool[])m_offsetLimitRelStopAutoList.Value.ToArray();
			offsetLimitRelStopArray = (double[])m_offsetLimitRelStopList.Value.ToArray();

			// For example, selecting offset 3 with the flag list [t,f,f,t,...] sets the flag to
			// true. The selection is used as a raw index and must lie within the list.
			if ((_dependencyResolver.Instigator is BasicPSDOffsetSelectionDepInfo) || (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopAutoListDepInfo))
			{
				m_offsetLimitRelStopAuto.Value = offsetLimitRelStopAutoArray[offsetSel];
			}
			else if ((_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopDepInfo) || (_dependencyResolver.Instigator is BasicPSDOffsetLimitRelStopListDepInfo))
			{
				// A manual stop edit, either for the current offset or through the whole list,
				// turns auto off.
				m_offsetLimitRelStopAuto.Value = false;
			}
		}
	}
}

/*
 * Maintains the per-offset absolute-stop limit list and ties each entry to its start limit while
 * that offset's auto flag is set. Adjust copies the start, stop and auto-flag lists and then
 * branches on the resolver's Instigator. Turning auto on copies the selected start entry into the
 * stop slot. A start edit is copied across only when the selected offset's flag is set. A manual
 * stop edit is written straight in. A change to the start list or the flag list re-copies start
 * into stop for every flagged offset. When no branch matches, nothing is written.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetLimitAbsStopListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetLimitAbsStopAutoDepInfo),
			typeof(BasicPSDOffsetLimitAbsStartDepInfo),
			typeof(BasicPSDOffsetLimitAbsStopDepInfo),
			typeof(BasicPSDOffsetLimitAbsStartListDepInfo),
			typeof(BasicPSDOffsetLimitAbsStopAutoListDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IBooleanParameter m_offsetLimitAbsStopAuto;
		IAmplitudeParameter m_offsetLimitAbsStart;
		IAmplitudeParameter m_offsetLimitAbsStop;
		IListParameter m_offsetLimitAbsStopAutoList;
		IListParameter m_offsetLimitAbsStartList;
		IListParameter m_offsetLimitAbsStopList;

		bool[] offsetLimitAbsStopAutoArray;
		double[] offsetLimitAbsStartArray;
		double[] offsetLimitAbsStopArray;

		public BasicPSDOffsetLimitAbsStopListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop List"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetLimitAbsStopAuto = (_data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Abs Stop Auto"));
			m_offsetLimitAbsStart = (_data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Start"));
			m_offsetLimitAbsStop = (_data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Stop"));
			m_offsetLimitAbsStartList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Start List"));
			m_offsetLimitAbsStopList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop List"));
			m_offsetLimitAbsStopAutoList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop Auto List"));
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;
			
			offsetLimitAbsStartArray = (double[])m_offsetLimitAbsStartList.Value.ToArray();
			offsetLimitAbsStopArray = (double[])m_offsetLimitAbsStopList.Value.ToArray();
			offsetLimitAbsStopAutoArray = (bool[])m_offsetLimitAbsStopAutoList.Value.ToArray();
			
			if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopAutoDepInfo)
			{
				// Turning auto off leaves the stored stop value as it was; only turning it on
				// pulls in the start value. For example, start list [-20,-25,...] with selection 1
				// sets stop[1] to -25.
				if (m_offsetLimitAbsStopAuto.Value)
				{
					offsetLimitAbsStopArray[offsetSel] = offsetLimitAbsStartArray[offsetSel];
					m_offsetLimitAbsStopList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStopArray);
				}
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStartDepInfo)
			{
				// Reads the selected offset's flag from the flag list, not from the single auto
				// parameter, and takes the new start from the single start parameter rather than
				// from the start-list copy.
				if (offsetLimitAbsStopAutoArray[offsetSel])
				{
					offsetLimitAbsStopArray[offsetSel] = m_offsetLimitAbsStart.Value;
					m_offsetLimitAbsStopList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStopArray);
				}
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopDepInfo)
			{
				offsetLimitAbsStopArray[offsetSel] = m_offsetLimitAbsStop.Value;
				m_offsetLimitAbsStopList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStopArray);
			}
			else if ((_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopAutoListDepInfo) || (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStartListDepInfo))
			{
				// Walks indices 0 to 5, so all three lists need at least six entries; offsets
				// whose flag is not set keep their stop values.
				for (int i = 0; i < 6; i++)
				{
					if (offsetLimitAbsStopAutoArray[i])
					{
						offsetLimitAbsStopArray[i] = offsetLimitAbsStartArray[i];
					}
				}
				m_offsetLimitAbsStopList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStopArray);
			}
		}
	}
}

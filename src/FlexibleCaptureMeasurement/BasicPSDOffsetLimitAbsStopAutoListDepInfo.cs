/*
 * Maintains the per-offset list of absolute-stop auto flags. Adjust copies the flag list and then
 * chooses its action from the resolver's Instigator. A manual stop edit clears the selected
 * offset's flag, an edit of the single auto flag copies it into the selected slot, and a change to
 * the whole stop list clears every flag. Each of these branches writes the full flag list back;
 * with any other instigator nothing is written.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
using System;
using global::Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

	internal class BasicPSDOffsetLimitAbsStopAutoListDepInfo : DataObjDepInfo
	{
		static readonly Type[] sups = new Type[]
		{
			typeof(BasicPSDOffsetLimitAbsStopDepInfo),
			typeof(BasicPSDOffsetLimitAbsStopAutoDepInfo),
			typeof(BasicPSDOffsetLimitAbsStopListDepInfo),
		};

		IEnumParameter m_offsetSelection;
		IAmplitudeParameter m_offsetLimitAbsStop;
		IBooleanParameter m_offsetLimitAbsStopAuto;
		IListParameter m_offsetLimitAbsStopList;
		IListParameter m_offsetLimitAbsStopAutoList;

		bool[] offsetLimitAbsStopAutoArray;
		double[] offsetLimitAbsStopArray;

		public BasicPSDOffsetLimitAbsStopAutoListDepInfo(IDataDictionary data)
			: base(data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop Auto List"), data, sups)
		{
			m_offsetSelection = (_data.SafeGet<IEnumParameter>("Basic PSD Offset Selection"));
			m_offsetLimitAbsStop = (_data.SafeGet<IAmplitudeParameter>("Basic PSD Offset Limit Abs Stop"));
			m_offsetLimitAbsStopAuto = (_data.SafeGet<IBooleanParameter>("Basic PSD Offset Limit Abs Stop Auto"));
			m_offsetLimitAbsStopList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop List"));
			m_offsetLimitAbsStopAutoList = (_data.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop Auto List"));
		}

		public override void Adjust()
		{
			base.Adjust();
			int offsetSel = (int)m_offsetSelection.Value;

			offsetLimitAbsStopAutoArray = (bool[])m_offsetLimitAbsStopAutoList.Value.ToArray();
			offsetLimitAbsStopArray = (double[])m_offsetLimitAbsStopList.Value.ToArray();

			// A manual stop value for the selected offset turns only that offset's auto flag off;
			// the other offsets keep their flags.
			if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopDepInfo)
			{
				offsetLimitAbsStopAutoArray[offsetSel] = false;
				m_offsetLimitAbsStopAutoList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStopAutoArray);
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopAutoDepInfo)
			{
				offsetLimitAbsStopAutoArray[offsetSel] = m_offsetLimitAbsStopAuto.Value;
				m_offsetLimitAbsStopAutoList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStopAutoArray);
			}
			else if (_dependencyResolver.Instigator is BasicPSDOffsetLimitAbsStopListDepInfo)
			{
				// Replacing the stop list clears the flags at indices 0 to 5. The flag list must
				// therefore hold at least six entries, or the loop throws
				// IndexOutOfRangeException.
				for (int i = 0; i < 6; i++)
				{
					offsetLimitAbsStopAutoArray[i] = false;
				}
				m_offsetLimitAbsStopAutoList.Value = new Keysight.Ccl.Api.UI.ListValue(offsetLimitAbsStopAutoArray);
			}
		}
	}
}

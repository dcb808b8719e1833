/*
 * Sets the "SlowIQStatus" enum from the sequence analyzer operation mode whenever that mode
 * changes.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using BriroDor.Types;
	using global::Common.DR;
	using System;

	internal class SlowIQStatusDepInfo : DataObjDepInfo
	{
		private Keysight.SA.Data.IEnumParameter m_SeqAnOpMode;

		public SlowIQStatusDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("SlowIQStatus"), data, new Type[] { typeof(SeqAnalyzerOpModeDepInfo) })
		{
			m_SeqAnOpMode = data.SafeGet<Keysight.SA.Data.IEnumParameter>("SeqAnalyzerOpMode");
		}

		public override void Adjust()
		{
			// SLOWIQ mode marks the status PENDING and any other mode marks it DONE. The value is
			// written before base.Adjust passes the change on.
			if (m_SeqAnOpMode.Value == ListSequencerOperationMode.SLOWIQ)
			{
				this._externalObj.Value = FlexCapEnums.FlexCapSlowIQStatus.PENDING;
			}
			else
			{
				this._externalObj.Value = FlexCapEnums.FlexCapSlowIQStatus.DONE;
			}

			base.Adjust();
		}
	}
}

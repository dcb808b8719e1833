/*
 * Adds dependency objects for the continuous-mode boolean and for trigger outputs 1 and 3. Each
 * trigger class lists a system trigger-output dependency as its superior. On each Adjust it reads
 * the Trig1Out or Trig3Out enum and posts a settings-conflict warning through the instrument
 * message service when the mode is neither Hardware nor None.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{

	internal class AppContinuousModDepInfo : global::Common.DR.DataObjDepInfo
	{
		public AppContinuousModDepInfo(IDataDictionary data)
			: base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Continuous Mode"), data)
		{
		}
	}

	internal class SeqAnTrig1OutDepInfo : DependencyInfo
	{
		private Keysight.SA.Data.IEnumParameter m_TrigOutParam;
		static private Type[] sups = { typeof(SystemTrig1OutDepInfo) };

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dict"></param>
		public SeqAnTrig1OutDepInfo(IDataDictionary dict)
			: base(sups)
		{
			m_TrigOutParam = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("Trig1Out");
			// Debug-only check that the dictionary lookup returned a parameter.
			AssertUtil.DebugAssert("SeqAnTrig1OutDepInfo", m_TrigOutParam != null);

		}

		public override void Adjust()
		{
			base.Adjust();
			TrigOutMode trigOutMode = (TrigOutMode)m_TrigOutParam.Value;
			// Only Hardware and None pass silently. Any other mode posts the warning, and the
			// parameter value itself is left unchanged.
			if (trigOutMode != TrigOutMode.Hardware && trigOutMode != TrigOutMode.None)
			{
				IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
				service.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Trig 1 output ignored");

			}
		}
	}


	internal class SeqAnTrig3OutDepInfo : DependencyInfo
	{
		private Keysight.SA.Data.IEnumParameter m_TrigOut3Param;
		static private Type[] sups = { typeof(SystemTrig3OutDepInfo) };

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dict"></param>
		public SeqAnTrig3OutDepInfo(IDataDictionary dict)
			: base(sups)
		{
			m_TrigOut3Param = dict.SafeGet<Keysight.SA.Data.IEnumParameter>("Trig3Out");
			// Debug-only check that the "Trig3Out" lookup succeeded.
			AssertUtil.DebugAssert("SeqAnTrig3OutDepInfo", m_TrigOut3Param != null);

		}

		public override void Adjust()
		{
			base.Adjust();
			TrigOutMode trigOutMode = (TrigOutMode)m_TrigOut3Param.Value;
			// Same rule as trigger 1, with its own warning text.
			if (trigOutMode != TrigOutMode.Hardware && trigOutMode != TrigOutMode.None)
			{
				IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
				service.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "Trig 3 output ignored");

			}
		}
	}
}

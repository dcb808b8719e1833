/*
 * Dependency objects for the numbered rear-panel trigger outputs and their polarities. Each
 * output-mode object for outputs 2, 3 and 4 names the source-tracking-enabled object as its
 * superior. On adjust, after the base step, it forces its output to Trigger when tracking is on,
 * the source is not internal, and the source trigger type selects that output. When the dictionary
 * has no tracking parameter, the forcing is skipped. The polarity objects only bind their
 * dictionary entries.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class Trig2OutDepInfo : global::Common.DR.DataObjDepInfo
	{
		/// <summary>
		/// The tracking-enabled object is the superior, so a change in tracking state can lead back
		/// into this Adjust.
		/// </summary>
		private static System.Type[] m_sups = new System.Type[] { typeof(EscTrackingEnabledDepInfo) };
		private IBooleanParameter m_escTrackingEnabled;
		private IEnumParameter m_escTrigger;
		public Trig2OutDepInfo(IDataDictionary dict) : base(dict["Trig2Out"], dict, m_sups, null)
		{
			// Tracking-enabled may be absent (null), which turns the forcing off. The source
			// trigger type is fetched with SafeGet instead.
			m_escTrackingEnabled = dict.SafeGetIfExists<IBooleanParameter>("SourceTrackingEnabled");
			m_escTrigger = dict.SafeGet<IEnumParameter>("SourceTriggerType");
		}
		public override void Adjust()
		{
			// The base adjustment runs first, so the forced Trigger value replaces whatever it
			// produced.
			base.Adjust();
			if (m_escTrackingEnabled == null)
				return;
			// Example: tracking on, external source, trigger type SourceTrigOut2 gives Trig2Out =
			// Trigger. With trigger type SourceTrigOut3, Trig2Out is left alone, and
			// Trig3OutDepInfo forces its own output instead.
			if (m_escTrackingEnabled.Value.Equals(true) && !Application.EscUtils.InternalSource() &&
				m_escTrigger.Value.Equals(ExternalSourceTrigger.SourceTrigOut2))
				_externalObj.Value = TrigOutMode.Trigger;
		}
	}

	public class TrigOutPolarityDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public TrigOutPolarityDepInfo(IDataDictionary dict)
			: base(dict["Trig1OutPolarity"], dict, m_sups, null)
		{ }
	}
	public class Trig2OutPolarityDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public Trig2OutPolarityDepInfo(IDataDictionary dict)
			: base(dict["Trig2OutPolarity"], dict, m_sups, null)
		{ }
	}

	public class Trig3OutDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[] { typeof(EscTrackingEnabledDepInfo) };
		private IBooleanParameter m_escTrackingEnabled;
		private IEnumParameter m_escTrigger;
		public Trig3OutDepInfo(IDataDictionary dict) : base(dict["Trig3Out"], dict, m_sups, null)
		{
			// Same lookups as Trig2OutDepInfo. A missing tracking parameter disables the forcing
			// for this output.
			m_escTrackingEnabled = dict.SafeGetIfExists<IBooleanParameter>("SourceTrackingEnabled");
			m_escTrigger = dict.SafeGet<IEnumParameter>("SourceTriggerType");
		}
		public override void Adjust()
		{
			base.Adjust();
			if (m_escTrackingEnabled == null)
				return;
			// Forcing happens only when the source trigger type names output 3.
			if (m_escTrackingEnabled.Value.Equals(true) && !Application.EscUtils.InternalSource() &&
				m_escTrigger.Value.Equals(ExternalSourceTrigger.SourceTrigOut3))
				_externalObj.Value = TrigOutMode.Trigger;
		}
	}

	/// <summary>
	/// Same forcing rule as the other outputs, keyed on SourceTrigOut4 and bound to the
	/// "Trig4Out" entry of the dictionary.
	/// </summary>
	public class Trig4OutDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[] { typeof(EscTrackingEnabledDepInfo) };
		private IBooleanParameter m_escTrackingEnabled;
		private IEnumParameter m_escTrigger;
		public Trig4OutDepInfo(IDataDictionary dict) : base(dict["Trig4Out"], dict, m_sups, null)
		{
			m_escTrackingEnabled = dict.SafeGetIfExists<IBooleanParameter>("SourceTrackingEnabled");
			m_escTrigger = dict.SafeGet<IEnumParameter>("SourceTriggerType");
		}
		public override void Adjust()
		{
			base.Adjust();
			if (m_escTrackingEnabled == null)
				return;
			if (m_escTrackingEnabled.Value.Equals(true) && !Application.EscUtils.InternalSource() &&
				m_escTrigger.Value.Equals(ExternalSourceTrigger.SourceTrigOut4))
				_externalObj.Value = TrigOutMode.Trigger;
		}
	}

	public class Trig3OutPolarityDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public Trig3OutPolarityDepInfo(IDataDictionary dict)
			: base(dict["Trig3OutPolarity"], dict, m_sups, null)
		{ }
	}
	public class Trig4OutPolarityDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[0];
		public Trig4OutPolarityDepInfo(IDataDictionary dict)
			: base(dict["Trig4OutPolarity"], dict, m_sups, null)
		{ }
	}
}

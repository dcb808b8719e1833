/*
 * Forces the boolean Modulation Scheme entry to true when HSDPA/8PSK is off, or when the analysis
 * time slot is DwPTS or UpPTS; in every other case the value is left as it is. Adjust and
 * FirstChange apply the same two checks. The superior list names the HSDPA/8PSK and analysis time
 * slot dep info types.
 */
using System;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	/// <summary>
	/// TDSCDMA ModScheme dependency info.
	/// </summary>
	public class TdscdmaModSchemeDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static Type[] m_superiors =
			new Type[] { typeof(TdscdmaHsdpa8pskDepInfo), typeof(TdscdmaAnalysisTimeSlotDepInfo) };

		private Keysight.SA.Data.IBooleanParameter m_hsdpa8psk = null;
		private Keysight.SA.Data.IBooleanParameter m_modScheme = null;
		private Keysight.SA.Data.IEnumParameter m_analysisTs = null;

		/// <summary>
		/// TdscdmaModSchemeDepInfo
		/// </summary>
		/// <param name="info">The info.</param>
		public TdscdmaModSchemeDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
			: base(info["Modulation Scheme"], info, m_superiors)
		{
            m_hsdpa8psk = info["HSDPA/8PSK"] as Keysight.SA.Data.IBooleanParameter;
            m_modScheme = info["Modulation Scheme"] as Keysight.SA.Data.IBooleanParameter;
            m_analysisTs = (Keysight.SA.Data.IEnumParameter)info["Analysis TimeSlot"];
		}

		/// <summary>
		/// Adjust.
		/// </summary>
		public override void Adjust()
		{
			if (!m_hsdpa8psk.Value)
			{
				m_modScheme.Value = true;
                return;
			}

			// Example: 8PSK on with TS2 passes both checks and changes nothing, while 8PSK on with
			// UpPTS sets the scheme to true.
			if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS
                || (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
			{
				m_modScheme.Value = true;
                return;
			}

		}

		/// <summary>
		/// First change.
		/// </summary>
		public override void FirstChange()
		{
			if (!m_hsdpa8psk.Value)
			{
				m_modScheme.Value = true;
                return;
			}

			if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS
				|| (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisTs.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
			{
				m_modScheme.Value = true;
                return;
			}
		}
	}
}

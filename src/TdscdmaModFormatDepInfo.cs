/*
 * Keeps the single Mod Format value and the per-channel Mod Format Array in step with the
 * HSDPA/8PSK flag. Adjust and FirstChange both run the same step after their base call. With the
 * flag off, Mod Format and every array element are forced to Auto. With it on, Mod Format is
 * copied into the array element for the current code channel.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	/// <summary>
	/// TDSCDMA ModFormat dependency info.
	/// </summary>
	public class TdscdmaModFormatDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static Type[] m_superiors =
			new Type[] { typeof(TdscdmaHsdpa8pskDepInfo) };

		private Keysight.SA.Data.IBooleanParameter m_hsdpa8psk = null;
		private Keysight.SA.Data.IEnumParameter m_modFormat = null;
		private Keysight.SA.Data.IEnumParameterArray m_modFormatArray = null;
		private Keysight.SA.Data.IIntParameter m_spreadCodeLength = null;
		private Keysight.SA.Data.IIntParameter m_codeChannel = null;

		/// <summary>
		/// TdscdmaModFormatDepInfo
		/// </summary>
		/// <param name="info">The info.</param>
		public TdscdmaModFormatDepInfo(BriroDor.InstInterfaces.IDataDictionary info)
			: base(info["Mod Format"], info, m_superiors)
		{
			m_hsdpa8psk = (Keysight.SA.Data.IBooleanParameter)info["HSDPA/8PSK"];
			m_modFormat = (Keysight.SA.Data.IEnumParameter)info["Mod Format"];
			m_modFormatArray = (Keysight.SA.Data.IEnumParameterArray)info["Mod Format Array"];
			m_spreadCodeLength = info["Spread Code Length"] as Keysight.SA.Data.IIntParameter;
            m_codeChannel = info["Code Channel"] as Keysight.SA.Data.IIntParameter;
		}

		/// <summary>
		/// Adjust.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			DoDepInfo();
		}

		/// <summary>
		/// First change.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			DoDepInfo();
		}

        private void DoDepInfo()
        {
            int i, size;

			// Returns after resetting, so no array index is computed while the flag is off.
			if (!m_hsdpa8psk.Value)
			{
				m_modFormat.Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;

				size = m_modFormatArray.Size;
				for (i = 0; i < size; i++)
				{
                    m_modFormatArray[i].Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;
                }
                return;
			}

			// The flat index comes from spread code length and code channel through the
			// midamble-shift lookup; the element is overwritten, never read back here.
			int index = TdscdmaMidambleShiftDepInfo.GetArrayIndex(m_spreadCodeLength.Value, m_codeChannel.Value);
			m_modFormatArray[index].Value = m_modFormat.Value;
		}
	}
}

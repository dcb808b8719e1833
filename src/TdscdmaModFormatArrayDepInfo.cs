using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{
	/// <summary>
	/// TDSCDMA ModFormatArray dependency info.
	/// </summary>
	public class TdscdmaModFormatArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
		/// <summary>
		/// Only HSDPA/8PSK is a superior; Mod Format is written back from the array and must not
		/// drive it, or the two would feed each other.
		/// </summary>
		private static Type[] m_superiors =
			new Type[] { typeof(TdscdmaHsdpa8pskDepInfo) };

		private Keysight.SA.Data.IBooleanParameter m_hsdpa8psk = null;
		private Keysight.SA.Data.IEnumParameter m_modFormat = null;
		private Keysight.SA.Data.IEnumParameterArray m_modFormatArray = null;
		private Keysight.SA.Data.IIntParameter m_spreadCodeLength = null;
        private Keysight.SA.Data.IIntParameter m_codeChannel = null;

		/// <summary>
		/// TdscdmaModFormatArrayDepInfo
		/// </summary>
		/// <param name="modFormatArray">The mod format spread code length list.</param>
		/// <param name="info">The info.</param>
		public TdscdmaModFormatArrayDepInfo(Keysight.SA.Data.IEnumParameterArray modFormatArray, 
			                                BriroDor.InstInterfaces.IDataDictionary info)
			: base(modFormatArray, info, m_superiors)
		{
			m_hsdpa8psk = (Keysight.SA.Data.IBooleanParameter)info["HSDPA/8PSK"];
			m_modFormat = (Keysight.SA.Data.IEnumParameter)info["Mod Format"];
			m_modFormatArray = modFormatArray;
			m_spreadCodeLength = info["Spread Code Length"] as Keysight.SA.Data.IIntParameter;
            m_codeChannel = info["Code Channel"] as Keysight.SA.Data.IIntParameter;
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
            DoDepInfo();
		}

		/// <summary>
		/// ElementFirstChanged
		/// </summary>
		/// <param name="indexThatChanged"></param>
		public override void ElementFirstChanged(int indexThatChanged)
		{
            // Runs the base handling first, then mirrors the changed element into Mod Format.
            base.ElementFirstChanged(indexThatChanged);

			// With HSDPA/8PSK off, an edit to any element is discarded and the whole array goes
			// back to Auto.
			if (!m_hsdpa8psk.Value)
			{
				m_modFormat.Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;

				int size = m_modFormatArray.Size;
				for (int i = 0; i < size; i++)
				{
					m_modFormatArray[i].Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;
                }
                return;
            }

			// Only an edit to the element of the currently selected code channel is copied into
			// Mod Format; edits to other channels are stored without touching it.
			// The current code channel maps through the same spread-code-length lookup as the
			// forward direction, giving the flat array index to compare against.
			int index = TdscdmaMidambleShiftDepInfo.GetArrayIndex(m_spreadCodeLength.Value, m_codeChannel.Value);
			if (index == indexThatChanged)
			{
				m_modFormat.Value = m_modFormatArray[indexThatChanged].Value;
			}			
		}

        /// <summary>
        /// Unlike the Mod Format object, this does nothing when HSDPA/8PSK is on, so array values
        /// stay as they are.
        /// </summary>
        private void DoDepInfo()
        {
			if (!m_hsdpa8psk.Value)
			{
				m_modFormat.Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;
				int size = m_modFormatArray.Size;
				for (int i = 0; i < size; i++)
				{
					m_modFormatArray[i].Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;
                }                
            }
        }
	}
}

/*
 * Couples the final-measurement phase, PE and high-pass settings to the selected LISN type.
 * FirstChange and Adjust both run DoLisnSettingsCoupling, which enables the whole group and then
 * clears and locks what the chosen type does not use. Values are defaulted only when none of a
 * group is set. SynchWithAUXIOControl is a static helper that forwards the dictionary's type and
 * high-pass flag to LISNTypeDepInfo.SetLISNValue.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Agilent.Physics;

namespace BriroDor.Measurements.FrequencyScan
{
    public class FreqScanLISNTypeDepInfo : DataObjDepInfo
    {
        #region Constructors

        private IEnumParameter m_lisnType;
        private IBooleanParameter m_finalPEGRO;
        private IBooleanParameter m_finalPEFLO;
        private IBooleanParameter m_finalHighPassFilterMode;
        private IBooleanParameter m_finalPhaseN;
        private IBooleanParameter m_finalPhaseL1;
        private IBooleanParameter m_finalPhaseL2;
        private IBooleanParameter m_finalPhaseL3;

        private static string[] _superior = new string[] { typeof(PresetEventDepInfo).Name };

        public FreqScanLISNTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("LISNType"), data, _superior, typeof(FreqScanLISNTypeDepInfo).Name)
        {
            m_lisnType = data.SafeGet<IEnumParameter>("LISNType");
            m_finalPEGRO = data.SafeGet<IBooleanParameter>(NameStrings.FinalPEGRO);
            m_finalPEFLO = data.SafeGet<IBooleanParameter>(NameStrings.FinalPEFLO);
            m_finalPhaseN = data.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseN);
            m_finalPhaseL1 = data.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL1);
            m_finalPhaseL2 = data.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL2);
            m_finalPhaseL3 = data.SafeGet<IBooleanParameter>(NameStrings.FinalPhaseL3);
            m_finalHighPassFilterMode =data.SafeGet<IBooleanParameter>(NameStrings.FinalHighPassFilterMode);
        }
        #endregion

		#region DataObjDepInfo Override
        public override void FirstChange()
        {
            DoLisnSettingsCoupling();
        }

        public override void Adjust()
        {
			DoLisnSettingsCoupling();
        }
		#endregion

		#region Public Function
		public void DoLisnSettingsCoupling()
		{
			LISNType type = (LISNType)m_lisnType.Value;
			switch (type)
			{
				// 50uH and 5uH share one branch: only the high-pass mode is forced off and locked,
				// and PE_GRO is defaulted if neither PE option is set.
				case LISNType.LISN50uH:
				case LISNType.LISN5uH:
					// Enabling everything first lets the next call re-disable just the settings
					// this type lacks; reversing the two calls would leave them enabled.
					SetAllSettingsEnabled(true);
					TurnOffEshDisabledSettings();
					InitEshValIfNeeded();
					break;

				// LISN50uHBy4 keeps N and L1 only: L2, L3 and both PE options are cleared and
				// locked, and N is defaulted if neither N nor L1 is on.
				case LISNType.LISN50uHBy4:
					SetAllSettingsEnabled(true);
                    TurnOffEnvDisabledSettings();
					InitEnvValIfNeeded();
					break;

				// Any other type only disables the settings; their values are left unchanged.
				default:
					SetAllSettingsEnabled(false);
					break;
			}
		}
		#endregion

		#region Private Function
		private void SetAllSettingsEnabled(bool enabled)
		{
            m_finalPhaseN.Enabled = enabled;
            m_finalPhaseL1.Enabled = enabled;
            m_finalPhaseL2.Enabled = enabled;
            m_finalPhaseL3.Enabled = enabled;
            m_finalHighPassFilterMode.Enabled = enabled;
            m_finalPEGRO.Enabled = enabled;
            m_finalPEFLO.Enabled = enabled;
		}
        /// <summary>
        /// Ensures at least one PE option is on; if PE_FLO is already set nothing changes.
        /// </summary>
        private void InitEshValIfNeeded()
        {
            if (!m_finalPEGRO.Value && !m_finalPEFLO.Value)
            {
                // Both false, set PE_GRO true
                m_finalPEGRO.Value = true;
            }
        }

        /// <summary>
        /// Turns N on only when neither N nor L1 is set, so an existing L1-only selection is kept.
        /// </summary>
        private void InitEnvValIfNeeded()
        {
            if (!m_finalPhaseN.Value && !m_finalPhaseL1.Value)
            {
                m_finalPhaseN.Value = true;
            }
        }

		private void TurnOffEshDisabledSettings()
		{
			this.m_finalHighPassFilterMode.Value = false;
            this.m_finalHighPassFilterMode.Enabled = false;
		}

		private void TurnOffEnvDisabledSettings()
		{
            m_finalPhaseL2.Value = false;
            m_finalPhaseL2.Enabled = false;
            m_finalPhaseL3.Value = false;
            m_finalPhaseL3.Enabled = false;
            m_finalPEGRO.Value = false;
            m_finalPEGRO.Enabled = false;
            m_finalPEFLO.Value = false;
            m_finalPEFLO.Enabled = false;
		}

		/// <summary>
		/// Static, so it works on any dictionary without an instance; it reads the current type and
		/// high-pass flag and passes them on with the given port line and PE earth.
		/// </summary>
		public static void SynchWithAUXIOControl(IDataDictionary data, UserPortLine userPort, LISNPEarth lisnPearth)
		{
			IEnumParameter lisnType = data.SafeGet<IEnumParameter>("LISNType");
			IBooleanParameter finalHighPassFilterMode = data.SafeGet<IBooleanParameter>(NameStrings.FinalHighPassFilterMode);

			LISNType type = (LISNType)lisnType.Value;
			LISNTypeDepInfo.SetLISNValue(data, type, userPort, lisnPearth, finalHighPassFilterMode.Value);
		}
		#endregion
    }
}

/*
 * Keeps the WLAN MIMO type consistent with the radio standard and with multi-chassis support.
 * FirstChange checks a new value in turn against each rule; on a violation it restores the
 * previous value and posts a settings-conflict error. Adjust depends on the radio-standard
 * dependency as its only superior. When the standard is not a two-80 one, it silently replaces
 * Siso80p80 with Mimo2x2.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Common.DR;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Measurements.WlanEvm;

namespace BriroDor.Measurements.WlanEvmMimo
{
    public class WlanMimoTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The radio-standard dependency is the only superior, since the radio standard is the
        /// setting this parameter is checked against.
        /// </summary>
        private static Type[] sups = new Type[] { typeof(WlanMimoRadioStdDepInfo) };
        private IEnumParameter m_radioStd;
        private IEnumParameter m_mimoType;

        public WlanMimoTypeDepInfo(IDataDictionary data)
                : base(data.SafeGet<IEnumParameter>(NameStrings.MimoType), sups)
        {
            m_radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_mimoType = data.SafeGet<IEnumParameter>(NameStrings.MimoType);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Siso80p80 is accepted only under a two-80 standard.
            if ( !Utilities.IsTwo80(m_radioStd))
            {
                if ((WlanMimoType)m_mimoType.Value == WlanMimoType.Siso80p80)
                {
                    m_mimoType.Value = m_mimoType.PreviousValue;
                    IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
                    ims.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Siso80p80 is not supported in current radiostand!");
                }
            }
            // LongGeneratorMIMO and rF4x4 each need multi-chassis synchronization support; without
            // it the previous type is restored with a not-licensed error.
            if ((WlanMimoType)m_mimoType.Value == WlanMimoType.LongGeneratorMIMO && (!IoUtils.SyncMultipleChassisSupported))
            {
                m_mimoType.Value = m_mimoType.PreviousValue;
                IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
                ims.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Selected MIMO type is not licensed");
            }
            if ((WlanMimoType)m_mimoType.Value == WlanMimoType.rF4x4 && (!IoUtils.SyncMultipleChassisSupported))
            {
                m_mimoType.Value = m_mimoType.PreviousValue;
                IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
                ims.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Selected MIMO type is not licensed");
            }
            
            // Under a two-80 standard only Mimo2x2, Siso80p80 and Mimo4x4 are allowed. The checks
            // run in sequence, so this one sees any value already restored by an earlier check.
            if (Utilities.IsTwo80(m_radioStd))
            {
                if ((WlanMimoType)m_mimoType.Value != WlanMimoType.Mimo2x2 && (WlanMimoType)m_mimoType.Value != WlanMimoType.Siso80p80 && (WlanMimoType)m_mimoType.Value != WlanMimoType.Mimo4x4)
                {
                    m_mimoType.Value = m_mimoType.PreviousValue;
                    IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
                    ims.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Selected MIMO type is not supported in current radiostand!");
                }
            }
           
        }

        public override void Adjust()
        {
            base.Adjust();
            if (!Utilities.IsTwo80(m_radioStd))
            {
                if ((WlanMimoType)m_mimoType.Value == WlanMimoType.Siso80p80)
                {
                    // Unlike FirstChange, no error is posted here, and the fallback is Mimo2x2
                    // rather than the previous value. So a non-two-80 standard never keeps
                    // Siso80p80.
                    m_mimoType.Value = WlanMimoType.Mimo2x2;
                }
            }
        }

    }
}

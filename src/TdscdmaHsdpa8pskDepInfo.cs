/*
 * Keeps the HSDPA/8PSK switch and the modulation settings in line with a platform license flag.
 * FirstChange and Adjust both run the base step and then the same check. Without the license, the
 * switch is forced off. Whenever the switch is off, the modulation scheme is set true, and the mod
 * format and every Mod Format Array entry are reset to Auto.
 */
using System;
using System.Collections;

using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class TdscdmaHsdpa8pskDepInfo : DataObjDepInfo
    {
        public TdscdmaHsdpa8pskDepInfo(IDataDictionary info)
            : base(info["HSDPA/8PSK"], info, new Type[] { })
        {
            m_hsdpa8psk = info["HSDPA/8PSK"] as IBooleanParameter;
            m_modScheme = info["Modulation Scheme"] as IBooleanParameter;
            m_modFormat = info["Mod Format"] as IEnumParameter;
            m_modFormatArray = info["Mod Format Array"] as IEnumParameterArray;

            // Direct cast, so the PlatformDatabase entry must be a Hashtable or construction
            // throws.
            m_platform = (Hashtable)info["PlatformDatabase"];
        }

        public override void FirstChange()
        {
            base.FirstChange();
            DoDepInfo();
        }

        public override void Adjust()
        {
            base.Adjust();
            DoDepInfo();
        }

        private void DoDepInfo()
        {
            // The HSDPA8PSKLicense key must be present and hold a boxed bool; a missing key gives
            // null, and unboxing null throws.
            bool hsdpa8PSKLicense = (bool)m_platform["HSDPA8PSKLicense"];
            // Option license testing
            if (hsdpa8PSKLicense == false)
            {
                // Set to firmware default value
                this.m_hsdpa8psk.Value = false;
            }

            // Tested after the license override, so an unlicensed platform always goes on to the
            // reset below.
            if (m_hsdpa8psk.Value == false)
            {
                this.m_modScheme.Value = true;
                this.m_modFormat.Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;
                int count = this.m_modFormatArray.Size;
                for (int i = 0; i < count; i++)
                {
                    this.m_modFormatArray[i].Value = StateFactoryTdscdmaModeSetup.EnumModFormat.Auto;    
                }
            }
        }

        private IBooleanParameter m_hsdpa8psk;
        private IBooleanParameter m_modScheme;
        private IEnumParameter m_modFormat;
        private IEnumParameterArray m_modFormatArray;

        private Hashtable m_platform;
    }
}

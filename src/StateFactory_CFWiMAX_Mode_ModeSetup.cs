/*
 * Defines mode-setup parameters: a center frequency, two boolean enables, a preset-profile
 * bandwidth list and a double spanning the same bandwidth range. The constructor runs
 * doInitialization once. That method reads the platform table stored under PlatformDatabase in the
 * shared dictionary and sets the center-frequency limits and the enabled profiles from it. The
 * center frequency is reused from the dictionary when present, while the other four parameters are
 * always new objects. ConfigAfterPreset reads the same table again and disables, on the members
 * that already exist, the profiles above what the maximum information bandwidth allows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class StateFactory_CFWiMAX_Mode_ModeSetup : StateFactoryBase
    {
        #region Public Classes

        /// <summary>
        /// Holds the SCPI paths used by this factory; PresetProfile concatenates to
        /// [:SENSe]:RADio:STANdard:W16D:PROFile.
        /// </summary>
        [System.ComponentModel.DesignerCategory("")]
        public class ScpiStrings
        {
            /// <summary>
            /// Optional SENSe node prefixed to each command path.
            /// </summary>
            const string nodeSense = "[:SENSe]";

            // 802.16 IQ gen commands
            public const string PresetProfile = nodeSense + ":RADio:STANdard:W16D:PROFile";
        }

        // Dictionary Names
        [System.ComponentModel.DesignerCategory("")]
        public class NameStrings_CFWiMAX_Mode_ModeSetup
        {
            /// <summary>
            /// Keys assigned to the parameters below; the string value, not the constant's name, is
            /// the key, so the preset profile is stored under CFWiMAX_Mode_Preset_Profile, with an
            /// underscore the constant name lacks.
            /// </summary>
            public const string CFWiMAX_Mode_ModeSetup = "CFWiMAX_Mode_ModeSetup";
            public const string CFWiMAX_Mode_PresetProfile = "CFWiMAX_Mode_Preset_Profile";
            public const string CFWiMAX_Mode_PresetProfile_Double = "CFWiMAX_Mode_PresetProfile_double";
            public const string CFWiMAX_Mode_TxOutputSpecOn = "CFWiMAX_Mode_TxOutputSpecOn";
            public const string CFWiMAX_Mode_ModAccuracyOn = "CFWiMAX_Mode_ModAccuracyOn";
        };


        #endregion
        #region Private Members

        /// <summary>
        /// Dictionary passed to the constructor; doInitialization reads PlatformDatabase and Center
        /// Frequency from it.
        /// </summary>
        IDataDictionary m_data;

        /// <summary>
        /// Bandwidth choice from 1.25 MHz to 28 MHz; which members are enabled depends on the
        /// platform's maximum information bandwidth.
        /// </summary>
        IEnumParameter m_PresetProfile;
        /// <summary>
        /// Numeric counterpart of the preset profile, whose limits match the first and last
        /// profiles, 1.25 MHz and 28 MHz.
        /// </summary>
        IDoubleParameter m_PresetProfileDouble;

        IBooleanParameter m_TxOutputSpecOn;
        IBooleanParameter m_ModAccuracyOn;

        /// <summary>
        /// Taken from the dictionary when present there, so the limits and default set in
        /// doInitialization overwrite those of a shared instance.
        /// </summary>
        private IFrequencyParameter m_centerFrequency;

        #endregion
        #region Constructor

        /// <summary>
        /// Passes the factory name to the base class, keeps the dictionary and builds every
        /// parameter right away.
        /// </summary>
        public StateFactory_CFWiMAX_Mode_ModeSetup(IDataDictionary data)
            : base("StateFactory_CFWiMAX_Mode_ModeSetup")
        {
            m_data = data;

            // All parameters exist once the constructor returns; ConfigAfterPreset depends on
            // m_PresetProfile having been filled here, since it looks members up rather than
            // adding them.
            doInitialization(m_data);
        }

        #endregion
        #region Define Parameters
        /// <summary>
        /// The platform table and maxInfoBw are read before any parameter is built, since both the
        /// frequency limits and the profile list depend on them.
        /// </summary>
        private void doInitialization(IDataDictionary data)
        {
            IDataDictionary myDict = data;
            // Platform capability table; its FreqMax, FreqMin and CFDefault entries are unboxed to
            // double below, so each must be stored as a boxed double or the cast throws.
            Hashtable ht = (Hashtable)myDict["PlatformDatabase"];

            // Maximum information bandwidth; it decides whether the profiles from 11 MHz up are
            // added as enabled.
            var maxInfoBw = InfoBwUtils.GetMaxInfoBW(ht);

            //
            // C E N T E R   F R E Q U E N C Y  V A L U E
            //
            if (myDict.Contains("Center Frequency"))
            {
                // The entry must be an IFrequencyParameter, since as yields null for any other
                // type and the assignments that follow would then fail.
                m_centerFrequency = myDict["Center Frequency"] as IFrequencyParameter;
            }
            else
            {
                m_centerFrequency = new FrequencyParameter();
                m_centerFrequency.Key = "Center Frequency";
            }
            m_centerFrequency.Accuracy = AccuracyFactory.Complex(11);
            m_centerFrequency.FormatString = "{0:A11}Hz";
            m_centerFrequency.DisplayName = "CH Freq";
            m_centerFrequency.FormattedValue = "10.000000000 GHz";
            // Limits sit 5 inside the platform range; for example FreqMax 3.6e9 and FreqMin 9e3
            // give a range of 9005 to 3599999995.
            m_centerFrequency.MaxValue = (double)ht["FreqMax"] - 5.0;
            m_centerFrequency.MinValue = (double)ht["FreqMin"] + 5.0;
            m_centerFrequency.DefaultValue = (double)ht["CFDefault"];
            m_centerFrequency.Value = m_centerFrequency.DefaultValue;

            //
            // TX OUTPUT Spectrim Det Mode
            //
            m_TxOutputSpecOn = new BooleanParameter();
            // Both enables start false and use save-recall type 22, like the preset profile.
            m_TxOutputSpecOn.DefaultValue = false;
            m_TxOutputSpecOn.DisplayName = "TX Output Spectrum Enable";
            m_TxOutputSpecOn.Key = NameStrings_CFWiMAX_Mode_ModeSetup.CFWiMAX_Mode_TxOutputSpecOn;
            m_TxOutputSpecOn.SaveRecallType = 22;
            m_TxOutputSpecOn.Value = m_TxOutputSpecOn.DefaultValue;

            m_ModAccuracyOn = new BooleanParameter();
            m_ModAccuracyOn.DefaultValue = false;
            m_ModAccuracyOn.DisplayName = "TX Output Spectrum Enable";
            m_ModAccuracyOn.Key = NameStrings_CFWiMAX_Mode_ModeSetup.CFWiMAX_Mode_ModAccuracyOn;
            m_ModAccuracyOn.SaveRecallType = 22;
            m_ModAccuracyOn.Value = m_ModAccuracyOn.DefaultValue;

            //
            // P R E S E T   P R O F I L E
            //
            m_PresetProfile = new EnumParameter<Enum_CFWiMAX_Mode_PresetProfile>();
            // The default, 10 MHz, is in the unconditional part of the list below and is always
            // added as enabled, so it is valid whatever the platform's bandwidth.
            m_PresetProfile.DefaultValue = Enum_CFWiMAX_Mode_PresetProfile.MHz10;
            m_PresetProfile.Value = m_PresetProfile.DefaultValue;

            m_PresetProfile.DisabledErrorMessage = "";

            // Members are added in index order 0 to 18; the sixth argument is true here and false
            // in the branches commented as disabling, matching the Enabled flag that
            // ConfigAfterPreset clears.
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz125,
                "1.25 MHz",
                null,
                "B1M25",
                0,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz150,
                "1.5 MHz",
                null,
                "B1M5",
                1,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz175,
                "1.75 MHz",
                null,
                "B1M75",
                2,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz25,
                "2.5 MHz",
                null,
                "B2M5",
                3,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz275,
                "2.75 MHz",
                null,
                "B2M75",
                4,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz3,
                "3 MHz",
                null,
                "B3M",
                5,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz35,
                "3.5 MHz",
                null,
                "B3M5",
                6,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz5,
                "5 MHz",
                null,
                "B5M",
                7,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz55,
                "5.5 MHz",
                null,
                "B5M5",
                8,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz6,
                "6 MHz",
                null,
                "B6M",
                9,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz7,
                "7 MHz",
                null,
                "B7M",
                10,
                true,
                true));
            m_PresetProfile.Members.Add(new EnumMemberInfo(
                Enum_CFWiMAX_Mode_PresetProfile.MHz10,
                "10 MHz",
                null,
                "B10M",
                11,
                true,
                true));
            // Strictly greater than 10 MHz: with maxInfoBw exactly 10000000 the else branch runs
            // and 11 to 28 MHz are all added disabled.
            if (maxInfoBw > 10000000)
            {
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz11,
                    "11 MHz",
                    null,
                    "B11M",
                    12,
                    true,
                    true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz12,
                    "12 MHz",
                    null,
                    "B12M",
                    13,
                    true,
                    true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz14,
                    "14 MHz",
                    null,
                    "B14M",
                    14,
                    true,
                    true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz15,
                    "15 MHz",
                    null,
                    "B15M",
                    15,
                    true,
                    true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz20,
                    "20 MHz",
                    null,
                    "B20M",
                    16,
                    true,
                    true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz24,
                    "24 MHz",
                    null,
                    "B24M",
                    17,
                    true,
                    true));
                // Worked case: maxInfoBw 25e6 passes the first test, so 11 to 24 MHz are enabled,
                // but fails this one, so 28 MHz is added disabled; at exactly 28e6 it is enabled.
                if (maxInfoBw >= 28000000)
                {
                    m_PresetProfile.Members.Add(new EnumMemberInfo(
                        Enum_CFWiMAX_Mode_PresetProfile.MHz28,
                        "28 MHz",
                        null,
                        "B28M",
                        18,
                        true,
                        true));
                }
                else
                {
                    // max less and  28, so disable 28M
                    m_PresetProfile.Members.Add(new EnumMemberInfo(
                        Enum_CFWiMAX_Mode_PresetProfile.MHz28, "28 MHz", null, "B28M", 18, false, true));
                }
            }
            else
            {
                // disable 11-28 if maxinfobw is 10MHz
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz11, "11 MHz", null, "B11M", 12, false, true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz12, "12 MHz", null, "B12M", 13, false, true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz14, "14 MHz", null, "B14M", 14, false, true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz15, "15 MHz", null, "B15M", 15, false, true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz20, "20 MHz", null, "B20M", 16, false, true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz24, "24 MHz", null, "B24M", 17, false, true));
                m_PresetProfile.Members.Add(new EnumMemberInfo(
                    Enum_CFWiMAX_Mode_PresetProfile.MHz28, "28 MHz", null, "B28M", 18, false, true));
            }

            // Key, display name and SCPI binding are set after the member list is complete.
            m_PresetProfile.Key = NameStrings_CFWiMAX_Mode_ModeSetup.CFWiMAX_Mode_PresetProfile;
            m_PresetProfile.DisplayName = "Preset Profile";
            m_PresetProfile.SaveRecallType = 22;
            m_PresetProfile.WrapAround = true;
            SetScpiCommand(m_PresetProfile, ScpiStrings.PresetProfile);
			
            //
            // P R E S E T   P R O F I L E   D O U B L E
            //
            m_PresetProfileDouble = new DoubleParameter();
            m_PresetProfileDouble.Key = NameStrings_CFWiMAX_Mode_ModeSetup.CFWiMAX_Mode_PresetProfile_Double;
            // The range matches the first and last profile labels and the default matches MHz10,
            // but nothing in this method ties this value to m_PresetProfile, so changing the enum
            // list means changing these limits by hand.
            m_PresetProfileDouble.MaxValue = 28e6;
            m_PresetProfileDouble.MinValue = 1.25e6;
            m_PresetProfileDouble.DefaultValue = 10e6;
            m_PresetProfileDouble.FormatString = "{0:F3}";
            m_PresetProfileDouble.Value = m_PresetProfileDouble.DefaultValue;
        }

        /// <summary>
        /// Re-applies the bandwidth limits to the members doInitialization already added, reading
        /// maxInfoBw from the given dictionary's PlatformDatabase table. It only sets Enabled to
        /// false, using the same thresholds as doInitialization, so it must run after the
        /// constructor. GetEnumMemberInfo can find each value because all nineteen profiles are
        /// added in either branch there.
        /// </summary>
        public void ConfigAfterPreset(IDataDictionary data)
        {
            IDataDictionary myDict = data;
            Hashtable ht = (Hashtable)myDict["PlatformDatabase"];

            var maxInfoBw = InfoBwUtils.GetMaxInfoBW(ht);

            // The inverse of the test in doInitialization: at exactly 10000000 this branch
            // disables all seven members from 11 MHz up.
            if (maxInfoBw <= 10000000)
            {
                EnumMemberInfo unavailableEnumMem11 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz11);
                EnumMemberInfo unavailableEnumMem12 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz12);
                EnumMemberInfo unavailableEnumMem14 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz14);
                EnumMemberInfo unavailableEnumMem15 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz15);
                EnumMemberInfo unavailableEnumMem20 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz20);
                EnumMemberInfo unavailableEnumMem24 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz24);
                EnumMemberInfo unavailableEnumMem28 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz28);
                unavailableEnumMem11.Enabled = false;
                unavailableEnumMem12.Enabled = false;
                unavailableEnumMem14.Enabled = false;
                unavailableEnumMem15.Enabled = false;
                unavailableEnumMem20.Enabled = false;
                unavailableEnumMem24.Enabled = false;
                unavailableEnumMem28.Enabled = false;
            }
            else
            {
                // Worked case: maxInfoBw 20e6 lands here and only 28 MHz is disabled; at 28e6 or
                // above nothing changes.
                if (maxInfoBw < 28000000)
                {
                    EnumMemberInfo unavailableEnumMem28 = m_PresetProfile.GetEnumMemberInfo(Enum_CFWiMAX_Mode_PresetProfile.MHz28);
                    unavailableEnumMem28.Enabled = false;
                }
            }
        }
        #endregion

    }
}

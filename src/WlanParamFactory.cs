using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class WlanParamFactory : StateFactoryBase
    {
        // Keys of the WLAN measurement settings and results read beside this factory's parameters.
        public const string CaptureOffset = "CaptureOffset";
        public const string TxOutputLimitState = "TxOutputLimitState";
        public const string TxOutputLimitFail = "TxOutputLimitFail";

        /// <summary>
        /// Order matters: m_measBase must be set before CreateDataObjects runs, because that method
        /// reads the data dictionary and platform database through it.
        /// </summary>
        public WlanParamFactory(MeasurementBase measBase)
            : base("WlanParamFactory")
        {
            m_measBase = measBase;

            // Data objects are created before dependency info is added, so any dependency wiring
            // can refer to objects that already exist.
            CreateDataObjects();
            AddDependencyInfo();
        }

        /// <summary>
        /// Static object for name-strings to use with DependencyResolver.  Names that start with a number are not accessible
        /// via Properties of the DependencyAttribute this values could be used with (the compiler doesn't allow it).
        /// useful as:  [Dependency("Auto", "DependencyNameStringClass.Auto1CwFreqOffset")]
        /// </summary>
        static public string[] WlanModeSetupRestartDepInfoNameList =
        {
        };

        /// <summary>
        /// Additional name-strings that cannot be added to the main list of the object's "DependencyNameStringClass" (for one reason or another).
        /// Such as the names originate in an external class or they are in violation of the strict name-string rules (first character can't be numeric)
        /// </summary>
        [DesignerCategory("")]
        public class NameStringDepInfo
        {
        }

        /// <summary>
        /// Accessor for Data-object names.
        /// Nice way to reference the names of the data-objects in the StateFactory (kind of like Enum types, but the names are compile checked).
        /// Usage: "NameStrings.ParameterName".
        /// </summary>
        [DesignerCategory("")]
        public class NameStrings
        {
            public const string RadioStd = "RadioStd";
            public const string ModFormat = "ModFormat";
            public const string OperMode = "OperMode";
        }

        public enum RadioStd
        {
            [ScpiName("W11A"), GuiName("802.11a")]
            STD_A = 0,
            [ScpiName("W11B"), GuiName("802.11b")]
            STD_B,
            [ScpiName("W11G"), GuiName("802.11g")]
            STD_G,
            [ScpiName("W11N"), GuiName("802.11n")]
            STD_N,
        }

        public enum ModFormatTYPE
        {
            [ScpiName("AUTO"), GuiName("AUTO")]
            AUTO = 0,
            [ScpiName("BPSK"), GuiName("BPSK")]
            BPSK,
            [ScpiName("QPSK"), GuiName("QPSK")]
            QPSK,
            [ScpiName("QAM16"), GuiName("QAM16")]
            QAM16,
            [ScpiName("QAM64"), GuiName("QAM64")]
            QAM64,
            [ScpiName("QAM256"), GuiName("QAM256")]
            QAM256,
            /// <summary>
            /// The numbering skips 7: HTS is pinned to 6 and DSSS1 to 8. These integers are
            /// explicit, so members must not be reordered or renumbered.
            /// </summary>
            [ScpiName("HTS"), GuiName("HTS")]
            HTS = 6,
            [ScpiName("DSSS1"), GuiName("DSSS1")]
            DSSS1 = 8,
            [ScpiName("DSSS2"), GuiName("DSSS2")]
            DSSS2,
            [ScpiName("CCK55"), GuiName("CCK55")]
            CCK55,
            [ScpiName("CCK11"), GuiName("CCK11")]
            CCK11,
            [ScpiName("PBCC55"), GuiName("PBCC55")]
            PBCC55,
            [ScpiName("PBCC11"), GuiName("PBCC11")]
            PBCC11,
            [ScpiName("PBCC22"), GuiName("PBCC22")]
            PBCC22,
            [ScpiName("PBCC33"), GuiName("PBCC33")]
            PBCC33
        }

        public enum OperMode
        {
            [ScpiName("EDCP"), GuiName("EDCP")]
            EDCP = 0,
            [ScpiName("EOFDM"), GuiName("EOFDM")]
            EOFDM = 1,
            [ScpiName("DOFDM"), GuiName("DOFDM")]
            DOFDM = 2
        }

        protected void CreateDataObjects()
        {
            // The platform database must hold "FreqMax", "FreqMin" and "CFDefault" as boxed
            // doubles; a missing key or another boxed type makes the casts below throw.
            IDataDictionary dict = m_measBase.DataDictionary;
            Hashtable PlatformDatabase = (Hashtable)(dict["PlatformDatabase"]);

            // Each parameter follows the same order: key and default first, then Value from the
            // default, then save/recall type and SCPI path.
            m_radioStd = new EnumParameter<RadioStd>(true);
            m_radioStd.Key = NameStrings.RadioStd;
            m_radioStd.DefaultValue = RadioStd.STD_A;
            m_radioStd.DisplayName = "Radio Standard";
            m_radioStd.Value = m_radioStd.DefaultValue;
            m_radioStd.SaveRecallType = SaveRecallType_FlagsEx.Setup;
            // The two trailing flags are passed the same way for all three enum parameters, so a
            // new setup parameter should match them.
            SetScpiCommand(m_radioStd, "[:SENSe]:RADio:STANdard", true, true);

            m_modFormat = new EnumParameter<ModFormatTYPE>(true);
            m_modFormat.Key = NameStrings.ModFormat;
            m_modFormat.DefaultValue = ModFormatTYPE.AUTO;
            m_modFormat.DisplayName = "Mod Format";
            m_modFormat.Value = m_modFormat.DefaultValue;
            m_modFormat.SaveRecallType = SaveRecallType_FlagsEx.Setup;
            SetScpiCommand(m_modFormat, "[:SENSe][:WLAN]:SYNC:DEMod", true, true);

            m_operMode = new EnumParameter<OperMode>(true);
            m_operMode.Key = NameStrings.OperMode;
            // Unlike the other two enums, the default here is not the zero member: EOFDM (1)
            // rather than EDCP (0).
            m_operMode.DefaultValue = OperMode.EOFDM;
            m_operMode.DisplayName = "Oper Mode";
            m_operMode.Value = m_operMode.DefaultValue;
            m_operMode.SaveRecallType = SaveRecallType_FlagsEx.Setup;
            SetScpiCommand(m_operMode, "[:SENSe]:RADio:STANdard:OPMode", true, true);

            // An existing "Center Frequency" object is reused and reconfigured rather than
            // replaced, so the settings below also change that shared object. If the entry holds a
            // type that is not IFrequencyParameter, the "as" cast yields null and the next line
            // throws.
            if (dict.Contains("Center Frequency"))
            {
                m_centerFrequency = dict["Center Frequency"] as IFrequencyParameter;
            }
            else
            {
                m_centerFrequency = new FrequencyParameter();
                m_centerFrequency.Key = "Center Frequency";
            }
            m_centerFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            m_centerFrequency.FormatString = "{0:A11}Hz";
            m_centerFrequency.DisplayName = "CH Freq";
            // A wide sample value is set so the control is measured at a long width. Value is
            // overwritten below, so this text does not survive as the setting.
            m_centerFrequency.FormattedValue = "10.000000000 GHz";        // Ensure good measurement of control length

            // The limits sit 5 Hz inside the platform range. With FreqMin 2 and FreqMax
            // 26500000000, the allowed range is 7 to 26499999995.
            m_centerFrequency.MaxValue = (double)PlatformDatabase["FreqMax"] - 5;
            m_centerFrequency.MinValue = (double)PlatformDatabase["FreqMin"] + 5;
            // CFDefault is not checked against the narrowed limits above, so it must already fall
            // inside them.
            m_centerFrequency.DefaultValue = (double)PlatformDatabase["CFDefault"];
            m_centerFrequency.Value = m_centerFrequency.DefaultValue;
        }


        private void AddDependencyInfo()
        {
            // The resolver is fetched but no dependencies are registered yet. New dependency rules
            // belong here.
            global::Common.DR.DependencyResolver dp = m_measBase.DependencyResolver;
        }

        Keysight.SA.Data.IEnumParameter m_radioStd;
        Keysight.SA.Data.IEnumParameter m_modFormat;
        Keysight.SA.Data.IEnumParameter m_operMode;
        Keysight.SA.Data.IFrequencyParameter m_centerFrequency;
        MeasurementBase m_measBase;

    }
}

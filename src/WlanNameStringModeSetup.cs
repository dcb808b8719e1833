/*
 * Declares the string keys for WLAN mode-setup settings, grouped into families: modulation format,
 * guard interval, other guard interval, subcarrier spacing, HE subcarrier spacing, HE-LTF size and
 * RU vectors. Most families pair a generic key with per-format keys whose values end in a shared
 * suffix such as AG, GDO, N20, AC80, ACT80, AH16, JP10, P5, AF6 or AX160. For example,
 * ModFormatAC80, GuardIntervalAC80 and SubCarrierSpacingAC80 all end in AC80. The class holds only
 * constants and a static field, with no methods or instance state.
 */
using BriroDor.Application;
using Agilent.SAPhysics;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    public class WlanNameStringModeSetup
    {
        /// <summary>
        /// Declared static readonly rather than const, so its value is read at run time and cannot
        /// be used in a switch case label or an attribute argument, unlike every other key here.
        /// </summary>
        public static readonly string RadioStdAutoDetectionAvailable = "RadioStdAutoDetectionAvailable";

        /// <summary>
        /// "WLANRadioStd" differs from the "RadioStd" key in WlanModeParamFactory.NameStrings, so
        /// the two radio-standard settings never share a key.
        /// </summary>
        public const string RadioStd = "WLANRadioStd";
        public const string RadioStdAuto = "WLANRadioStd Auto";

        // format selections
        public const string ModFormat    = "ModFormat";
        /// <summary>
        /// Const values are copied into the code that uses them when it is compiled, so changing a
        /// string here means rebuilding every dependent assembly. Identifiers and values also
        /// differ, for example ModFormat11ag holds "ModFormatAG" and ModFormatDSSSOFDM holds
        /// "ModFormatGDO".
        /// </summary>
        public const string ModFormat11ag = "ModFormatAG";
        public const string ModFormatDSSSOFDM    = "ModFormatGDO";
        /// <summary>
        /// Only the modulation-format family has a BG key; the guard-interval, other-guard-interval
        /// and subcarrier-spacing families have no BG entry.
        /// </summary>
        public const string ModFormat11bg = "ModFormatBG";
        public const string ModFormat11n20M = "ModFormatN20";
        public const string ModFormat11n40M = "ModFormatN40";
        public const string ModFormat11ac20M = "ModFormatAC20";
        public const string ModFormat11ac40M = "ModFormatAC40";
        public const string ModFormat11ac80M = "ModFormatAC80";
        /// <summary>
        /// Identifiers containing Two80 have values ending in T80, as in "ModFormatACT80".
        /// </summary>
        public const string ModFormat11acTwo80M = "ModFormatACT80";
        public const string ModFormat11ac160M = "ModFormatAC160";
        public const string ModFormat11ah1M = "ModFormatAH1";
        public const string ModFormat11ah2M = "ModFormatAH2";
        public const string ModFormat11ah4M = "ModFormatAH4";
        public const string ModFormat11ah8M = "ModFormatAH8";
        public const string ModFormat11ah16M = "ModFormatAH16";
        public const string ModFormat11jp20M = "ModFormatJP20";
        public const string ModFormat11jp10M = "ModFormatJP10";
        public const string ModFormat11p5M = "ModFormatP5";
        public const string ModFormat11af6M = "ModFormatAF6";
        public const string ModFormat11af7M = "ModFormatAF7";
        public const string ModFormat11af8M = "ModFormatAF8";
        public const string ModFormat11ax20M = "ModFormatAX20";
        public const string ModFormat11ax40M = "ModFormatAX40";
        public const string ModFormat11ax80M = "ModFormatAX80";
        public const string ModFormat11axTwo80M = "ModFormatAXT80";
        public const string ModFormat11ax160M = "ModFormatAX160";


        // Guard selections
        public const string GuardIntvl   = "GuardInterval";
        /// <summary>
        /// The value is "HeGuardIntvl", not spelled out like GuardIntvl ("GuardInterval") or
        /// HeOtherGuardIntvl ("HeOtherGuardInterval"). Lookups must therefore use these constants
        /// rather than strings rebuilt from the family pattern.
        /// </summary>
        public const string HeGuardIntvl = "HeGuardIntvl";
        /// <summary>
        /// Identifiers use Intvl while the values use Interval, so a text search of stored keys has
        /// to use the value spelling.
        /// </summary>
        public const string GuardIntvl11ag = "GuardIntervalAG";
        public const string GuardIntvlDSSSOFDM   = "GuardIntervalGDO";
        public const string GuardIntvl11n20M = "GuardIntervalN20";
        public const string GuardIntvl11n40M = "GuardIntervalN40";
        public const string GuardIntvl11ac20M = "GuardIntervalAC20";
        public const string GuardIntvl11ac40M = "GuardIntervalAC40";
        public const string GuardIntvl11ac80M = "GuardIntervalAC80";
        public const string GuardIntvl11acTwo80M = "GuardIntervalACT80";
        public const string GuardIntvl11ac160M = "GuardIntervalAC160";
        public const string GuardIntvl11ah1M = "GuardIntervalAH1";
        public const string GuardIntvl11ah2M = "GuardIntervalAH2";
        public const string GuardIntvl11ah4M = "GuardIntervalAH4";
        public const string GuardIntvl11ah8M = "GuardIntervalAH8";
        public const string GuardIntvl11ah16M = "GuardIntervalAH16";
        public const string GuardIntvl11jp20M = "GuardIntervalJP20";
        public const string GuardIntvl11jp10M = "GuardIntervalJP10";
        public const string GuardIntvl11p5M = "GuardIntervalP5";
        public const string GuardIntvl11af6M = "GuardIntervalAF6";
        public const string GuardIntvl11af7M = "GuardIntervalAF7";
        public const string GuardIntvl11af8M = "GuardIntervalAF8";
        public const string GuardIntvl11ax20M = "GuardIntervalAX20";
        public const string GuardIntvl11ax40M = "GuardIntervalAX40";
        public const string GuardIntvl11ax80M = "GuardIntervalAX80";
        public const string GuardIntvl11axTwo80M = "GuardIntervalAXT80";
        public const string GuardIntvl11ax160M = "GuardIntervalAX160";


        /// <summary>
        /// A third per-format family, with the same suffixes as the guard-interval keys and the
        /// same missing BG entry.
        /// </summary>
        public const string OtherGuardIntvl   = "OtherGuardInterval";
        public const string HeOtherGuardIntvl = "HeOtherGuardInterval";
        public const string OtherGuardIntvl11ag = "OtherGuardIntervalAG";
        public const string OtherGuardIntvlDSSSOFDM   = "OtherGuardIntervalGDO";
        public const string OtherGuardIntvl11n20M = "OtherGuardIntervalN20";
        public const string OtherGuardIntvl11n40M = "OtherGuardIntervalN40";
        public const string OtherGuardIntvl11ac20M = "OtherGuardIntervalAC20";
        public const string OtherGuardIntvl11ac40M = "OtherGuardIntervalAC40";
        public const string OtherGuardIntvl11ac80M = "OtherGuardIntervalAC80";
        public const string OtherGuardIntvl11acTwo80M = "OtherGuardIntervalACT80";
        public const string OtherGuardIntvl11ac160M = "OtherGuardIntervalAC160";
        public const string OtherGuardIntvl11ah1M = "OtherGuardIntervalAH1";
        public const string OtherGuardIntvl11ah2M = "OtherGuardIntervalAH2";
        public const string OtherGuardIntvl11ah4M = "OtherGuardIntervalAH4";
        public const string OtherGuardIntvl11ah8M = "OtherGuardIntervalAH8";
        public const string OtherGuardIntvl11ah16M = "OtherGuardIntervalAH16";
        public const string OtherGuardIntvl11jp20M = "OtherGuardIntervalJP20";
        public const string OtherGuardIntvl11jp10M = "OtherGuardIntervalJP10";
        public const string OtherGuardIntvl11p5M = "OtherGuardIntervalP5";
        public const string OtherGuardIntvl11af6M = "OtherGuardIntervalAF6";
        public const string OtherGuardIntvl11af7M = "OtherGuardIntervalAF7";
        public const string OtherGuardIntvl11af8M = "OtherGuardIntervalAF8";
        public const string OtherGuardIntvl11ax20M = "OtherGuardIntervalAX20";
        public const string OtherGuardIntvl11ax40M = "OtherGuardIntervalAX40";
        public const string OtherGuardIntvl11ax80M = "OtherGuardIntervalAX80";
        public const string OtherGuardIntvl11axTwo80M = "OtherGuardIntervalAXT80";
        public const string OtherGuardIntvl11ax160M = "OtherGuardIntervalAX160";

        // Scs selections
        public const string SubCarrSpacing       = "SubCarrierSpacing";
        /// <summary>
        /// Its per-format keys appear after the plain subcarrier-spacing keys and cover only the AX
        /// formats.
        /// </summary>
        public const string HESubCarrSpacing     = "HESubCarrierSpacing";
        public const string SubCarrSpacing11ag   = "SubCarrierSpacingAG";
        public const string SubCarrSpacingDSSSOFDM      = "SubCarrierSpacingGDO";
        public const string SubCarrSpacing11n20M = "SubCarrierSpacingN20";
        public const string SubCarrSpacing11n40M = "SubCarrierSpacingN40";
        public const string SubCarrSpacing11ac20M = "SubCarrierSpacingAC20";
        public const string SubCarrSpacing11ac40M = "SubCarrierSpacingAC40";
        public const string SubCarrSpacing11ac80M = "SubCarrierSpacingAC80";
        public const string SubCarrSpacing11acTwo80M = "SubCarrierSpacingACT80";
        public const string SubCarrSpacing11ac160M = "SubCarrierSpacingAC160";
        public const string SubCarrSpacing11ah1M = "SubCarrierSpacingAH1";
        public const string SubCarrSpacing11ah2M = "SubCarrierSpacingAH2";
        public const string SubCarrSpacing11ah4M = "SubCarrierSpacingAH4";
        public const string SubCarrSpacing11ah8M = "SubCarrierSpacingAH8";
        public const string SubCarrSpacing11ah16M = "SubCarrierSpacingAH16";
        public const string SubCarrSpacing11jp20M = "SubCarrierSpacingJP20";
        public const string SubCarrSpacing11jp10M = "SubCarrierSpacingJP10";
        public const string SubCarrSpacing11p5M = "SubCarrierSpacingP5";
        public const string SubCarrSpacing11af6M = "SubCarrierSpacingAF6";
        public const string SubCarrSpacing11af7M = "SubCarrierSpacingAF7";
        public const string SubCarrSpacing11af8M = "SubCarrierSpacingAF8";
        public const string SubCarrSpacing11ax20M = "SubCarrierSpacingAX20";
        public const string SubCarrSpacing11ax40M = "SubCarrierSpacingAX40";
        public const string SubCarrSpacing11ax80M = "SubCarrierSpacingAX80";
        public const string SubCarrSpacing11axTwo80M = "SubCarrierSpacingAXT80";
        public const string SubCarrSpacing11ax160M = "SubCarrierSpacingAX160";
        /// <summary>
        /// HE variants exist only for the AX 20, 40, 80, Two80 and 160 formats; there are no HE
        /// keys for the other standards.
        /// </summary>
        public const string HESubCarrSpacing11ax20M = "HESubCarrierSpacingAX20";
        public const string HESubCarrSpacing11ax40M = "HESubCarrierSpacingAX40";
        public const string HESubCarrSpacing11ax80M = "HESubCarrierSpacingAX80";
        public const string HESubCarrSpacing11axTwo80M = "HESubCarrierSpacingAXT80";
        public const string HESubCarrSpacing11ax160M = "HESubCarrierSpacingAX160";

        /// <summary>
        /// These keys are readable phrases with spaces and a Vector- prefix rather than compact
        /// identifiers, so any exact string comparison must reproduce the spaces and capitals.
        /// </summary>
        public const string RuSizeV = "Vector-RU Size";
        public const string RuStateV = "Vector-RU State";
        public const string NumOfUsersPerRuV = "Vector-Number of Users Per each RU";
        public const string NumOfTxChainsPerRuV = "Vector-Number of Tx Chains Per each RU";
        public const string NumOfStsPerUserV = "Vector-Number of STS Per each user in each RU";
        public const string ModulationFormatPerUserV = "Vector-Modulation Format Per each user in each RU";
        public const string McsPerUserV = "Vector-MCS Per each user in each RU";
        /// <summary>
        /// Also spaced and hyphenated, but without the Vector- prefix.
        /// </summary>
        public const string SIGBSymbols = "SIG-B Symbols";

        public const string IsPartialConfigRu = "IsPartialConfigRu";
        public const string IsLastTimeUpdatingRu = "IsLastTimeUpdatingRu";
        /// <summary>
        /// The identifier has no spaces but the value does.
        /// </summary>
        public const string ImportFileValid = "Import File Valid";
        /// <summary>
        /// Like the HE subcarrier spacing, the HE-LTF size keys cover only the AX formats; the
        /// Two80 key is listed last yet still ends in T80.
        /// </summary>
        public const string HeLtfSize = "HeLtfSize";
        public const string HeLtfSize11ax20M = "HeLtfSizeAX20";
        public const string HeLtfSize11ax40M = "HeLtfSizeAX40";
        public const string HeLtfSize11ax80M = "HeLtfSizeAX80";
        public const string HeLtfSize11ax160M = "HeLtfSizeAX160";
        public const string HeLtfSize11axTwo80M = "HeLtfSizeAXT80";

        /// <summary>
        /// The first and second carrier segments have separate keys.
        /// </summary>
        public const string CarrierFreqSegment1 ="CarrierFreqSegment1";
        public const string CarrierFreqSegment2 ="CarrierFreqSegment2";
        /// <summary>
        /// The 11af and non-11af center frequencies use distinct keys, so in a keyed store one
        /// never overwrites the other.
        /// </summary>
        public const string Wlan11afCenterFrequency = "Wlan11afCenterFrequency";
        public const string WlanNon11afCenterFrequency = "WlanNon11afCenterFrequency";
    }
}

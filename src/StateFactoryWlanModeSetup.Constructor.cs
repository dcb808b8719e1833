/*
 * Creates and presets the whole parameter set of the WLAN mode setup inside one constructor. Each
 * parameter is built, given a key, a default that its value copies, limits and a display format
 * where it is numeric, a save/recall type, and usually a remote command registered through the
 * base class. Settings are kept per radio-standard variant, so each variant owns its own
 * modulation format, guard interval, guard length and subcarrier spacing, with the same variant
 * token in key and command. The one branch is a license check that decides whether the auto-detect
 * command is registered, and the data dictionary and application reach only the providers of the
 * two segment center frequencies.
 */
namespace BriroDor.Measurements
{
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.LogicalLicenseInterfaces;
    using BriroDor.Measurements.WLANMeasUtil;
    using BriroDor.Types;
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    public partial class StateFactoryWlanModeSetup : StateFactoryBase
    {
        /// <summary>
        /// Builds every parameter of the WLAN mode setup with its default, limits, step behaviour,
        /// save/recall type and remote command. Each parameter's Value is set to its DefaultValue
        /// straight after the default, so a new instance starts in the preset state.
        /// </summary>
        private IRelativeAmplitudeParameter m_peakToMeanRatio;

        /// <summary>
        /// The base receives the class name as a plain string. The data dictionary and the
        /// application are not stored; they are passed only to the step and knob providers of the
        /// two segment center frequencies near the end. The peak-to-average parameter built first
        /// is the only one made by a factory, which is handed the base class's _scpiExtender. This
        /// constructor sets no key, default, save/recall type or command on it.
        /// </summary>
        public StateFactoryWlanModeSetup(IDataDictionary data, IApplication application) : base("StateFactoryWlanModeSetup")
        {
            // The peak-to-average ratio of the mode's signal, as the other modes' set-ups give it; the auto attenuation reads it.
            this.m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(this._scpiExtender);
            // The radio standard is stored and recalled as part of the sequence state. It defaults
            // to 802.11a, so the 11a/g settings below are the ones in effect at preset.
            this.m_radioStd = new EnumParameter<WLANRadioStandard>(true);
            // Every Key string in this constructor is distinct, one per parameter. Reusing a key
            // for a new parameter would put two settings under the same name.
            this.m_radioStd.Key = "WLANRadioStd";
            this.m_radioStd.DefaultValue = WLANRadioStandard.Ieee80211a;
            this.m_radioStd.Value = this.m_radioStd.DefaultValue;
            // Every parameter that is given a save/recall type here gets Sequence, except
            // m_HeLtfSize, which gets None.
            this.m_radioStd.SaveRecallType = SaveRecallType.Sequence;
            // Under SCPI rules the bracketed nodes may be left out and the capitals give the short
            // form. So :RAD:STAN reaches the same setting as :SENS:RAD:STAN:WLAN. The enum and
            // boolean settings pass two extra true flags to SetScpiCommand, while the numeric
            // settings further down use the two-argument form.
            base.SetScpiCommand(this.m_radioStd, "[:SENSe]:RADio:STANdard[:WLAN]", true, true);

            // Holds whether the radio standard is auto-detected. It defaults to off, so the manual
            // standard above is in force until this is switched on.
            this.m_radioStdAuto = new BooleanParameter();
            this.m_radioStdAuto.Key = "WLANRadioStd Auto";
            this.m_radioStdAuto.DisplayName = "Radio Std Auto";
            this.m_radioStdAuto.DefaultValue = false;
            this.m_radioStdAuto.Value = this.m_radioStdAuto.DefaultValue;
            this.m_radioStdAuto.SaveRecallType = SaveRecallType.Sequence;

            // The auto-detect remote command is only registered when the auto-detection license
            // check passes. Without that license, the parameter still exists and is saved and
            // recalled, but it has no remote command.
            bool bRadioStdAutoValid = WLANMeasUtilities.CheckWLANLicense(WLANType.AutoDetection);
            // The license is read once, during construction, and its result is kept only in this
            // local. A license change after the object exists therefore neither adds nor removes
            // the command here.
            if (bRadioStdAutoValid)
            {
                // The path extends the manual standard's command with :DETect:AUTO, short form
                // :RAD:STAN:DET:AUTO. It is registered with the same two true flags.
                base.SetScpiCommand(this.m_radioStdAuto, "[:SENSe]:RADio:STANdard[:WLAN]:DETect:AUTO", true, true);
            }

            // Each bandwidth variant of each standard has its own modulation-format parameter, key
            // and remote command. Changing the format for one variant leaves the others untouched.
            // All OFDM variants default to Auto.
            this.m_modFormat11Ag = new EnumParameter<WLAN11agnModFormat>(true);
            // The key suffix AG is the same token as the command node :AG:FORMat. Every
            // per-variant parameter below keeps this pairing, so a key can be traced to its
            // command by the suffix alone.
            this.m_modFormat11Ag.Key = "ModFormatAG";
            this.m_modFormat11Ag.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ag.Value = this.m_modFormat11Ag.DefaultValue;
            this.m_modFormat11Ag.SaveRecallType = SaveRecallType.Sequence;
            // The short form is :DEM:AG:FORM, since DEMod and FORMat follow SCPI's capital-letter
            // rule and [:SENSe] and [:WLAN] are optional.
            base.SetScpiCommand(this.m_modFormat11Ag, "[:SENSe]:DEMod[:WLAN]:AG:FORMat", true, true);
            
            // 11b/g uses its own enum type and defaults to CCK rather than Auto, unlike the OFDM
            // variants.
            this.m_modFormat11Bg = new EnumParameter<WLAN11bgModFormat>(true);
            // BG is the only variant whose format parameter is typed with WLAN11bgModFormat. None
            // of the guard interval, guard length or subcarrier spacing groups below has a BG
            // entry, so this format is the only per-variant setting BG gets.
            this.m_modFormat11Bg.Key = "ModFormatBG";
            this.m_modFormat11Bg.DefaultValue = WLAN11bgModFormat.Cck;
            this.m_modFormat11Bg.Value = this.m_modFormat11Bg.DefaultValue;
            this.m_modFormat11Bg.SaveRecallType = SaveRecallType.Sequence;
            // The short form is :DEM:BG:FORM, using the same BG token as the key ModFormatBG.
            base.SetScpiCommand(this.m_modFormat11Bg, "[:SENSe]:DEMod[:WLAN]:BG:FORMat", true, true);

            // GDO uses the same WLAN11agnModFormat enum as 11a/g, so both offer identical choices.
            // This field is spelled m_modFormatDsssOfdm, while the guard interval field for the
            // same variant is m_guardIntvlDsssofdm with a lower-case o, which a case-sensitive
            // search must allow for.
            this.m_modFormatDsssOfdm = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormatDsssOfdm.Key = "ModFormatGDO";
            this.m_modFormatDsssOfdm.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormatDsssOfdm.Value = this.m_modFormatDsssOfdm.DefaultValue;
            this.m_modFormatDsssOfdm.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormatDsssOfdm, "[:SENSe]:DEMod[:WLAN]:GDO:FORMat", true, true);

            // From here on, each format entry repeats the same five lines, and only the field, the
            // key token and the command node change; here they are ModFormatN20 and :N20:FORMat.
            this.m_modFormat11N20M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11N20M.Key = "ModFormatN20";
            this.m_modFormat11N20M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11N20M.Value = this.m_modFormat11N20M.DefaultValue;
            this.m_modFormat11N20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11N20M, "[:SENSe]:DEMod[:WLAN]:N20:FORMat", true, true);

            // To add a variant next to N40, keep a field, a key ModFormat plus token and a node
            // :token:FORMat in step. It also needs matching guard interval, guard length and
            // spacing entries further down.
            this.m_modFormat11N40M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11N40M.Key = "ModFormatN40";
            this.m_modFormat11N40M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11N40M.Value = this.m_modFormat11N40M.DefaultValue;
            this.m_modFormat11N40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11N40M, "[:SENSe]:DEMod[:WLAN]:N40:FORMat", true, true);

            // AC20 starts the 11ac group. In the format, guard interval, guard length and spacing
            // groups, the 11ac variants always come in the order AC20, AC40, AC80, ACT80, AC160.
            this.m_modFormat11Ac20M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ac20M.Key = "ModFormatAC20";
            this.m_modFormat11Ac20M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ac20M.Value = this.m_modFormat11Ac20M.DefaultValue;
            this.m_modFormat11Ac20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ac20M, "[:SENSe]:DEMod[:WLAN]:AC20:FORMat", true, true);

            // The short form is :DEM:AC40:FORM. The AC40 token appears unchanged in this key and
            // in the guard, length and spacing keys for the same variant.
            this.m_modFormat11Ac40M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ac40M.Key = "ModFormatAC40";
            this.m_modFormat11Ac40M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ac40M.Value = this.m_modFormat11Ac40M.DefaultValue;
            this.m_modFormat11Ac40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ac40M, "[:SENSe]:DEMod[:WLAN]:AC40:FORMat", true, true);

            // AC80 starts at Auto like its neighbours. Among the 25 format parameters, only BG
            // starts anywhere else.
            this.m_modFormat11Ac80M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ac80M.Key = "ModFormatAC80";
            this.m_modFormat11Ac80M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ac80M.Value = this.m_modFormat11Ac80M.DefaultValue;
            this.m_modFormat11Ac80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ac80M, "[:SENSe]:DEMod[:WLAN]:AC80:FORMat", true, true);

            // The field spells this variant AcTwo80M, while the key ModFormatACT80 and the node
            // :ACT80:FORMat use ACT80. A search for one spelling will not find the other.
            this.m_modFormat11AcTwo80M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11AcTwo80M.Key = "ModFormatACT80";
            this.m_modFormat11AcTwo80M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11AcTwo80M.Value = this.m_modFormat11AcTwo80M.DefaultValue;
            this.m_modFormat11AcTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11AcTwo80M, "[:SENSe]:DEMod[:WLAN]:ACT80:FORMat", true, true);

            // AC160 is the last 11ac format entry; its node :AC160:FORMat has the short form
            // :DEM:AC160:FORM.
            this.m_modFormat11Ac160M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ac160M.Key = "ModFormatAC160";
            this.m_modFormat11Ac160M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ac160M.Value = this.m_modFormat11Ac160M.DefaultValue;
            this.m_modFormat11Ac160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ac160M, "[:SENSe]:DEMod[:WLAN]:AC160:FORMat", true, true);

            // AX20 starts the 11ax group. Further down, this group also gets parameters the other
            // standards lack: a second, HE subcarrier spacing and a per-variant HE LTF size.
            this.m_modFormat11Ax20M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ax20M.Key = "ModFormatAX20";
            this.m_modFormat11Ax20M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ax20M.Value = this.m_modFormat11Ax20M.DefaultValue;
            this.m_modFormat11Ax20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ax20M, "[:SENSe]:DEMod[:WLAN]:AX20:FORMat", true, true);

            // AX40 pairs the key ModFormatAX40 with the node :AX40:FORMat. At preset both its
            // format and its guard interval read Auto.
            this.m_modFormat11Ax40M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ax40M.Key = "ModFormatAX40";
            this.m_modFormat11Ax40M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ax40M.Value = this.m_modFormat11Ax40M.DefaultValue;
            this.m_modFormat11Ax40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ax40M, "[:SENSe]:DEMod[:WLAN]:AX40:FORMat", true, true);

            // The short form is :DEM:AX80:FORM. This variant's guard interval, guard length,
            // spacing, HE spacing and HE LTF size keys all use the same AX80 token.
            this.m_modFormat11Ax80M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ax80M.Key = "ModFormatAX80";
            this.m_modFormat11Ax80M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ax80M.Value = this.m_modFormat11Ax80M.DefaultValue;
            this.m_modFormat11Ax80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ax80M, "[:SENSe]:DEMod[:WLAN]:AX80:FORMat", true, true);

            // As with 11ac, the field says AxTwo80M while the key and the command node say AXT80.
            this.m_modFormat11AxTwo80M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11AxTwo80M.Key = "ModFormatAXT80";
            this.m_modFormat11AxTwo80M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11AxTwo80M.Value = this.m_modFormat11AxTwo80M.DefaultValue;
            this.m_modFormat11AxTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11AxTwo80M, "[:SENSe]:DEMod[:WLAN]:AXT80:FORMat", true, true);

            // AX160 comes after AXT80 in the format, guard and spacing groups. The HE LTF size
            // group at the end builds AX160 before AXT80, and the order of construction does not
            // change any value.
            this.m_modFormat11Ax160M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ax160M.Key = "ModFormatAX160";
            this.m_modFormat11Ax160M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ax160M.Value = this.m_modFormat11Ax160M.DefaultValue;
            this.m_modFormat11Ax160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ax160M, "[:SENSe]:DEMod[:WLAN]:AX160:FORMat", true, true);

            // AH1 starts the 11ah group. Its format starts at Auto like the other OFDM variants,
            // but its subcarrier spacing later starts at a tenth of the 11a/g value.
            this.m_modFormat11Ah1M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ah1M.Key = "ModFormatAH1";
            this.m_modFormat11Ah1M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ah1M.Value = this.m_modFormat11Ah1M.DefaultValue;
            this.m_modFormat11Ah1M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ah1M, "[:SENSe]:DEMod[:WLAN]:AH1:FORMat", true, true);

            // The 11ah tokens run AH1, AH2, AH4, AH8, AH16 in every group, and here AH2 pairs
            // ModFormatAH2 with :AH2:FORMat.
            this.m_modFormat11Ah2M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ah2M.Key = "ModFormatAH2";
            this.m_modFormat11Ah2M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ah2M.Value = this.m_modFormat11Ah2M.DefaultValue;
            this.m_modFormat11Ah2M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ah2M, "[:SENSe]:DEMod[:WLAN]:AH2:FORMat", true, true);

            // The 11ah formats share WLAN11agnModFormat with 11a/g, 11n, 11ac and 11ax, so they
            // all offer the same set of values. The short form here is :DEM:AH4:FORM.
            this.m_modFormat11Ah4M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ah4M.Key = "ModFormatAH4";
            this.m_modFormat11Ah4M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ah4M.Value = this.m_modFormat11Ah4M.DefaultValue;
            this.m_modFormat11Ah4M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ah4M, "[:SENSe]:DEMod[:WLAN]:AH4:FORMat", true, true);

            // AH8 follows the same pattern, with the key ModFormatAH8 and the short form
            // :DEM:AH8:FORM.
            this.m_modFormat11Ah8M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ah8M.Key = "ModFormatAH8";
            this.m_modFormat11Ah8M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ah8M.Value = this.m_modFormat11Ah8M.DefaultValue;
            this.m_modFormat11Ah8M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ah8M, "[:SENSe]:DEMod[:WLAN]:AH8:FORMat", true, true);

            // AH16 is the last 11ah format entry. The key and node carry only the number, AH16,
            // while the field name m_modFormat11Ah16M adds 11 in front and M at the end.
            this.m_modFormat11Ah16M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Ah16M.Key = "ModFormatAH16";
            this.m_modFormat11Ah16M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Ah16M.Value = this.m_modFormat11Ah16M.DefaultValue;
            this.m_modFormat11Ah16M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Ah16M, "[:SENSe]:DEMod[:WLAN]:AH16:FORMat", true, true);

            // JP10 has its own format parameter, with the key ModFormatJP10 and the node
            // :JP10:FORMat, starting at Auto.
            this.m_modFormat11Jp10M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Jp10M.Key = "ModFormatJP10";
            this.m_modFormat11Jp10M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Jp10M.Value = this.m_modFormat11Jp10M.DefaultValue;
            this.m_modFormat11Jp10M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Jp10M, "[:SENSe]:DEMod[:WLAN]:JP10:FORMat", true, true);

            // P5 pairs ModFormatP5 with :P5:FORMat. The field name m_modFormat11P5M adds the 11
            // prefix and the M suffix that the key leaves out.
            this.m_modFormat11P5M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11P5M.Key = "ModFormatP5";
            this.m_modFormat11P5M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11P5M.Value = this.m_modFormat11P5M.DefaultValue;
            this.m_modFormat11P5M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11P5M, "[:SENSe]:DEMod[:WLAN]:P5:FORMat", true, true);

            // AF6, AF7 and AF8 make up the 11af group. All three start at Auto and use the shared
            // OFDM enum.
            this.m_modFormat11Af6M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Af6M.Key = "ModFormatAF6";
            this.m_modFormat11Af6M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Af6M.Value = this.m_modFormat11Af6M.DefaultValue;
            this.m_modFormat11Af6M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Af6M, "[:SENSe]:DEMod[:WLAN]:AF6:FORMat", true, true);

            // The short form for AF7 is :DEM:AF7:FORM, and its key is ModFormatAF7.
            this.m_modFormat11Af7M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Af7M.Key = "ModFormatAF7";
            this.m_modFormat11Af7M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Af7M.Value = this.m_modFormat11Af7M.DefaultValue;
            this.m_modFormat11Af7M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Af7M, "[:SENSe]:DEMod[:WLAN]:AF7:FORMat", true, true);

            // AF8 is the last format parameter built. In all, 24 variants use WLAN11agnModFormat
            // and one, BG, uses WLAN11bgModFormat, for 25 format parameters.
            this.m_modFormat11Af8M = new EnumParameter<WLAN11agnModFormat>(true);
            this.m_modFormat11Af8M.Key = "ModFormatAF8";
            this.m_modFormat11Af8M.DefaultValue = WLAN11agnModFormat.Auto;
            this.m_modFormat11Af8M.Value = this.m_modFormat11Af8M.DefaultValue;
            this.m_modFormat11Af8M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_modFormat11Af8M, "[:SENSe]:DEMod[:WLAN]:AF8:FORMat", true, true);

            // Guard intervals default to 800 ns for every variant except the 11ax ones, which
            // default to Auto.
            this.m_guardIntvl11Ag = new EnumParameter<WLANGuardInterval>(true);
            // Guard interval keys are GuardInterval plus the variant token, and the commands end
            // in :GINTerval, so the short form here is :DEM:AG:GINT. The group has 24 entries, one
            // for each variant except BG.
            this.m_guardIntvl11Ag.Key = "GuardIntervalAG";
            this.m_guardIntvl11Ag.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ag.Value = this.m_guardIntvl11Ag.DefaultValue;
            this.m_guardIntvl11Ag.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ag, "[:SENSe]:DEMod[:WLAN]:AG:GINTerval", true, true);

            // The GDO guard interval field is spelled m_guardIntvlDsssofdm, with a lower-case o,
            // unlike m_modFormatDsssOfdm and m_otherGuardIntvlDsssOfdm.
            this.m_guardIntvlDsssofdm = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvlDsssofdm.Key = "GuardIntervalGDO";
            this.m_guardIntvlDsssofdm.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvlDsssofdm.Value = this.m_guardIntvlDsssofdm.DefaultValue;
            this.m_guardIntvlDsssofdm.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvlDsssofdm, "[:SENSe]:DEMod[:WLAN]:GDO:GINTerval", true, true);

            // N20's guard interval starts at Nsec800 while its format starts at Auto. The two are
            // independent parameters with separate keys and commands.
            this.m_guardIntvl11N20M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11N20M.Key = "GuardIntervalN20";
            this.m_guardIntvl11N20M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11N20M.Value = this.m_guardIntvl11N20M.DefaultValue;
            this.m_guardIntvl11N20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11N20M, "[:SENSe]:DEMod[:WLAN]:N20:GINTerval", true, true);

            // The short form for N40 is :DEM:N40:GINT, and the key GuardIntervalN40 carries the
            // same token.
            this.m_guardIntvl11N40M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11N40M.Key = "GuardIntervalN40";
            this.m_guardIntvl11N40M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11N40M.Value = this.m_guardIntvl11N40M.DefaultValue;
            this.m_guardIntvl11N40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11N40M, "[:SENSe]:DEMod[:WLAN]:N40:GINTerval", true, true);

            // AC20 starts the 11ac guard intervals, each preset to Nsec800 and keyed GuardInterval
            // plus its token.
            this.m_guardIntvl11Ac20M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ac20M.Key = "GuardIntervalAC20";
            this.m_guardIntvl11Ac20M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ac20M.Value = this.m_guardIntvl11Ac20M.DefaultValue;
            this.m_guardIntvl11Ac20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ac20M, "[:SENSe]:DEMod[:WLAN]:AC20:GINTerval", true, true);

            // AC40 follows the same pattern, with the key GuardIntervalAC40 and the node
            // :AC40:GINTerval.
            this.m_guardIntvl11Ac40M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ac40M.Key = "GuardIntervalAC40";
            this.m_guardIntvl11Ac40M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ac40M.Value = this.m_guardIntvl11Ac40M.DefaultValue;
            this.m_guardIntvl11Ac40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ac40M, "[:SENSe]:DEMod[:WLAN]:AC40:GINTerval", true, true);

            // The short form for AC80 is :DEM:AC80:GINT. The default is Nsec800, as for the other
            // 11ac entries.
            this.m_guardIntvl11Ac80M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ac80M.Key = "GuardIntervalAC80";
            this.m_guardIntvl11Ac80M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ac80M.Value = this.m_guardIntvl11Ac80M.DefaultValue;
            this.m_guardIntvl11Ac80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ac80M, "[:SENSe]:DEMod[:WLAN]:AC80:GINTerval", true, true);

            // The field uses AcTwo80M while the key GuardIntervalACT80 and the node
            // :ACT80:GINTerval use ACT80.
            this.m_guardIntvl11AcTwo80M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11AcTwo80M.Key = "GuardIntervalACT80";
            this.m_guardIntvl11AcTwo80M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11AcTwo80M.Value = this.m_guardIntvl11AcTwo80M.DefaultValue;
            this.m_guardIntvl11AcTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11AcTwo80M, "[:SENSe]:DEMod[:WLAN]:ACT80:GINTerval", true, true);

            // AC160 closes the 11ac guard intervals; the next entries, for 11ax, switch the preset
            // to Auto.
            this.m_guardIntvl11Ac160M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ac160M.Key = "GuardIntervalAC160";
            this.m_guardIntvl11Ac160M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ac160M.Value = this.m_guardIntvl11Ac160M.DefaultValue;
            this.m_guardIntvl11Ac160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ac160M, "[:SENSe]:DEMod[:WLAN]:AC160:GINTerval", true, true);

            // The 11ax variants start at Auto rather than 800 ns.
            this.m_guardIntvl11Ax20M = new EnumParameter<WLANGuardInterval>(true);
            // The HE LTF size set near the end of the constructor has its own default,
            // Ltf4xWith0DotEightGi. No code here ties that default to this guard interval's Auto
            // preset.
            this.m_guardIntvl11Ax20M.Key = "GuardIntervalAX20";
            this.m_guardIntvl11Ax20M.DefaultValue = WLANGuardInterval.Auto;
            this.m_guardIntvl11Ax20M.Value = this.m_guardIntvl11Ax20M.DefaultValue;
            this.m_guardIntvl11Ax20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ax20M, "[:SENSe]:DEMod[:WLAN]:AX20:GINTerval", true, true);

            // AX40 pairs the key GuardIntervalAX40 with the node :AX40:GINTerval, preset to Auto.
            this.m_guardIntvl11Ax40M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ax40M.Key = "GuardIntervalAX40";
            this.m_guardIntvl11Ax40M.DefaultValue = WLANGuardInterval.Auto;
            this.m_guardIntvl11Ax40M.Value = this.m_guardIntvl11Ax40M.DefaultValue;
            this.m_guardIntvl11Ax40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ax40M, "[:SENSe]:DEMod[:WLAN]:AX40:GINTerval", true, true);

            // The short form for AX80 is :DEM:AX80:GINT, with an Auto preset like the rest of
            // 11ax.
            this.m_guardIntvl11Ax80M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ax80M.Key = "GuardIntervalAX80";
            this.m_guardIntvl11Ax80M.DefaultValue = WLANGuardInterval.Auto;
            this.m_guardIntvl11Ax80M.Value = this.m_guardIntvl11Ax80M.DefaultValue;
            this.m_guardIntvl11Ax80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ax80M, "[:SENSe]:DEMod[:WLAN]:AX80:GINTerval", true, true);

            // The field again spells the variant AxTwo80M, while the key and node use AXT80.
            this.m_guardIntvl11AxTwo80M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11AxTwo80M.Key = "GuardIntervalAXT80";
            this.m_guardIntvl11AxTwo80M.DefaultValue = WLANGuardInterval.Auto;
            this.m_guardIntvl11AxTwo80M.Value = this.m_guardIntvl11AxTwo80M.DefaultValue;
            this.m_guardIntvl11AxTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11AxTwo80M, "[:SENSe]:DEMod[:WLAN]:AXT80:GINTerval", true, true);

            // AX160 is the last of the five 11ax guard intervals that start at Auto.
            this.m_guardIntvl11Ax160M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ax160M.Key = "GuardIntervalAX160";
            this.m_guardIntvl11Ax160M.DefaultValue = WLANGuardInterval.Auto;
            this.m_guardIntvl11Ax160M.Value = this.m_guardIntvl11Ax160M.DefaultValue;
            this.m_guardIntvl11Ax160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ax160M, "[:SENSe]:DEMod[:WLAN]:AX160:GINTerval", true, true);

            // The 11ah guard intervals return to Nsec800. Of the 24 guard interval parameters,
            // only the five 11ax ones start elsewhere.
            this.m_guardIntvl11Ah1M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ah1M.Key = "GuardIntervalAH1";
            this.m_guardIntvl11Ah1M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ah1M.Value = this.m_guardIntvl11Ah1M.DefaultValue;
            this.m_guardIntvl11Ah1M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ah1M, "[:SENSe]:DEMod[:WLAN]:AH1:GINTerval", true, true);

            // AH2 pairs the key GuardIntervalAH2 with the node :AH2:GINTerval, preset to Nsec800.
            this.m_guardIntvl11Ah2M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ah2M.Key = "GuardIntervalAH2";
            this.m_guardIntvl11Ah2M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ah2M.Value = this.m_guardIntvl11Ah2M.DefaultValue;
            this.m_guardIntvl11Ah2M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ah2M, "[:SENSe]:DEMod[:WLAN]:AH2:GINTerval", true, true);

            // The short form for AH4 is :DEM:AH4:GINT.
            this.m_guardIntvl11Ah4M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ah4M.Key = "GuardIntervalAH4";
            this.m_guardIntvl11Ah4M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ah4M.Value = this.m_guardIntvl11Ah4M.DefaultValue;
            this.m_guardIntvl11Ah4M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ah4M, "[:SENSe]:DEMod[:WLAN]:AH4:GINTerval", true, true);

            // AH8 follows the same pattern as AH4, with the key GuardIntervalAH8.
            this.m_guardIntvl11Ah8M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ah8M.Key = "GuardIntervalAH8";
            this.m_guardIntvl11Ah8M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ah8M.Value = this.m_guardIntvl11Ah8M.DefaultValue;
            this.m_guardIntvl11Ah8M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ah8M, "[:SENSe]:DEMod[:WLAN]:AH8:GINTerval", true, true);

            // AH16 is the last 11ah guard interval; the key keeps the plain token AH16.
            this.m_guardIntvl11Ah16M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Ah16M.Key = "GuardIntervalAH16";
            this.m_guardIntvl11Ah16M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Ah16M.Value = this.m_guardIntvl11Ah16M.DefaultValue;
            this.m_guardIntvl11Ah16M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Ah16M, "[:SENSe]:DEMod[:WLAN]:AH16:GINTerval", true, true);

            // JP10's guard interval starts at Nsec800, with the key GuardIntervalJP10 and the node
            // :JP10:GINTerval.
            this.m_guardIntvl11Jp10M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Jp10M.Key = "GuardIntervalJP10";
            this.m_guardIntvl11Jp10M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Jp10M.Value = this.m_guardIntvl11Jp10M.DefaultValue;
            this.m_guardIntvl11Jp10M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Jp10M, "[:SENSe]:DEMod[:WLAN]:JP10:GINTerval", true, true);

            // P5 pairs the key GuardIntervalP5 with the node :P5:GINTerval.
            this.m_guardIntvl11P5M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11P5M.Key = "GuardIntervalP5";
            this.m_guardIntvl11P5M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11P5M.Value = this.m_guardIntvl11P5M.DefaultValue;
            this.m_guardIntvl11P5M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11P5M, "[:SENSe]:DEMod[:WLAN]:P5:GINTerval", true, true);

            // AF6 starts the three 11af guard intervals, all preset to Nsec800.
            this.m_guardIntvl11Af6M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Af6M.Key = "GuardIntervalAF6";
            this.m_guardIntvl11Af6M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Af6M.Value = this.m_guardIntvl11Af6M.DefaultValue;
            this.m_guardIntvl11Af6M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Af6M, "[:SENSe]:DEMod[:WLAN]:AF6:GINTerval", true, true);

            // The short form for AF7 is :DEM:AF7:GINT.
            this.m_guardIntvl11Af7M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Af7M.Key = "GuardIntervalAF7";
            this.m_guardIntvl11Af7M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Af7M.Value = this.m_guardIntvl11Af7M.DefaultValue;
            this.m_guardIntvl11Af7M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Af7M, "[:SENSe]:DEMod[:WLAN]:AF7:GINTerval", true, true);

            // AF8 is the last guard interval built; the guard length group that follows has the
            // same 24 variants in the same order.
            this.m_guardIntvl11Af8M = new EnumParameter<WLANGuardInterval>(true);
            this.m_guardIntvl11Af8M.Key = "GuardIntervalAF8";
            this.m_guardIntvl11Af8M.DefaultValue = WLANGuardInterval.Nsec800;
            this.m_guardIntvl11Af8M.Value = this.m_guardIntvl11Af8M.DefaultValue;
            this.m_guardIntvl11Af8M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_guardIntvl11Af8M, "[:SENSe]:DEMod[:WLAN]:AF8:GINTerval", true, true);


            // Other guard intervals settings.
            this.m_otherGuardIntvl11Ag = new DoubleParameter();
            // OtherGuardInterval keys pair with :GINTerval:LENGth commands, one node below the
            // enum guard interval of the same variant. The short form here is :DEM:AG:GINT:LENG.
            this.m_otherGuardIntvl11Ag.Key = "OtherGuardIntervalAG";
            this.m_otherGuardIntvl11Ag.DisplayName = "Other";
            // With {0:F3}, the preset 0.25 is formatted as 0.250, and the minimum 0.0078125 rounds
            // to 0.008 when formatted.
            this.m_otherGuardIntvl11Ag.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ag.FormattedValueSuffix = "";
            // The limits run from 0.0078125 to 1.0. The preset 0.25 is therefore 32 times the
            // minimum and a quarter of the maximum.
            this.m_otherGuardIntvl11Ag.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ag.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ag.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ag.Value = this.m_otherGuardIntvl11Ag.DefaultValue;
            this.m_otherGuardIntvl11Ag.StepProvider = new SixPPDStepProvider();
            // The knob always moves the value in steps of 1, while the step keys use the SixPPD
            // provider instead.
            this.m_otherGuardIntvl11Ag.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ag.SaveRecallType = SaveRecallType.Sequence;
            // Like every numeric parameter in this constructor, this uses the two-argument
            // SetScpiCommand, without the two true flags that the enum and boolean settings pass.
            base.SetScpiCommand(this.m_otherGuardIntvl11Ag, "[:SENSe]:DEMod[:WLAN]:AG:GINTerval:LENGth");

            // GDO has the same range, default, format and providers as the AG entry. Only the key
            // OtherGuardIntervalGDO and the node :GDO:GINTerval:LENGth change.
            this.m_otherGuardIntvlDsssOfdm = new DoubleParameter();
            this.m_otherGuardIntvlDsssOfdm.Key = "OtherGuardIntervalGDO";
            this.m_otherGuardIntvlDsssOfdm.DisplayName = "Other";
            this.m_otherGuardIntvlDsssOfdm.FormatString = "{0:F3}";
            this.m_otherGuardIntvlDsssOfdm.FormattedValueSuffix = "";
            this.m_otherGuardIntvlDsssOfdm.MaxValue = 1.0d;
            this.m_otherGuardIntvlDsssOfdm.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvlDsssOfdm.DefaultValue = 0.250;
            this.m_otherGuardIntvlDsssOfdm.Value = this.m_otherGuardIntvlDsssOfdm.DefaultValue;
            this.m_otherGuardIntvlDsssOfdm.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvlDsssOfdm.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvlDsssOfdm.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvlDsssOfdm, "[:SENSe]:DEMod[:WLAN]:GDO:GINTerval:LENGth");

            // N20 has the key OtherGuardIntervalN20 and the short form :DEM:N20:GINT:LENG, with
            // limits 0.0078125 to 1.0.
            this.m_otherGuardIntvl11N20M = new DoubleParameter();
            this.m_otherGuardIntvl11N20M.Key = "OtherGuardIntervalN20";
            this.m_otherGuardIntvl11N20M.DisplayName = "Other";
            this.m_otherGuardIntvl11N20M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11N20M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11N20M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11N20M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11N20M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11N20M.Value = this.m_otherGuardIntvl11N20M.DefaultValue;
            this.m_otherGuardIntvl11N20M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11N20M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11N20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11N20M, "[:SENSe]:DEMod[:WLAN]:N20:GINTerval:LENGth");

            // N40 repeats the N20 set-up under the key OtherGuardIntervalN40.
            this.m_otherGuardIntvl11N40M = new DoubleParameter();
            this.m_otherGuardIntvl11N40M.Key = "OtherGuardIntervalN40";
            this.m_otherGuardIntvl11N40M.DisplayName = "Other";
            this.m_otherGuardIntvl11N40M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11N40M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11N40M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11N40M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11N40M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11N40M.Value = this.m_otherGuardIntvl11N40M.DefaultValue;
            this.m_otherGuardIntvl11N40M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11N40M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11N40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11N40M, "[:SENSe]:DEMod[:WLAN]:N40:GINTerval:LENGth");

            // AC20 starts the 11ac guard lengths, each preset to 0.250 with a display label of
            // Other.
            this.m_otherGuardIntvl11Ac20M = new DoubleParameter();
            this.m_otherGuardIntvl11Ac20M.Key = "OtherGuardIntervalAC20";
            this.m_otherGuardIntvl11Ac20M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ac20M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ac20M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ac20M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ac20M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ac20M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ac20M.Value = this.m_otherGuardIntvl11Ac20M.DefaultValue;
            this.m_otherGuardIntvl11Ac20M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ac20M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ac20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ac20M, "[:SENSe]:DEMod[:WLAN]:AC20:GINTerval:LENGth");

            // The short form for AC40 is :DEM:AC40:GINT:LENG.
            this.m_otherGuardIntvl11Ac40M = new DoubleParameter();
            this.m_otherGuardIntvl11Ac40M.Key = "OtherGuardIntervalAC40";
            this.m_otherGuardIntvl11Ac40M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ac40M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ac40M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ac40M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ac40M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ac40M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ac40M.Value = this.m_otherGuardIntvl11Ac40M.DefaultValue;
            this.m_otherGuardIntvl11Ac40M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ac40M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ac40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ac40M, "[:SENSe]:DEMod[:WLAN]:AC40:GINTerval:LENGth");

            // AC80 has the key OtherGuardIntervalAC80 and the same 0.0078125 to 1.0 range.
            this.m_otherGuardIntvl11Ac80M = new DoubleParameter();
            this.m_otherGuardIntvl11Ac80M.Key = "OtherGuardIntervalAC80";
            this.m_otherGuardIntvl11Ac80M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ac80M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ac80M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ac80M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ac80M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ac80M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ac80M.Value = this.m_otherGuardIntvl11Ac80M.DefaultValue;
            this.m_otherGuardIntvl11Ac80M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ac80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ac80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ac80M, "[:SENSe]:DEMod[:WLAN]:AC80:GINTerval:LENGth");

            // The field is m_otherGuardIntvl11AcTwo80M, while the key and node use ACT80.
            this.m_otherGuardIntvl11AcTwo80M = new DoubleParameter();
            this.m_otherGuardIntvl11AcTwo80M.Key = "OtherGuardIntervalACT80";
            this.m_otherGuardIntvl11AcTwo80M.DisplayName = "Other";
            this.m_otherGuardIntvl11AcTwo80M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11AcTwo80M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11AcTwo80M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11AcTwo80M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11AcTwo80M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11AcTwo80M.Value = this.m_otherGuardIntvl11AcTwo80M.DefaultValue;
            this.m_otherGuardIntvl11AcTwo80M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11AcTwo80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11AcTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11AcTwo80M, "[:SENSe]:DEMod[:WLAN]:ACT80:GINTerval:LENGth");

            // AC160 closes the 11ac guard lengths. Unlike the enum guard intervals, every guard
            // length, 11ax included, starts at the same 0.25.
            this.m_otherGuardIntvl11Ac160M = new DoubleParameter();
            this.m_otherGuardIntvl11Ac160M.Key = "OtherGuardIntervalAC160";
            this.m_otherGuardIntvl11Ac160M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ac160M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ac160M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ac160M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ac160M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ac160M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ac160M.Value = this.m_otherGuardIntvl11Ac160M.DefaultValue;
            this.m_otherGuardIntvl11Ac160M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ac160M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ac160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ac160M, "[:SENSe]:DEMod[:WLAN]:AC160:GINTerval:LENGth");

            // AX20's guard length starts at 0.25 even though its enum guard interval starts at
            // Auto. The two parameters are set independently.
            this.m_otherGuardIntvl11Ax20M = new DoubleParameter();
            this.m_otherGuardIntvl11Ax20M.Key = "OtherGuardIntervalAX20";
            this.m_otherGuardIntvl11Ax20M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ax20M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ax20M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ax20M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ax20M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ax20M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ax20M.Value = this.m_otherGuardIntvl11Ax20M.DefaultValue;
            this.m_otherGuardIntvl11Ax20M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ax20M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ax20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ax20M, "[:SENSe]:DEMod[:WLAN]:AX20:GINTerval:LENGth");

            // AX40 has the key OtherGuardIntervalAX40 and the short form :DEM:AX40:GINT:LENG.
            this.m_otherGuardIntvl11Ax40M = new DoubleParameter();
            this.m_otherGuardIntvl11Ax40M.Key = "OtherGuardIntervalAX40";
            this.m_otherGuardIntvl11Ax40M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ax40M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ax40M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ax40M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ax40M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ax40M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ax40M.Value = this.m_otherGuardIntvl11Ax40M.DefaultValue;
            this.m_otherGuardIntvl11Ax40M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ax40M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ax40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ax40M, "[:SENSe]:DEMod[:WLAN]:AX40:GINTerval:LENGth");

            // AX80 keeps the shared range and the separate step-key and knob providers.
            this.m_otherGuardIntvl11Ax80M = new DoubleParameter();
            this.m_otherGuardIntvl11Ax80M.Key = "OtherGuardIntervalAX80";
            this.m_otherGuardIntvl11Ax80M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ax80M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ax80M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ax80M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ax80M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ax80M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ax80M.Value = this.m_otherGuardIntvl11Ax80M.DefaultValue;
            this.m_otherGuardIntvl11Ax80M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ax80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ax80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ax80M, "[:SENSe]:DEMod[:WLAN]:AX80:GINTerval:LENGth");

            // The field spells the variant AxTwo80M, while the key OtherGuardIntervalAXT80 uses
            // AXT80.
            this.m_otherGuardIntvl11AxTwo80M = new DoubleParameter();
            this.m_otherGuardIntvl11AxTwo80M.Key = "OtherGuardIntervalAXT80";
            this.m_otherGuardIntvl11AxTwo80M.DisplayName = "Other";
            this.m_otherGuardIntvl11AxTwo80M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11AxTwo80M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11AxTwo80M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11AxTwo80M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11AxTwo80M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11AxTwo80M.Value = this.m_otherGuardIntvl11AxTwo80M.DefaultValue;
            this.m_otherGuardIntvl11AxTwo80M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11AxTwo80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11AxTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11AxTwo80M, "[:SENSe]:DEMod[:WLAN]:AXT80:GINTerval:LENGth");

            // AX160 is the last 11ax guard length.
            this.m_otherGuardIntvl11Ax160M = new DoubleParameter();
            this.m_otherGuardIntvl11Ax160M.Key = "OtherGuardIntervalAX160";
            this.m_otherGuardIntvl11Ax160M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ax160M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ax160M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ax160M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ax160M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ax160M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ax160M.Value = this.m_otherGuardIntvl11Ax160M.DefaultValue;
            this.m_otherGuardIntvl11Ax160M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ax160M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ax160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ax160M, "[:SENSe]:DEMod[:WLAN]:AX160:GINTerval:LENGth");

            // AH1 starts the 11ah guard lengths, with the same 0.0078125 to 1.0 limits and 0.250
            // preset.
            this.m_otherGuardIntvl11Ah1M = new DoubleParameter();
            this.m_otherGuardIntvl11Ah1M.Key = "OtherGuardIntervalAH1";
            this.m_otherGuardIntvl11Ah1M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ah1M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ah1M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ah1M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ah1M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ah1M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ah1M.Value = this.m_otherGuardIntvl11Ah1M.DefaultValue;
            this.m_otherGuardIntvl11Ah1M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ah1M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ah1M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ah1M, "[:SENSe]:DEMod[:WLAN]:AH1:GINTerval:LENGth");

            // AH2 has the key OtherGuardIntervalAH2 and the node :AH2:GINTerval:LENGth.
            this.m_otherGuardIntvl11Ah2M = new DoubleParameter();
            this.m_otherGuardIntvl11Ah2M.Key = "OtherGuardIntervalAH2";
            this.m_otherGuardIntvl11Ah2M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ah2M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ah2M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ah2M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ah2M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ah2M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ah2M.Value = this.m_otherGuardIntvl11Ah2M.DefaultValue;
            this.m_otherGuardIntvl11Ah2M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ah2M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ah2M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ah2M, "[:SENSe]:DEMod[:WLAN]:AH2:GINTerval:LENGth");

            // The short form for AH4 is :DEM:AH4:GINT:LENG.
            this.m_otherGuardIntvl11Ah4M = new DoubleParameter();
            this.m_otherGuardIntvl11Ah4M.Key = "OtherGuardIntervalAH4";
            this.m_otherGuardIntvl11Ah4M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ah4M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ah4M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ah4M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ah4M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ah4M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ah4M.Value = this.m_otherGuardIntvl11Ah4M.DefaultValue;
            this.m_otherGuardIntvl11Ah4M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ah4M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ah4M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ah4M, "[:SENSe]:DEMod[:WLAN]:AH4:GINTerval:LENGth");

            // AH8 follows the same pattern under the key OtherGuardIntervalAH8.
            this.m_otherGuardIntvl11Ah8M = new DoubleParameter();
            this.m_otherGuardIntvl11Ah8M.Key = "OtherGuardIntervalAH8";
            this.m_otherGuardIntvl11Ah8M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ah8M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ah8M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ah8M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ah8M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ah8M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ah8M.Value = this.m_otherGuardIntvl11Ah8M.DefaultValue;
            this.m_otherGuardIntvl11Ah8M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ah8M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ah8M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ah8M, "[:SENSe]:DEMod[:WLAN]:AH8:GINTerval:LENGth");

            // AH16 is the last 11ah guard length.
            this.m_otherGuardIntvl11Ah16M = new DoubleParameter();
            this.m_otherGuardIntvl11Ah16M.Key = "OtherGuardIntervalAH16";
            this.m_otherGuardIntvl11Ah16M.DisplayName = "Other";
            this.m_otherGuardIntvl11Ah16M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Ah16M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Ah16M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Ah16M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Ah16M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Ah16M.Value = this.m_otherGuardIntvl11Ah16M.DefaultValue;
            this.m_otherGuardIntvl11Ah16M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Ah16M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Ah16M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Ah16M, "[:SENSe]:DEMod[:WLAN]:AH16:GINTerval:LENGth");

            // JP10 gets its own guard length, keyed OtherGuardIntervalJP10.
            this.m_otherGuardIntvl11Jp10M = new DoubleParameter();
            this.m_otherGuardIntvl11Jp10M.Key = "OtherGuardIntervalJP10";
            this.m_otherGuardIntvl11Jp10M.DisplayName = "Other";
            this.m_otherGuardIntvl11Jp10M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Jp10M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Jp10M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Jp10M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Jp10M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Jp10M.Value = this.m_otherGuardIntvl11Jp10M.DefaultValue;
            this.m_otherGuardIntvl11Jp10M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Jp10M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Jp10M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Jp10M, "[:SENSe]:DEMod[:WLAN]:JP10:GINTerval:LENGth");

            // P5 has the key OtherGuardIntervalP5 and the short form :DEM:P5:GINT:LENG.
            this.m_otherGuardIntvl11P5M = new DoubleParameter();
            this.m_otherGuardIntvl11P5M.Key = "OtherGuardIntervalP5";
            this.m_otherGuardIntvl11P5M.DisplayName = "Other";
            this.m_otherGuardIntvl11P5M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11P5M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11P5M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11P5M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11P5M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11P5M.Value = this.m_otherGuardIntvl11P5M.DefaultValue;
            this.m_otherGuardIntvl11P5M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11P5M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11P5M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11P5M, "[:SENSe]:DEMod[:WLAN]:P5:GINTerval:LENGth");

            // AF6 starts the 11af guard lengths.
            this.m_otherGuardIntvl11Af6M = new DoubleParameter();
            this.m_otherGuardIntvl11Af6M.Key = "OtherGuardIntervalAF6";
            this.m_otherGuardIntvl11Af6M.DisplayName = "Other";
            this.m_otherGuardIntvl11Af6M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Af6M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Af6M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Af6M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Af6M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Af6M.Value = this.m_otherGuardIntvl11Af6M.DefaultValue;
            this.m_otherGuardIntvl11Af6M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Af6M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Af6M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Af6M, "[:SENSe]:DEMod[:WLAN]:AF6:GINTerval:LENGth");

            // AF7 has the same range and preset as AF6, under the key OtherGuardIntervalAF7.
            this.m_otherGuardIntvl11Af7M = new DoubleParameter();
            this.m_otherGuardIntvl11Af7M.Key = "OtherGuardIntervalAF7";
            this.m_otherGuardIntvl11Af7M.DisplayName = "Other";
            this.m_otherGuardIntvl11Af7M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Af7M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Af7M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Af7M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Af7M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Af7M.Value = this.m_otherGuardIntvl11Af7M.DefaultValue;
            this.m_otherGuardIntvl11Af7M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Af7M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Af7M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Af7M, "[:SENSe]:DEMod[:WLAN]:AF7:GINTerval:LENGth");

            // AF8 is the last of the 24 guard lengths, all sharing the label Other, the F3 format
            // and the 0.250 preset.
            this.m_otherGuardIntvl11Af8M = new DoubleParameter();
            this.m_otherGuardIntvl11Af8M.Key = "OtherGuardIntervalAF8";
            this.m_otherGuardIntvl11Af8M.DisplayName = "Other";
            this.m_otherGuardIntvl11Af8M.FormatString = "{0:F3}";
            this.m_otherGuardIntvl11Af8M.FormattedValueSuffix = "";
            this.m_otherGuardIntvl11Af8M.MaxValue = 1.0d;
            this.m_otherGuardIntvl11Af8M.MinValue = 0.0078125; // 1/128
            this.m_otherGuardIntvl11Af8M.DefaultValue = 0.250;
            this.m_otherGuardIntvl11Af8M.Value = this.m_otherGuardIntvl11Af8M.DefaultValue;
            this.m_otherGuardIntvl11Af8M.StepProvider = new SixPPDStepProvider();
            this.m_otherGuardIntvl11Af8M.RpgProvider = new ConstantStepProvider(1d);
            this.m_otherGuardIntvl11Af8M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_otherGuardIntvl11Af8M, "[:SENSe]:DEMod[:WLAN]:AF8:GINTerval:LENGth");

            // Subcarrier spacing parameter.
            this.m_subCarrSpacing11Ag = new FrequencyParameter();
            // SubCarrierSpacing keys pair with :SUBCarrier:SPACing, short form :DEM:AG:SUBC:SPAC.
            // The value is in hertz, so 312.5e3 is 312,500 Hz.
            this.m_subCarrSpacing11Ag.Key = "SubCarrierSpacingAG";
            this.m_subCarrSpacing11Ag.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ag.FormatString = "{0:A9}Hz";
            // The displayed text is given as a literal string here, set before the numeric default
            // on the lines that follow.
            this.m_subCarrSpacing11Ag.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ag.MaxValue = 1.25e6;   // 312.5 kHz * 4.0
            // With a 1 Hz minimum, the legal range is 1 Hz to 1,250,000 Hz, and the preset 312,500
            // Hz is a quarter of the maximum.
            this.m_subCarrSpacing11Ag.MinValue = 1.0d;
            this.m_subCarrSpacing11Ag.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ag.Value = this.m_subCarrSpacing11Ag.DefaultValue;
            this.m_subCarrSpacing11Ag.StepProvider = new SixPPDStepProvider();
            // With the constant knob step of 1, each detent changes this hertz value by 1 Hz.
            // Moving from 312.5 kHz to 312.6 kHz would take 100 detents.
            this.m_subCarrSpacing11Ag.RpgProvider = new ConstantStepProvider(1d);
            // The 11a/g, 11n and 11ac entries use the factory form of the fixed accuracy, while
            // the 11ax entries below construct FixedAccuracy directly. Both take 3.
            this.m_subCarrSpacing11Ag.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ag.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ag, "[:SENSe]:DEMod[:WLAN]:AG:SUBCarrier:SPACing");

            // GDO repeats the 11a/g spacing set-up under the key SubCarrierSpacingGDO and the node
            // :GDO:SUBCarrier:SPACing.
            this.m_subCarrSpacingDsssOfdm = new FrequencyParameter();
            this.m_subCarrSpacingDsssOfdm.Key = "SubCarrierSpacingGDO";
            this.m_subCarrSpacingDsssOfdm.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacingDsssOfdm.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacingDsssOfdm.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacingDsssOfdm.MaxValue = 1.25e6;
            this.m_subCarrSpacingDsssOfdm.MinValue = 1.0d;
            this.m_subCarrSpacingDsssOfdm.DefaultValue = 312.5e3;
            this.m_subCarrSpacingDsssOfdm.Value = this.m_subCarrSpacingDsssOfdm.DefaultValue;
            this.m_subCarrSpacingDsssOfdm.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacingDsssOfdm.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacingDsssOfdm.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacingDsssOfdm.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacingDsssOfdm, "[:SENSe]:DEMod[:WLAN]:GDO:SUBCarrier:SPACing");

            // N20 has the key SubCarrierSpacingN20 and the short form :DEM:N20:SUBC:SPAC, preset
            // to 312,500 Hz.
            this.m_subCarrSpacing11N20M = new FrequencyParameter();
            this.m_subCarrSpacing11N20M.Key = "SubCarrierSpacingN20";
            this.m_subCarrSpacing11N20M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11N20M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11N20M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11N20M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11N20M.MinValue = 1.0d;
            this.m_subCarrSpacing11N20M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11N20M.Value = this.m_subCarrSpacing11N20M.DefaultValue;
            this.m_subCarrSpacing11N20M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11N20M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11N20M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11N20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11N20M, "[:SENSe]:DEMod[:WLAN]:N20:SUBCarrier:SPACing");

            // N40 repeats the N20 limits, 1 Hz to 1,250,000 Hz, under its own key.
            this.m_subCarrSpacing11N40M = new FrequencyParameter();
            this.m_subCarrSpacing11N40M.Key = "SubCarrierSpacingN40";
            this.m_subCarrSpacing11N40M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11N40M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11N40M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11N40M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11N40M.MinValue = 1.0d;
            this.m_subCarrSpacing11N40M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11N40M.Value = this.m_subCarrSpacing11N40M.DefaultValue;
            this.m_subCarrSpacing11N40M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11N40M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11N40M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11N40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11N40M, "[:SENSe]:DEMod[:WLAN]:N40:SUBCarrier:SPACing");

            // AC20 starts the 11ac spacings, which keep the same 312.5 kHz preset as 11a/g.
            this.m_subCarrSpacing11Ac20M = new FrequencyParameter();
            this.m_subCarrSpacing11Ac20M.Key = "SubCarrierSpacingAC20";
            this.m_subCarrSpacing11Ac20M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ac20M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ac20M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ac20M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ac20M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ac20M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ac20M.Value = this.m_subCarrSpacing11Ac20M.DefaultValue;
            this.m_subCarrSpacing11Ac20M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ac20M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ac20M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ac20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ac20M, "[:SENSe]:DEMod[:WLAN]:AC20:SUBCarrier:SPACing");

            // The short form for AC40 is :DEM:AC40:SUBC:SPAC.
            this.m_subCarrSpacing11Ac40M = new FrequencyParameter();
            this.m_subCarrSpacing11Ac40M.Key = "SubCarrierSpacingAC40";
            this.m_subCarrSpacing11Ac40M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ac40M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ac40M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ac40M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ac40M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ac40M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ac40M.Value = this.m_subCarrSpacing11Ac40M.DefaultValue;
            this.m_subCarrSpacing11Ac40M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ac40M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ac40M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ac40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ac40M, "[:SENSe]:DEMod[:WLAN]:AC40:SUBCarrier:SPACing");

            // AC80 uses AccuracyFactory.Fixed(3), like the other 11ac spacings.
            this.m_subCarrSpacing11Ac80M = new FrequencyParameter();
            this.m_subCarrSpacing11Ac80M.Key = "SubCarrierSpacingAC80";
            this.m_subCarrSpacing11Ac80M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ac80M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ac80M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ac80M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ac80M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ac80M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ac80M.Value = this.m_subCarrSpacing11Ac80M.DefaultValue;
            this.m_subCarrSpacing11Ac80M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ac80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ac80M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ac80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ac80M, "[:SENSe]:DEMod[:WLAN]:AC80:SUBCarrier:SPACing");

            // The field is m_subCarrSpacing11AcTwo80M, while the key and node use ACT80.
            this.m_subCarrSpacing11AcTwo80M = new FrequencyParameter();
            this.m_subCarrSpacing11AcTwo80M.Key = "SubCarrierSpacingACT80";
            this.m_subCarrSpacing11AcTwo80M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11AcTwo80M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11AcTwo80M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11AcTwo80M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11AcTwo80M.MinValue = 1.0d;
            this.m_subCarrSpacing11AcTwo80M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11AcTwo80M.Value = this.m_subCarrSpacing11AcTwo80M.DefaultValue;
            this.m_subCarrSpacing11AcTwo80M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11AcTwo80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11AcTwo80M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11AcTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11AcTwo80M, "[:SENSe]:DEMod[:WLAN]:ACT80:SUBCarrier:SPACing");

            // AC160 is the last spacing to use the factory form of the fixed accuracy before the
            // 11ax entries.
            this.m_subCarrSpacing11Ac160M = new FrequencyParameter();
            this.m_subCarrSpacing11Ac160M.Key = "SubCarrierSpacingAC160";
            this.m_subCarrSpacing11Ac160M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ac160M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ac160M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ac160M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ac160M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ac160M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ac160M.Value = this.m_subCarrSpacing11Ac160M.DefaultValue;
            this.m_subCarrSpacing11Ac160M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ac160M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ac160M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ac160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ac160M, "[:SENSe]:DEMod[:WLAN]:AC160:SUBCarrier:SPACing");

            // AX20 has two spacing parameters: this one, capped at 1.25 MHz, and the HE one
            // further down, capped at 312.5 kHz. Each has its own key and command.
            this.m_subCarrSpacing11Ax20M = new FrequencyParameter();
            this.m_subCarrSpacing11Ax20M.Key = "SubCarrierSpacingAX20";
            this.m_subCarrSpacing11Ax20M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ax20M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ax20M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ax20M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ax20M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ax20M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ax20M.Value = this.m_subCarrSpacing11Ax20M.DefaultValue;
            this.m_subCarrSpacing11Ax20M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ax20M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ax20M.Accuracy = new FixedAccuracy(3);
            this.m_subCarrSpacing11Ax20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ax20M, "[:SENSe]:DEMod[:WLAN]:AX20:SUBCarrier:SPACing");

            // AX40 has the key SubCarrierSpacingAX40 and the short form :DEM:AX40:SUBC:SPAC.
            this.m_subCarrSpacing11Ax40M = new FrequencyParameter();
            this.m_subCarrSpacing11Ax40M.Key = "SubCarrierSpacingAX40";
            this.m_subCarrSpacing11Ax40M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ax40M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ax40M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ax40M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ax40M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ax40M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ax40M.Value = this.m_subCarrSpacing11Ax40M.DefaultValue;
            this.m_subCarrSpacing11Ax40M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ax40M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ax40M.Accuracy = new FixedAccuracy(3);
            this.m_subCarrSpacing11Ax40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ax40M, "[:SENSe]:DEMod[:WLAN]:AX40:SUBCarrier:SPACing");

            // AX80 keeps the legacy 312.5 kHz preset here, even though its HE spacing starts at a
            // quarter of that.
            this.m_subCarrSpacing11Ax80M = new FrequencyParameter();
            this.m_subCarrSpacing11Ax80M.Key = "SubCarrierSpacingAX80";
            this.m_subCarrSpacing11Ax80M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ax80M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ax80M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ax80M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ax80M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ax80M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ax80M.Value = this.m_subCarrSpacing11Ax80M.DefaultValue;
            this.m_subCarrSpacing11Ax80M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ax80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ax80M.Accuracy = new FixedAccuracy(3);
            this.m_subCarrSpacing11Ax80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ax80M, "[:SENSe]:DEMod[:WLAN]:AX80:SUBCarrier:SPACing");

            // The field spells the variant AxTwo80M, while the key SubCarrierSpacingAXT80 uses
            // AXT80.
            this.m_subCarrSpacing11AxTwo80M = new FrequencyParameter();
            this.m_subCarrSpacing11AxTwo80M.Key = "SubCarrierSpacingAXT80";
            this.m_subCarrSpacing11AxTwo80M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11AxTwo80M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11AxTwo80M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11AxTwo80M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11AxTwo80M.MinValue = 1.0d;
            this.m_subCarrSpacing11AxTwo80M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11AxTwo80M.Value = this.m_subCarrSpacing11AxTwo80M.DefaultValue;
            this.m_subCarrSpacing11AxTwo80M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11AxTwo80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11AxTwo80M.Accuracy = new FixedAccuracy(3);
            this.m_subCarrSpacing11AxTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11AxTwo80M, "[:SENSe]:DEMod[:WLAN]:AXT80:SUBCarrier:SPACing");

            // AX160 is the last of the five legacy 11ax spacings.
            this.m_subCarrSpacing11Ax160M = new FrequencyParameter();
            this.m_subCarrSpacing11Ax160M.Key = "SubCarrierSpacingAX160";
            this.m_subCarrSpacing11Ax160M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ax160M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ax160M.FormattedValue = "312.5 kHz";
            this.m_subCarrSpacing11Ax160M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Ax160M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ax160M.DefaultValue = 312.5e3;
            this.m_subCarrSpacing11Ax160M.Value = this.m_subCarrSpacing11Ax160M.DefaultValue;
            this.m_subCarrSpacing11Ax160M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ax160M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ax160M.Accuracy = new FixedAccuracy(3);
            this.m_subCarrSpacing11Ax160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ax160M, "[:SENSe]:DEMod[:WLAN]:AX160:SUBCarrier:SPACing");

            // These are the 11ax HE subcarrier spacings. The default is 312.5 kHz × 0.25 = 78.125
            // kHz, and the maximum is held at 312.5 kHz rather than the 1.25 MHz used by the
            // legacy spacings above.
            this.m_HEsubCarrSpacing11Ax20M = new FrequencyParameter();
            // HE keys insert HE before SubCarrierSpacing, and the command uses the HESCarrier
            // node. The short form :DEM:AX20:HESC:SPAC is distinct from :DEM:AX20:SUBC:SPAC on the
            // same variant.
            this.m_HEsubCarrSpacing11Ax20M.Key = "HESubCarrierSpacingAX20";
            this.m_HEsubCarrSpacing11Ax20M.DisplayName = "HE SubCarrier Spacing";
            this.m_HEsubCarrSpacing11Ax20M.FormatString = "{0:A9}Hz";
            this.m_HEsubCarrSpacing11Ax20M.FormattedValue = "78.125 kHz";
            this.m_HEsubCarrSpacing11Ax20M.MaxValue = 1 * 312.5e3;   // 312.5 kHz * 1.0
            this.m_HEsubCarrSpacing11Ax20M.MinValue = 1.0d;
            // The default is written as a product, not a literal. Changing the factor 0.25 changes
            // the number but not the FormattedValue string set above.
            this.m_HEsubCarrSpacing11Ax20M.DefaultValue = 312.5e3 * 0.25;
            this.m_HEsubCarrSpacing11Ax20M.Value = this.m_HEsubCarrSpacing11Ax20M.DefaultValue;
            this.m_HEsubCarrSpacing11Ax20M.StepProvider = new SixPPDStepProvider();
            this.m_HEsubCarrSpacing11Ax20M.RpgProvider = new ConstantStepProvider(1d);
            this.m_HEsubCarrSpacing11Ax20M.Accuracy = new FixedAccuracy(3);
            this.m_HEsubCarrSpacing11Ax20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HEsubCarrSpacing11Ax20M, "[:SENSe]:DEMod[:WLAN]:AX20:HESCarrier:SPACing");

            // AX40's HE spacing has the same 1 Hz to 312,500 Hz range and the 78,125 Hz preset.
            this.m_HEsubCarrSpacing11Ax40M = new FrequencyParameter();
            this.m_HEsubCarrSpacing11Ax40M.Key = "HESubCarrierSpacingAX40";
            this.m_HEsubCarrSpacing11Ax40M.DisplayName = "HE SubCarrier Spacing";
            this.m_HEsubCarrSpacing11Ax40M.FormatString = "{0:A9}Hz";
            this.m_HEsubCarrSpacing11Ax40M.FormattedValue = "78.125 kHz";
            this.m_HEsubCarrSpacing11Ax40M.MaxValue = 1 * 312.5e3;   // 312.5 kHz * 1.0
            this.m_HEsubCarrSpacing11Ax40M.MinValue = 1.0d;
            this.m_HEsubCarrSpacing11Ax40M.DefaultValue = 312.5e3 * 0.25;
            this.m_HEsubCarrSpacing11Ax40M.Value = this.m_HEsubCarrSpacing11Ax40M.DefaultValue;
            this.m_HEsubCarrSpacing11Ax40M.StepProvider = new SixPPDStepProvider();
            this.m_HEsubCarrSpacing11Ax40M.RpgProvider = new ConstantStepProvider(1d);
            this.m_HEsubCarrSpacing11Ax40M.Accuracy = new FixedAccuracy(3);
            this.m_HEsubCarrSpacing11Ax40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HEsubCarrSpacing11Ax40M, "[:SENSe]:DEMod[:WLAN]:AX40:HESCarrier:SPACing");

            // AX80 has the key HESubCarrierSpacingAX80 and the node :AX80:HESCarrier:SPACing.
            this.m_HEsubCarrSpacing11Ax80M = new FrequencyParameter();
            this.m_HEsubCarrSpacing11Ax80M.Key = "HESubCarrierSpacingAX80";
            this.m_HEsubCarrSpacing11Ax80M.DisplayName = "HE SubCarrier Spacing";
            this.m_HEsubCarrSpacing11Ax80M.FormatString = "{0:A9}Hz";
            this.m_HEsubCarrSpacing11Ax80M.FormattedValue = "78.125 kHz";
            this.m_HEsubCarrSpacing11Ax80M.MaxValue = 1 * 312.5e3;   // 312.5 kHz * 1.0
            this.m_HEsubCarrSpacing11Ax80M.MinValue = 1.0d;
            this.m_HEsubCarrSpacing11Ax80M.DefaultValue = 312.5e3 * 0.25;
            this.m_HEsubCarrSpacing11Ax80M.Value = this.m_HEsubCarrSpacing11Ax80M.DefaultValue;
            this.m_HEsubCarrSpacing11Ax80M.StepProvider = new SixPPDStepProvider();
            this.m_HEsubCarrSpacing11Ax80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_HEsubCarrSpacing11Ax80M.Accuracy = new FixedAccuracy(3);
            this.m_HEsubCarrSpacing11Ax80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HEsubCarrSpacing11Ax80M, "[:SENSe]:DEMod[:WLAN]:AX80:HESCarrier:SPACing");

            // The field is m_HEsubCarrSpacing11AxTwo80M, while the key and node use AXT80.
            this.m_HEsubCarrSpacing11AxTwo80M = new FrequencyParameter();
            this.m_HEsubCarrSpacing11AxTwo80M.Key = "HESubCarrierSpacingAXT80";
            this.m_HEsubCarrSpacing11AxTwo80M.DisplayName = "HE SubCarrier Spacing";
            this.m_HEsubCarrSpacing11AxTwo80M.FormatString = "{0:A9}Hz";
            this.m_HEsubCarrSpacing11AxTwo80M.FormattedValue = "78.125 kHz";
            this.m_HEsubCarrSpacing11AxTwo80M.MaxValue = 1 * 312.5e3;   // 312.5 kHz * 1.0
            this.m_HEsubCarrSpacing11AxTwo80M.MinValue = 1.0d;
            this.m_HEsubCarrSpacing11AxTwo80M.DefaultValue = 312.5e3 * 0.25;
            this.m_HEsubCarrSpacing11AxTwo80M.Value = this.m_HEsubCarrSpacing11AxTwo80M.DefaultValue;
            this.m_HEsubCarrSpacing11AxTwo80M.StepProvider = new SixPPDStepProvider();
            this.m_HEsubCarrSpacing11AxTwo80M.RpgProvider = new ConstantStepProvider(1d);
            this.m_HEsubCarrSpacing11AxTwo80M.Accuracy = new FixedAccuracy(3);
            this.m_HEsubCarrSpacing11AxTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HEsubCarrSpacing11AxTwo80M, "[:SENSe]:DEMod[:WLAN]:AXT80:HESCarrier:SPACing");

            // AX160 is the last of the five HE spacings, one for each 11ax variant.
            this.m_HEsubCarrSpacing11Ax160M = new FrequencyParameter();
            this.m_HEsubCarrSpacing11Ax160M.Key = "HESubCarrierSpacingAX160";
            this.m_HEsubCarrSpacing11Ax160M.DisplayName = "HE SubCarrier Spacing";
            this.m_HEsubCarrSpacing11Ax160M.FormatString = "{0:A9}Hz";
            this.m_HEsubCarrSpacing11Ax160M.FormattedValue = "78.125 kHz";
            this.m_HEsubCarrSpacing11Ax160M.MaxValue = 1 * 312.5e3;   // 312.5 kHz * 1.0
            this.m_HEsubCarrSpacing11Ax160M.MinValue = 1.0d;
            this.m_HEsubCarrSpacing11Ax160M.DefaultValue = 312.5e3 * 0.25;
            this.m_HEsubCarrSpacing11Ax160M.Value = this.m_HEsubCarrSpacing11Ax160M.DefaultValue;
            this.m_HEsubCarrSpacing11Ax160M.StepProvider = new SixPPDStepProvider();
            this.m_HEsubCarrSpacing11Ax160M.RpgProvider = new ConstantStepProvider(1d);
            this.m_HEsubCarrSpacing11Ax160M.Accuracy = new FixedAccuracy(3);
            this.m_HEsubCarrSpacing11Ax160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HEsubCarrSpacing11Ax160M, "[:SENSe]:DEMod[:WLAN]:AX160:HESCarrier:SPACing");

            // The 11ah variants default to 31.25 kHz, which is one tenth of 312.5 kHz, but keep
            // the same 1.25 MHz maximum.
            this.m_subCarrSpacing11Ah1M = new FrequencyParameter();
            this.m_subCarrSpacing11Ah1M.Key = "SubCarrierSpacingAH1";
            this.m_subCarrSpacing11Ah1M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ah1M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ah1M.FormattedValue = "31.25 kHz";
            this.m_subCarrSpacing11Ah1M.MaxValue = 1.25e6;   // 312.5 kHz * 4.0
            this.m_subCarrSpacing11Ah1M.MinValue = 1.0d;
            // 31.25e3 is 31,250 Hz. With the 1,250,000 Hz maximum, the preset is one fortieth of
            // the maximum.
            this.m_subCarrSpacing11Ah1M.DefaultValue = 31.25e3;
            this.m_subCarrSpacing11Ah1M.Value = this.m_subCarrSpacing11Ah1M.DefaultValue;
            this.m_subCarrSpacing11Ah1M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ah1M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ah1M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ah1M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ah1M, "[:SENSe]:DEMod[:WLAN]:AH1:SUBCarrier:SPACing");

            // AH2 repeats the AH1 spacing set-up under the key SubCarrierSpacingAH2.
            this.m_subCarrSpacing11Ah2M = new FrequencyParameter();
            this.m_subCarrSpacing11Ah2M.Key = "SubCarrierSpacingAH2";
            this.m_subCarrSpacing11Ah2M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ah2M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ah2M.FormattedValue = "31.25 kHz";
            this.m_subCarrSpacing11Ah2M.MaxValue = 1.25e6;   // 312.5 kHz * 4.0
            this.m_subCarrSpacing11Ah2M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ah2M.DefaultValue = 31.25e3;
            this.m_subCarrSpacing11Ah2M.Value = this.m_subCarrSpacing11Ah2M.DefaultValue;
            this.m_subCarrSpacing11Ah2M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ah2M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ah2M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ah2M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ah2M, "[:SENSe]:DEMod[:WLAN]:AH2:SUBCarrier:SPACing");

            // The short form for AH4 is :DEM:AH4:SUBC:SPAC, with a 31,250 Hz preset.
            this.m_subCarrSpacing11Ah4M = new FrequencyParameter();
            this.m_subCarrSpacing11Ah4M.Key = "SubCarrierSpacingAH4";
            this.m_subCarrSpacing11Ah4M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ah4M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ah4M.FormattedValue = "31.25 kHz";
            this.m_subCarrSpacing11Ah4M.MaxValue = 1.25e6;   // 312.5 kHz * 4.0
            this.m_subCarrSpacing11Ah4M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ah4M.DefaultValue = 31.25e3;
            this.m_subCarrSpacing11Ah4M.Value = this.m_subCarrSpacing11Ah4M.DefaultValue;
            this.m_subCarrSpacing11Ah4M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ah4M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ah4M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ah4M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ah4M, "[:SENSe]:DEMod[:WLAN]:AH4:SUBCarrier:SPACing");

            // AH8 keeps the 1 Hz to 1.25 MHz limits and the factory fixed accuracy.
            this.m_subCarrSpacing11Ah8M = new FrequencyParameter();
            this.m_subCarrSpacing11Ah8M.Key = "SubCarrierSpacingAH8";
            this.m_subCarrSpacing11Ah8M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ah8M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ah8M.FormattedValue = "31.25 kHz";
            this.m_subCarrSpacing11Ah8M.MaxValue = 1.25e6;   // 312.5 kHz * 4.0
            this.m_subCarrSpacing11Ah8M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ah8M.DefaultValue = 31.25e3;
            this.m_subCarrSpacing11Ah8M.Value = this.m_subCarrSpacing11Ah8M.DefaultValue;
            this.m_subCarrSpacing11Ah8M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ah8M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ah8M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ah8M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ah8M, "[:SENSe]:DEMod[:WLAN]:AH8:SUBCarrier:SPACing");

            // AH16 is the last 11ah spacing.
            this.m_subCarrSpacing11Ah16M = new FrequencyParameter();
            this.m_subCarrSpacing11Ah16M.Key = "SubCarrierSpacingAH16";
            this.m_subCarrSpacing11Ah16M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Ah16M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Ah16M.FormattedValue = "31.25 kHz";
            this.m_subCarrSpacing11Ah16M.MaxValue = 1.25e6;   // 312.5 kHz * 4.0
            this.m_subCarrSpacing11Ah16M.MinValue = 1.0d;
            this.m_subCarrSpacing11Ah16M.DefaultValue = 31.25e3;
            this.m_subCarrSpacing11Ah16M.Value = this.m_subCarrSpacing11Ah16M.DefaultValue;
            this.m_subCarrSpacing11Ah16M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Ah16M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Ah16M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Ah16M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Ah16M, "[:SENSe]:DEMod[:WLAN]:AH16:SUBCarrier:SPACing");


            // JP10 keeps the 1 Hz to 1.25 MHz limits and the factory form of the fixed accuracy.
            // Its default is 156.25e3, that is 156,250 Hz.
            this.m_subCarrSpacing11Jp10M = new FrequencyParameter();
            this.m_subCarrSpacing11Jp10M.Key = "SubCarrierSpacingJP10";
            this.m_subCarrSpacing11Jp10M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Jp10M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Jp10M.FormattedValue = "31.25 kHz";
            this.m_subCarrSpacing11Jp10M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Jp10M.MinValue = 1.0d;
            this.m_subCarrSpacing11Jp10M.DefaultValue = 156.25e3;
            this.m_subCarrSpacing11Jp10M.Value = this.m_subCarrSpacing11Jp10M.DefaultValue;
            this.m_subCarrSpacing11Jp10M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Jp10M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Jp10M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Jp10M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Jp10M, "[:SENSe]:DEMod[:WLAN]:JP10:SUBCarrier:SPACing");

            // P5's default of 78.125e3, that is 78,125 Hz, is the same number the 11ax HE spacings
            // reach as 312.5e3 × 0.25.
            this.m_subCarrSpacing11P5M = new FrequencyParameter();
            this.m_subCarrSpacing11P5M.Key = "SubCarrierSpacingP5";
            this.m_subCarrSpacing11P5M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11P5M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11P5M.FormattedValue = "31.25 kHz";
            this.m_subCarrSpacing11P5M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11P5M.MinValue = 1.0d;
            this.m_subCarrSpacing11P5M.DefaultValue = 78.125e3;
            this.m_subCarrSpacing11P5M.Value = this.m_subCarrSpacing11P5M.DefaultValue;
            this.m_subCarrSpacing11P5M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11P5M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11P5M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11P5M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11P5M, "[:SENSe]:DEMod[:WLAN]:P5:SUBCarrier:SPACing");

            // AF6 and AF7 share the same default expression and text. AF8 differs only in dividing
            // by 720 instead of 960.
            this.m_subCarrSpacing11Af6M = new FrequencyParameter();
            this.m_subCarrSpacing11Af6M.Key = "SubCarrierSpacingAF6";
            this.m_subCarrSpacing11Af6M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Af6M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Af6M.FormattedValue = "41.667 kHz";
            this.m_subCarrSpacing11Af6M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Af6M.MinValue = 1.0d;
            // The default is 40 MHz / 960 = 41,666.67 Hz, which the three-decimal display shows as
            // 41.667 kHz.
            this.m_subCarrSpacing11Af6M.DefaultValue = 40e6 / 960;
            this.m_subCarrSpacing11Af6M.Value = this.m_subCarrSpacing11Af6M.DefaultValue;
            this.m_subCarrSpacing11Af6M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Af6M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Af6M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Af6M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Af6M, "[:SENSe]:DEMod[:WLAN]:AF6:SUBCarrier:SPACing");

            // AF7 repeats AF6's expression, 40e6 / 960. Both are evaluated as the same double
            // division, so the two defaults are exactly the same number.
            this.m_subCarrSpacing11Af7M = new FrequencyParameter();
            this.m_subCarrSpacing11Af7M.Key = "SubCarrierSpacingAF7";
            this.m_subCarrSpacing11Af7M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Af7M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Af7M.FormattedValue = "41.667 kHz";
            this.m_subCarrSpacing11Af7M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Af7M.MinValue = 1.0d;
            this.m_subCarrSpacing11Af7M.DefaultValue = 40e6 / 960;
            this.m_subCarrSpacing11Af7M.Value = this.m_subCarrSpacing11Af7M.DefaultValue;
            this.m_subCarrSpacing11Af7M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Af7M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Af7M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Af7M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_subCarrSpacing11Af7M, "[:SENSe]:DEMod[:WLAN]:AF7:SUBCarrier:SPACing");

            // The ratio of the AF8 and AF6 defaults is 960 / 720 = 4/3. For example, 41,666.67 Hz
            // × 4/3 gives 55,555.56 Hz.
            this.m_subCarrSpacing11Af8M = new FrequencyParameter();
            this.m_subCarrSpacing11Af8M.Key = "SubCarrierSpacingAF8";
            this.m_subCarrSpacing11Af8M.DisplayName = "SubCarrier Spacing";
            this.m_subCarrSpacing11Af8M.FormatString = "{0:A9}Hz";
            this.m_subCarrSpacing11Af8M.FormattedValue = "55.556 kHz";
            this.m_subCarrSpacing11Af8M.MaxValue = 1.25e6;
            this.m_subCarrSpacing11Af8M.MinValue = 1.0d;
            // The default is 40 MHz / 720 = 55,555.56 Hz, shown as 55.556 kHz.
            this.m_subCarrSpacing11Af8M.DefaultValue = 40e6 / 720;
            this.m_subCarrSpacing11Af8M.Value = this.m_subCarrSpacing11Af8M.DefaultValue;
            this.m_subCarrSpacing11Af8M.StepProvider = new SixPPDStepProvider();
            this.m_subCarrSpacing11Af8M.RpgProvider = new ConstantStepProvider(1d);
            this.m_subCarrSpacing11Af8M.Accuracy = AccuracyFactory.Fixed(3);
            this.m_subCarrSpacing11Af8M.SaveRecallType = SaveRecallType.Sequence;
            // AF8 is the last spacing, and the short form of its command is :DEM:AF8:SUBC:SPAC.
            base.SetScpiCommand(this.m_subCarrSpacing11Af8M, "[:SENSe]:DEMod[:WLAN]:AF8:SUBCarrier:SPACing");

            // This flag and the next one are internal booleans with no remote command. They
            // default to true and are carried through save and recall.
            this.m_IsPartialConfigRu = new BooleanParameter();
            // Neither flag gets a display name, so in this constructor their only settings are
            // key, default and the sequence save/recall type.
            this.m_IsPartialConfigRu.Key = "IsPartialConfigRu";
            this.m_IsPartialConfigRu.DefaultValue = true;
            this.m_IsPartialConfigRu.Value = this.m_IsPartialConfigRu.DefaultValue;
            this.m_IsPartialConfigRu.SaveRecallType = SaveRecallType.Sequence;

            this.m_IsLastTimeUpdatingRuInfo = new BooleanParameter();
            // The key IsLastTimeUpdatingRu drops the Info ending that the field name
            // m_IsLastTimeUpdatingRuInfo carries.
            this.m_IsLastTimeUpdatingRuInfo.Key = "IsLastTimeUpdatingRu";
            this.m_IsLastTimeUpdatingRuInfo.DefaultValue = true;
            this.m_IsLastTimeUpdatingRuInfo.Value = this.m_IsLastTimeUpdatingRuInfo.DefaultValue;
            this.m_IsLastTimeUpdatingRuInfo.SaveRecallType = SaveRecallType.Sequence;

            // The RU size, RU state and MCS lists each start empty and are each capped at 74
            // entries.
            this.m_RuSizeList = new ListParameter();
            // The keys of the RU and per-user vectors all start with Vector- and are written as
            // phrases with spaces.
            this.m_RuSizeList.Key = "Vector-RU Size";            
            this.m_RuSizeList.DisplayName = "RU Size";
            // Elements are typed by a fresh EnumParameter<WlanRuSize>, so each entry is a
            // WlanRuSize value. The empty WlanRuSize array gives a zero-length default.
            this.m_RuSizeList.ElementType = new EnumParameter<WlanRuSize>(true);
            this.m_RuSizeList.DefaultValue = new ListValue(new WlanRuSize[0]);
            this.m_RuSizeList.Value = this.m_RuSizeList.DefaultValue;
            this.m_RuSizeList.MaxLength = 74;
            this.m_RuSizeList.SaveRecallType = SaveRecallType.Sequence;

            this.m_RuStateList = new ListParameter();
            this.m_RuStateList.Key = "Vector-RU State";            
            // The state list's elements are plain BooleanParameter instances, and its default is
            // an empty bool array, so at preset no RU has a state entry.
            this.m_RuStateList.ElementType = new BooleanParameter();
            this.m_RuStateList.DisplayName = "RU State";
            this.m_RuStateList.DefaultValue = new ListValue(new bool[0]);
            this.m_RuStateList.Value = this.m_RuStateList.DefaultValue;
            this.m_RuStateList.MaxLength = 74;
            this.m_RuStateList.SaveRecallType = SaveRecallType.Sequence;

            // Each per-RU and per-user vector starts with a single entry of 1, which describes one
            // RU with one user, one Tx chain and one stream.
            int[] defaultValue1 = { 1 };
            // The count vectors use SAListParameter<int> rather than ListParameter. None of these
            // four is given a MaxLength or a DisplayName here, unlike the three ListParameter
            // lists.
            this.m_NumOfUsersPerRuV = new SAListParameter<int>();
            this.m_NumOfUsersPerRuV.Key = "Vector-Number of Users Per each RU";
            // Each default gets its own array, defaultValue1, 2 and 3. So even if SAListValue
            // keeps the array it is given, no two parameters hold the same array object.
            this.m_NumOfUsersPerRuV.DefaultValue = new SAListValue<int>(defaultValue1);
            this.m_NumOfUsersPerRuV.Value = this.m_NumOfUsersPerRuV.DefaultValue;
            this.m_NumOfUsersPerRuV.SaveRecallType = SaveRecallType.Sequence;

            int[] defaultValue2 = { 1 };
            this.m_NumOfTxChainsPerRuV = new SAListParameter<int>();
            this.m_NumOfTxChainsPerRuV.Key = "Vector-Number of Tx Chains Per each RU";
            // The Tx chain count vector starts as the single-entry vector {1}, like the
            // users-per-RU vector above it.
            this.m_NumOfTxChainsPerRuV.DefaultValue = new SAListValue<int>(defaultValue2);
            this.m_NumOfTxChainsPerRuV.Value = this.m_NumOfTxChainsPerRuV.DefaultValue;
            this.m_NumOfTxChainsPerRuV.SaveRecallType = SaveRecallType.Sequence;

            int[] defaultValue3 = { 1 };
            this.m_NumOfStsPerUserV = new SAListParameter<int>();
            this.m_NumOfStsPerUserV.Key = "Vector-Number of STS Per each user in each RU";
            // The STS vector is keyed per user in each RU, while the two above are keyed per RU.
            // All three start at {1}.
            this.m_NumOfStsPerUserV.DefaultValue = new SAListValue<int>(defaultValue3);
            this.m_NumOfStsPerUserV.Value = this.m_NumOfStsPerUserV.DefaultValue;
            this.m_NumOfStsPerUserV.SaveRecallType = SaveRecallType.Sequence;

            // A new int[1] holds one element equal to 0, so the per-user modulation format starts
            // at the first format code.
            int[] defaultValue = new int[1];
            this.m_ModulationFormatPerUserV = new SAListParameter<int>();
            // The modulation format vector is the only count-style vector whose default entry is 0
            // rather than 1.
            this.m_ModulationFormatPerUserV.Key = "Vector-Modulation Format Per each user in each RU";
            this.m_ModulationFormatPerUserV.DefaultValue = new SAListValue<int>(defaultValue);
            this.m_ModulationFormatPerUserV.Value = this.m_ModulationFormatPerUserV.DefaultValue;
            this.m_ModulationFormatPerUserV.SaveRecallType = SaveRecallType.Sequence;

            this.m_RuMcsList = new ListParameter();
            this.m_RuMcsList.Key = "Vector-MCS Per each user in each RU";            
            // Although its key says per user in each RU, this is a ListParameter of Mcs enum
            // values, not an SAListParameter<int> like the per-user vectors above.
            this.m_RuMcsList.ElementType = new EnumParameter<Mcs>(true);
            this.m_RuMcsList.DisplayName = "MCS";
            this.m_RuMcsList.DefaultValue = new ListValue(new Mcs[0]);
            this.m_RuMcsList.Value = this.m_RuMcsList.DefaultValue;
            this.m_RuMcsList.MaxLength = 74;
            this.m_RuMcsList.SaveRecallType = SaveRecallType.Sequence;

            this.m_ImportFileValid = new BooleanParameter();
            // Import File Valid starts true and is saved with the sequence. It has no display name
            // or remote command here.
            this.m_ImportFileValid.Key = "Import File Valid";
            this.m_ImportFileValid.DefaultValue = true;
            this.m_ImportFileValid.Value = this.m_ImportFileValid.DefaultValue;
            this.m_ImportFileValid.SaveRecallType = SaveRecallType.Sequence;            

            // The SIG-B symbol count is limited to 1 through 20 and defaults to 1.
            this.m_SIGBSymbols = new IntParameter();
            this.m_SIGBSymbols.Key = "SIG-B Symbols";
            this.m_SIGBSymbols.DisplayName = "SIG-B Symbols";
            this.m_SIGBSymbols.MinValue = 1;
            // The range is 1 to 20 inclusive, so the preset of 1 sits at the lower bound.
            this.m_SIGBSymbols.MaxValue = 20;
            this.m_SIGBSymbols.DefaultValue = 1;
            this.m_SIGBSymbols.Value = this.m_SIGBSymbols.DefaultValue;
            // The short form is :DEM:SIGB:COUN. Among the parameters given a remote command in
            // this constructor, this is the only one not given a SaveRecallType.
            base.SetScpiCommand(this.m_SIGBSymbols, "[:SENSe]:DEMod[:WLAN]:SIGB:COUNt");

            // This HE LTF size has no key-specific remote command and SaveRecallType.None, so it
            // is not restored by recall. The per-bandwidth HE LTF sizes below are the ones that
            // are saved.
            this.m_HeLtfSize = new EnumParameter<WlanHeLtfSize>(true);
            this.m_HeLtfSize.DisplayName = "HE LTF Size";
            // This parameter is the generic EnumParameter<WlanHeLtfSize>. The per-variant HE LTF
            // sizes below use the non-generic EnumParameter with typeof(WlanHeLtfSize), and all
            // share the same default.
            this.m_HeLtfSize.Key = "HeLtfSize";
            this.m_HeLtfSize.DefaultValue = BriroDor.Types.WlanHeLtfSize.Ltf4xWith0DotEightGi;
            this.m_HeLtfSize.Value = this.m_HeLtfSize.DefaultValue;
            this.m_HeLtfSize.SaveRecallType = SaveRecallType.None;

            // Only the 11ax variants have an HE LTF size, five in all, keyed HeLtfSize plus AX20,
            // AX40, AX80, AX160 and AXT80. Their commands end in :HLTF:SIZE, for example
            // :DEM:AX20:HLTF:SIZE.
            this.m_HeLtfSize11ax20M = new EnumParameter(typeof(WlanHeLtfSize), true);
            this.m_HeLtfSize11ax20M.Key = "HeLtfSizeAX20";
            this.m_HeLtfSize11ax20M.DisplayName = "HE LTF Size";
            this.m_HeLtfSize11ax20M.DefaultValue = BriroDor.Types.WlanHeLtfSize.Ltf4xWith0DotEightGi;
            this.m_HeLtfSize11ax20M.Value = this.m_HeLtfSize11ax20M.DefaultValue;
            this.m_HeLtfSize11ax20M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HeLtfSize11ax20M, "[:SENSe]:DEMod[:WLAN]:AX20:HLTF:SIZE", true, true);

            // AX40 is registered with the same two true flags used for the enum settings, under
            // the key HeLtfSizeAX40.
            this.m_HeLtfSize11ax40M = new EnumParameter(typeof(WlanHeLtfSize), true);
            this.m_HeLtfSize11ax40M.Key = "HeLtfSizeAX40";
            this.m_HeLtfSize11ax40M.DisplayName = "HE LTF Size";
            this.m_HeLtfSize11ax40M.DefaultValue = BriroDor.Types.WlanHeLtfSize.Ltf4xWith0DotEightGi;
            this.m_HeLtfSize11ax40M.Value = this.m_HeLtfSize11ax40M.DefaultValue;
            this.m_HeLtfSize11ax40M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HeLtfSize11ax40M, "[:SENSe]:DEMod[:WLAN]:AX40:HLTF:SIZE", true, true);

            // AX80 starts at Ltf4xWith0DotEightGi, like every HE LTF size here.
            this.m_HeLtfSize11ax80M = new EnumParameter(typeof(WlanHeLtfSize), true);
            this.m_HeLtfSize11ax80M.Key = "HeLtfSizeAX80";
            this.m_HeLtfSize11ax80M.DisplayName = "HE LTF Size";
            this.m_HeLtfSize11ax80M.DefaultValue = BriroDor.Types.WlanHeLtfSize.Ltf4xWith0DotEightGi;
            this.m_HeLtfSize11ax80M.Value = this.m_HeLtfSize11ax80M.DefaultValue;
            this.m_HeLtfSize11ax80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HeLtfSize11ax80M, "[:SENSe]:DEMod[:WLAN]:AX80:HLTF:SIZE", true, true);

            // AX160 is built before AXT80 in this group, though the other 11ax groups list AXT80
            // first.
            this.m_HeLtfSize11ax160M = new EnumParameter(typeof(WlanHeLtfSize), true);
            this.m_HeLtfSize11ax160M.Key = "HeLtfSizeAX160";
            this.m_HeLtfSize11ax160M.DisplayName = "HE LTF Size";
            this.m_HeLtfSize11ax160M.DefaultValue = BriroDor.Types.WlanHeLtfSize.Ltf4xWith0DotEightGi;
            this.m_HeLtfSize11ax160M.Value = this.m_HeLtfSize11ax160M.DefaultValue;
            this.m_HeLtfSize11ax160M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HeLtfSize11ax160M, "[:SENSe]:DEMod[:WLAN]:AX160:HLTF:SIZE", true, true);

            // The field names in this group use lower-case ax, as in m_HeLtfSize11axTwo80M, while
            // the key and node use AXT80.
            this.m_HeLtfSize11axTwo80M = new EnumParameter(typeof(WlanHeLtfSize), true);
            this.m_HeLtfSize11axTwo80M.Key = "HeLtfSizeAXT80";
            this.m_HeLtfSize11axTwo80M.DisplayName = "HE LTF Size";
            this.m_HeLtfSize11axTwo80M.DefaultValue = BriroDor.Types.WlanHeLtfSize.Ltf4xWith0DotEightGi;
            this.m_HeLtfSize11axTwo80M.Value = this.m_HeLtfSize11axTwo80M.DefaultValue;
            this.m_HeLtfSize11axTwo80M.SaveRecallType = SaveRecallType.Sequence;
            base.SetScpiCommand(this.m_HeLtfSize11axTwo80M, "[:SENSe]:DEMod[:WLAN]:AXT80:HLTF:SIZE", true, true);

            // The segment center frequencies have no limits of their own because they span the
            // full double range. Their step and knob behaviour comes from providers built from the
            // data dictionary and the application.
            this.m_centerFreqSegment1 = new FrequencyParameter();
            // Both segment frequencies use the A13 format and Complex(12, 0) accuracy. The 11af
            // and non-11af center frequencies below use Complex(11, 0) and set no format string.
            this.m_centerFreqSegment1.FormatString = "{0:A13}Hz";
            this.m_centerFreqSegment1.Key = "CarrierFreqSegment1";
            this.m_centerFreqSegment1.DisplayName = "Segment 1 CF";
            this.m_centerFreqSegment1.Accuracy = AccuracyFactory.Complex(12, 0);
            this.m_centerFreqSegment1.MaxValue = double.MaxValue;
            this.m_centerFreqSegment1.MinValue = double.MinValue;
            // 5210e6 is 5,210,000,000 Hz, that is 5210 MHz.
            this.m_centerFreqSegment1.DefaultValue = 5210e6;
            this.m_centerFreqSegment1.Value = this.m_centerFreqSegment1.DefaultValue;
            // The short form is :FREQ:CENT:SEGM1, outside the DEMod subtree used by the settings
            // above. Here the command is registered before SaveRecallType is set, the reverse of
            // the order used elsewhere, and nothing between the two lines reads either.
            base.SetScpiCommand(this.m_centerFreqSegment1, "[:SENSe]:FREQuency:CENTer:SEGMent1");
            this.m_centerFreqSegment1.SaveRecallType = SaveRecallType.Sequence;
            // Each segment gets its own provider instances built from the same data dictionary and
            // application, so segment 1 and segment 2 never share a provider object.
            this.m_centerFreqSegment1.StepProvider = new Wlan11acCfStepProvider(data, application);
            this.m_centerFreqSegment1.RpgProvider = new Wlan11acCfRpgProvider(data, application);

            // Segment 2 defaults to 5450 MHz, separate from segment 1 at 5210 MHz.
            this.m_centerFreqSegment2 = new FrequencyParameter();
            this.m_centerFreqSegment2.FormatString = "{0:A13}Hz";
            this.m_centerFreqSegment2.Key = "CarrierFreqSegment2";
            this.m_centerFreqSegment2.DisplayName = "Segment 2 CF";
            this.m_centerFreqSegment2.Accuracy = AccuracyFactory.Complex(12, 0);
            this.m_centerFreqSegment2.MaxValue = double.MaxValue;
            this.m_centerFreqSegment2.MinValue = double.MinValue;
            this.m_centerFreqSegment2.DefaultValue = 5450e6;
            this.m_centerFreqSegment2.Value = this.m_centerFreqSegment2.DefaultValue;
            // The short form is :FREQ:CENT:SEGM2. As for segment 1, the limits are the two ends of
            // the double range.
            base.SetScpiCommand(this.m_centerFreqSegment2, "[:SENSe]:FREQuency:CENTer:SEGMent2");
            this.m_centerFreqSegment2.SaveRecallType = SaveRecallType.Sequence;
            // New step and knob provider instances are built here as well, from the same
            // constructor arguments given to segment 1.
            this.m_centerFreqSegment2.StepProvider = new Wlan11acCfStepProvider(data, application);
            this.m_centerFreqSegment2.RpgProvider = new Wlan11acCfRpgProvider(data, application);

            // 11AF center frequency parameter.
            this.m_wlan11af_centerFrequency = new FrequencyParameter();
            // No remote command or display name is set for this center frequency or the next one.
            // In this constructor they are only given limits, accuracy, a default and the sequence
            // save/recall type.
            this.m_wlan11af_centerFrequency.Key = "Wlan11afCenterFrequency";
            this.m_wlan11af_centerFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            this.m_wlan11af_centerFrequency.MaxValue = double.MaxValue;
            this.m_wlan11af_centerFrequency.MinValue = double.MinValue;
            // 630e6 is 630,000,000 Hz, that is 630 MHz.
            this.m_wlan11af_centerFrequency.DefaultValue = 630e6;
            this.m_wlan11af_centerFrequency.Value = this.m_wlan11af_centerFrequency.DefaultValue;
            this.m_wlan11af_centerFrequency.SaveRecallType = SaveRecallType.Sequence;

            // WLAN center frequency parameter.
            this.m_wlanNon11af_centerFrequency = new FrequencyParameter();
            // The key names this value as the non-11af counterpart of Wlan11afCenterFrequency. The
            // two are separate parameters, so changing one leaves the other's value as it is.
            this.m_wlanNon11af_centerFrequency.Key = "WlanNon11afCenterFrequency";
            this.m_wlanNon11af_centerFrequency.Accuracy = AccuracyFactory.Complex(11, 0);
            this.m_wlanNon11af_centerFrequency.MaxValue = double.MaxValue;
            this.m_wlanNon11af_centerFrequency.MinValue = double.MinValue;
            // 2412e6 is 2,412,000,000 Hz, that is 2412 MHz.
            this.m_wlanNon11af_centerFrequency.DefaultValue = 2412e6;
            this.m_wlanNon11af_centerFrequency.Value = this.m_wlanNon11af_centerFrequency.DefaultValue;
            this.m_wlanNon11af_centerFrequency.SaveRecallType = SaveRecallType.Sequence;

            // This flag starts true and is saved with the sequence state. It is set independently
            // of the license check made earlier in this constructor.
            this.m_RadioStdAutoDetectionAvailable = new BooleanParameter();
            // Value is then assigned the literal true rather than DefaultValue as elsewhere. Both
            // are true, so the preset state is the same.
            this.m_RadioStdAutoDetectionAvailable.DefaultValue = true;
            this.m_RadioStdAutoDetectionAvailable.Value = true;
            // The key comes from the constant
            // WlanNameStringModeSetup.RadioStdAutoDetectionAvailable. It is the one key in this
            // constructor not written as an inline string.
            this.m_RadioStdAutoDetectionAvailable.Key = WlanNameStringModeSetup.RadioStdAutoDetectionAvailable;
            this.m_RadioStdAutoDetectionAvailable.SaveRecallType = SaveRecallType.Sequence;
        }
    }
}

/*
 * Builds, in one constructor, the settings objects for an ISDB-T family measurement mode: radio
 * standard, bandwidth, mode, FFT size, guard interval, segment counts, per-layer segment counts
 * and modulations, and several list-valued defaults. Most settings go through the same steps:
 * create the object or reuse a field-initialized one, give it a key, add enum members or numeric
 * limits, set a default, copy that default into Value, choose a save/recall class, and register a
 * SCPI command, often with a shorter alias. ISDB-T and ISDB-Tsb have separate layer parameters,
 * told apart by the ":T:" and ":TSB:" nodes in their commands. The nested enums hold the numbers
 * behind the choices, such as bandwidths in hertz, FFT point counts and guard-interval
 * denominators. Several list defaults are written to agree with each other and with the scalar
 * defaults, for example a numeric modulation list and its string twin for export.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI.Scpi;
using ResourceCatalog = BriroDor.Application.ResourceCatalog;
using BriroDor.PlatformDatabase;
using StringParameter = Keysight.SA.Data.StringParameter;


namespace BriroDor.Measurements
{
    /// <summary>
    /// Every setting is a private field and the constructor is the only code, so the constructor
    /// must finish before any field is read. Fields declared without an initializer stay null until
    /// the constructor assigns them. Fields with an initializer (m_NumSuperSeg, m_NumTypeA,
    /// m_ImportFileValid, m_GItoExport) already exist when the constructor body starts, because C#
    /// runs field initializers first.
    /// </summary>
    [DesignerCategory("")] 
    public class ISDBTModeParamStateFactory : StateFactoryBase
    {
        /// <param name="data">The instrument's base data dictionary</param>
        public ISDBTModeParamStateFactory(IDataDictionary data)
            : base("ISDBTModeParamStateFactory")
        {

            //--------Radio Standard setup---------------

            m_RadioStd = new EnumParameter<enumRadioStd>();

            // Each EnumMemberInfo pairs an enum value with a plain label, a lambda that returns a
            // display name from ResourceCatalog, a short upper-case token and an index. The
            // indices 0, 1 and 2 follow the order in which the members are added.
            m_RadioStd.Key = "Radio Std";
            // Only ISDBT, ISDBTsb and ISDBTmm are added as members. The enum also declares ISDBTt
            // and ISDBTtb, but those two cannot be chosen through this parameter.
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.ISDBT,
                                   "ISDB-T", value => ResourceCatalog.EnumDisplayNames.RadioStdISDBT, "T", 0, true, true));
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.ISDBTsb,
                                    "ISDB-Tsb", value => ResourceCatalog.EnumDisplayNames.RadioStdISDBTsb, "TSB", 1, true, true));
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.ISDBTmm,
                                    "ISDB-Tmm", value => ResourceCatalog.EnumDisplayNames.RadioStdISDBTmm, "TMM", 2, true, true));

            m_RadioStd.DefaultValue = enumRadioStd.ISDBT;

            // Copying DefaultValue into Value makes the parameter start out equal to its default.
            // Every parameter below repeats this step after its limits and default are set.
            m_RadioStd.Value = m_RadioStd.DefaultValue;
            m_RadioStd.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT
            SetScpiCommand(m_RadioStd, "[:SENSe]:RADio:STANdard:ISDB", true, true);

            m_RadioBW = new EnumParameter<enumRadioBW>();

            m_RadioBW.Key = "Radio BW";
            // Members are added as 6, 7, 8 MHz with indices 0, 1, 2, although enumRadioBW declares
            // BW_8 first. The index follows the order of the Add calls, not the enum's order or
            // value. No display-name lambda is passed, unlike the radio standard and mode members.
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_6,
                        "6 MHz", null, "B6M", 0, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_7,
                        "7 MHz", null, "B7M", 1, true, true));
            m_RadioBW.Members.Add(new EnumMemberInfo(enumRadioBW.BW_8,
                        "8 MHz", null, "B8M", 2, true, true));
            // The default BW_6 has the numeric value 6000000, which is the "6 MHz" label expressed
            // in hertz.
            m_RadioBW.DefaultValue = enumRadioBW.BW_6;

            m_RadioBW.Value = m_RadioBW.DefaultValue;
            m_RadioBW.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_RadioBW, "[:SENSe]:RADio:STANdard:BANDwidth", true, true);

            //-------Mode setup------------
            m_Mode = new EnumParameter<enumMode>();

            m_Mode.Key = "Mode";
            m_Mode.Members.Add(new EnumMemberInfo(enumMode.Mode1,
                                "Mode 1", value => ResourceCatalog.EnumDisplayNames.CarrierModeMode1, "M1", 0, true, true));
            m_Mode.Members.Add(new EnumMemberInfo(enumMode.Mode2,
                                "Mode 2", value => ResourceCatalog.EnumDisplayNames.CarrierModeMode2, "M2", 1, true, true));
            m_Mode.Members.Add(new EnumMemberInfo(enumMode.Mode3,
                                "Mode 3", value => ResourceCatalog.EnumDisplayNames.CarrierModeMode3, "M3", 2, true, true));
            // Mode 3 is the default, and the FFT size default below is 8K. Under the ISDB-T
            // pairing of modes 1, 2 and 3 with 2K, 4K and 8K FFTs, these two defaults agree.
            // Nothing in this constructor keeps the two parameters paired after a change.
            m_Mode.DefaultValue = enumMode.Mode3;

            m_Mode.Value = m_Mode.DefaultValue;
            m_Mode.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT
            SetScpiCommand(m_Mode, "[:SENSe]:RADio:STANdard:MODE", true, true);

            //-------FFT Size setup------------
            m_FFTSize = new EnumParameter<enumFFTSize>();

            m_FFTSize.Key = "FFT Size";
            // The FFT labels 2K, 4K and 8K stand for the enum values 2048, 4096 and 8192.
            m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num2k,
                        "2K", null, "N2K", 0, true, true));
            m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num4k,
                        "4K", null, "N4K", 1, true, true));
            m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num8k,
                        "8K", null, "N8K", 2, true, true));
            m_FFTSize.DefaultValue = enumFFTSize.car_num8k;

            m_FFTSize.Value = m_FFTSize.DefaultValue;
            m_FFTSize.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_FFTSize, "[:SENSe]:RADio:STANdard:NFFT", true, true);

            //-------Gaurd Interval setup------------
            m_GuardInterval = new EnumParameter<enumGaurdInterval>();

            m_GuardInterval.Key = "GI";
            // Each label is a fraction whose denominator is the enum value. For example, GI_4 has
            // value 4 and label "1/4". Member indices 0 to 3 run from the largest fraction to the
            // smallest.
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_4,
                                            "1/4", null, "R1BY4", 0, true, true));
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_8,
                                            "1/8", null, "R1BY8", 1, true, true));
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_16,
                                            "1/16", null, "R1BY16", 2, true, true));
            m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_32,
                                            "1/32", null, "R1BY32", 3, true, true));
            // The default guard interval is GI_8, shown as "1/8".
            m_GuardInterval.DefaultValue = enumGaurdInterval.GI_8;

            m_GuardInterval.Value = m_GuardInterval.DefaultValue;
            m_GuardInterval.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_GuardInterval, "[:SENSe]:RADio:STANdard:GINTerval:RATio", true, true);

            //-----------SegNumEnum--------------

            m_SegNumEnum = new EnumParameter<enumSegNum>(true, BriroDor.Utils.EnumUtils.GetEnumNullableDisplayName);
            m_SegNumEnum.Key = "SegNumEnum";
            m_SegNumEnum.DefaultValue = enumSegNum.Seg_3;

            m_SegNumEnum.Value = m_SegNumEnum.DefaultValue;
            m_SegNumEnum.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            // The primary command sits under the TSB node, and the alias without TSB is registered
            // as a second path to the same parameter.
            SetScpiCommand(m_SegNumEnum, "[:SENSe]:RADio:STANdard:TSB:SEGNumber", true, true);
            SetScpiCommandAlias(m_SegNumEnum, "[:SENSe]:RADio:STANdard:SEGNumber", true, true);

            //-----------SegNumTmm--------------

            m_SegNumTmm = new IntParameter() as IIntParameter;
            m_SegNumTmm.Key = "SegNumTmm";

            m_SegNumTmm.MinValue = 1;
            m_SegNumTmm.MaxValue = 33;
            m_SegNumTmm.DefaultValue = 33;

            m_SegNumTmm.Value = m_SegNumTmm.DefaultValue;
            m_SegNumTmm.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            //-----------SegNum--------------


            m_SegNum = new IntParameter() as IIntParameter;
            m_SegNum.Key = "Segment Num";

            m_SegNum.MinValue = 1;
            m_SegNum.MaxValue = 33;
            m_SegNum.DefaultValue = 13;

            m_SegNum.Value = m_SegNum.DefaultValue;
            m_SegNum.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            //-------SegConfig setup---------
            float[] segConfigV = { 1,   1,  1,  4, 
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2, 
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2,
                                         2, 3, 2, 2};

            m_SegConfigV = new SAListParameter<float>();
            m_SegConfigV.Key = "SegConfigV";
            // This is the only parameter here marked Public for save/recall. Every other parameter
            // given a SaveRecallType in this constructor is NonPublic.
            m_SegConfigV.SaveRecallType = Keysight.SA.Data.SaveRecallType.Public;

            m_SegConfigV.DefaultValue = new SAListValue<float>(segConfigV);
            m_SegConfigV.Value = m_SegConfigV.DefaultValue;

            //-----------Partial reception--------------
           
            m_PartialReception = new BooleanParameter() as IBooleanParameter;
            m_PartialReception.Key = "PartialReception";
            // The chained assignment sets DefaultValue to true first and then copies it into
            // Value, so both start as true.
            m_PartialReception.Value = m_PartialReception.DefaultValue = true;
            m_PartialReception.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            // The ":T:" command belongs to the ISDB-T parameter, and the alias drops the T node.
            // The Layer A and B segment-count and modulation parameters below follow the same
            // pattern.
            SetScpiCommand(m_PartialReception, "[:SENSe]:RADio:STANdard:T:PRECeption[:STATe]", true, true);
            SetScpiCommandAlias(m_PartialReception, "[:SENSe]:RADio:STANdard:PRECeption[:STATe]", true, true);

            //-----------LayerASegCount--------------

            m_LayerASegCount = new IntParameter() as IIntParameter; ;
            m_LayerASegCount.Key = "Layer A Segment Count";
            m_LayerASegCount.DisplayName = ("Layer A Segment Count");

            m_LayerASegCount.MaxValue = 13;
            m_LayerASegCount.MinValue = 1;
            // With A = 1, B = 12 and C = 0, the defaults add up to 13, the m_SegNum default.
            m_LayerASegCount.DefaultValue = 1;

            m_LayerASegCount.Value = m_LayerASegCount.DefaultValue; ;
            m_LayerASegCount.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerASegCount, "[:SENSe]:RADio:STANdard:T:ALAYer:SEGCount", true, true);
            SetScpiCommandAlias(m_LayerASegCount, "[:SENSe]:RADio:STANdard:ALAYer:SEGCount", true, true);

            //-----------Layer A Modulation--------------

            m_LayerAModType = new EnumParameter<enumModType>();
            m_LayerAModType.Key = "Layer A Mod Type";
            m_LayerAModType.Members.Add(new EnumMemberInfo(enumModType.QPSK,
                                        "QPSK", value => ResourceCatalog.EnumDisplayNames.ModulationQPSK, "QPSK", 0, true, true));
            m_LayerAModType.Members.Add(new EnumMemberInfo(enumModType.QAM16,
                                        "16QAM", value => ResourceCatalog.EnumDisplayNames.Modulation16QAM, "QAM16", 1, true, true));
            m_LayerAModType.Members.Add(new EnumMemberInfo(enumModType.QAM64,
                                        "64QAM", value => ResourceCatalog.EnumDisplayNames.Modulation64QAM, "QAM64", 2, true, true));
            // The ISDB-T layer modulation defaults differ per layer: A is QPSK, B is QAM64 and C
            // is QAM16.
            m_LayerAModType.DefaultValue = enumModType.QPSK;

            m_LayerAModType.Value = m_LayerAModType.DefaultValue; ;
            m_LayerAModType.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerAModType, "[:SENSe]:RADio:STANdard:T:ALAYer:MODulation", true, true);
            SetScpiCommandAlias(m_LayerAModType, "[:SENSe]:RADio:STANdard:ALAYer:MODulation", true, true);

            //-----------LayerBSegCount--------------

            m_LayerBSegCount = new IntParameter() as IIntParameter;
            m_LayerBSegCount.Key = "Layer B Segment Count";
            m_LayerBSegCount.DisplayName = ("Layer B Segment Count");

            m_LayerBSegCount.MaxValue = 12;
            m_LayerBSegCount.MinValue = 1;
            // Layer B's default of 12 fills all of the 13 segments that Layer A's default of 1
            // leaves over.
            m_LayerBSegCount.DefaultValue = 12;

            m_LayerBSegCount.Value = m_LayerBSegCount.DefaultValue;
            m_LayerBSegCount.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerBSegCount, "[:SENSe]:RADio:STANdard:T:BLAYer:SEGCount", true, true);
            SetScpiCommandAlias(m_LayerBSegCount, "[:SENSe]:RADio:STANdard:BLAYer:SEGCount", true, true);

            //-----------Layer B Modulation--------------

            m_LayerBModType = new EnumParameter<enumModType>();
            m_LayerBModType.Key = "Layer B Mod Type";
            m_LayerBModType.Members.Add(new EnumMemberInfo(enumModType.QPSK,
                                        "QPSK", value => ResourceCatalog.EnumDisplayNames.ModulationQPSK, "QPSK", 0, true, true));
            m_LayerBModType.Members.Add(new EnumMemberInfo(enumModType.QAM16,
                                        "16QAM", value => ResourceCatalog.EnumDisplayNames.Modulation16QAM, "QAM16", 1, true, true));
            m_LayerBModType.Members.Add(new EnumMemberInfo(enumModType.QAM64,
                                        "64QAM", value => ResourceCatalog.EnumDisplayNames.Modulation64QAM, "QAM64", 2, true, true));
            m_LayerBModType.DefaultValue = enumModType.QAM64;

            m_LayerBModType.Value = m_LayerBModType.DefaultValue;
            m_LayerBModType.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerBModType, "[:SENSe]:RADio:STANdard:T:BLAYer:MODulation", true, true);
            SetScpiCommandAlias(m_LayerBModType, "[:SENSe]:RADio:STANdard:BLAYer:MODulation", true, true);

            //-----------LayerCSegCount--------------

            m_LayerCSegCount = new IntParameter() as IIntParameter;
            m_LayerCSegCount.Key = "Layer C Segment Count";
            m_LayerCSegCount.DisplayName = ("Layer C Segment Count");

            m_LayerCSegCount.MaxValue = 11;
            // Layer C alone allows 0, so its default of 0 means no segments are assigned to it.
            m_LayerCSegCount.MinValue = 0;
            m_LayerCSegCount.DefaultValue = 0;

            m_LayerCSegCount.Value = m_LayerCSegCount.DefaultValue;
            m_LayerCSegCount.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            // Layer C's segment count is registered under a DIAGnostic command with no alias,
            // unlike the ":T:" commands and aliases used for layers A and B.
            SetScpiCommand(m_LayerCSegCount, ":DIAGnostic:CLAYer:SEGCount", true, true);

            //-----------Layer C Modulation--------------

            m_LayerCModType = new EnumParameter<enumModType>();
            // The three member lists for the layer modulation parameters are identical. The tokens
            // QPSK, QAM16 and QAM64 match the ScpiName attributes on enumModType.
            m_LayerCModType.Key = "Layer C Mod Type";
            m_LayerCModType.Members.Add(new EnumMemberInfo(enumModType.QPSK,
                                        "QPSK", value => ResourceCatalog.EnumDisplayNames.ModulationQPSK, "QPSK", 0, true, true));
            m_LayerCModType.Members.Add(new EnumMemberInfo(enumModType.QAM16,
                                        "16QAM", value => ResourceCatalog.EnumDisplayNames.Modulation16QAM, "QAM16", 1, true, true));
            m_LayerCModType.Members.Add(new EnumMemberInfo(enumModType.QAM64,
                                        "64QAM", value => ResourceCatalog.EnumDisplayNames.Modulation64QAM, "QAM64", 2, true, true));
            m_LayerCModType.DefaultValue = enumModType.QAM16;

            m_LayerCModType.Value = m_LayerCModType.DefaultValue;
            m_LayerCModType.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerCModType, "[:SENSe]:RADio:STANdard:T:CLAYer:MODulation", true, true);
            SetScpiCommandAlias(m_LayerCModType, "[:SENSe]:RADio:STANdard:CLAYer:MODulation", true, true);

            //-----------LayerASegCountTsb--------------
            m_LayerASegCount_Tsb = new IntParameter() as IIntParameter; ;
            m_LayerASegCount_Tsb.Key = "Layer A Segment Count Tsb";
            m_LayerASegCount_Tsb.DisplayName = ("Layer A Segment Count");

            m_LayerASegCount_Tsb.MaxValue = 1;
            m_LayerASegCount_Tsb.MinValue = 1;
            m_LayerASegCount_Tsb.DefaultValue = 1;

            m_LayerASegCount_Tsb.Value = m_LayerASegCount_Tsb.DefaultValue; ;
            m_LayerASegCount_Tsb.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerASegCount_Tsb, "[:SENSe]:RADio:STANdard:TSB:ALAYer:SEGCount", true, true);

            //-----------Layer AModulationTsb--------------

            m_LayerAModType_Tsb = new EnumParameter<enumModType>();
            m_LayerAModType_Tsb.Key = "Layer A Mod Type Tsb";
            m_LayerAModType_Tsb.Members.Add(new EnumMemberInfo(enumModType.QPSK,
                                        "QPSK", value => ResourceCatalog.EnumDisplayNames.ModulationQPSK, "QPSK", 0, true, true));
            m_LayerAModType_Tsb.Members.Add(new EnumMemberInfo(enumModType.QAM16,
                                        "16QAM", value => ResourceCatalog.EnumDisplayNames.Modulation16QAM, "QAM16", 1, true, true));
            m_LayerAModType_Tsb.Members.Add(new EnumMemberInfo(enumModType.QAM64,
                                        "64QAM", value => ResourceCatalog.EnumDisplayNames.Modulation64QAM, "QAM64", 2, true, true));
            m_LayerAModType_Tsb.DefaultValue = enumModType.QPSK;

            m_LayerAModType_Tsb.Value = m_LayerAModType_Tsb.DefaultValue; ;
            m_LayerAModType_Tsb.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerAModType_Tsb, "[:SENSe]:RADio:STANdard:TSB:ALAYer:MODulation", true, true);

            //-----------LayerBSegCountTsb--------------

            m_LayerBSegCount_Tsb = new IntParameter() as IIntParameter;
            m_LayerBSegCount_Tsb.Key = "Layer B Segment Count Tsb";
            m_LayerBSegCount_Tsb.DisplayName = ("Layer B Segment Count");

            m_LayerBSegCount_Tsb.MaxValue = 2;
            m_LayerBSegCount_Tsb.MinValue = 0;
            // The Tsb defaults add up to 1 + 2 + 0 = 3, which matches the Seg_3 default of
            // m_SegNumEnum.
            m_LayerBSegCount_Tsb.DefaultValue = 2;

            m_LayerBSegCount_Tsb.Value = m_LayerBSegCount_Tsb.DefaultValue;
            m_LayerBSegCount_Tsb.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerBSegCount_Tsb, "[:SENSe]:RADio:STANdard:TSB:BLAYer:SEGCount", true, true);

            //-----------Layer B Modulation Tsb--------------

            m_LayerBModType_Tsb = new EnumParameter<enumModType>();
            m_LayerBModType_Tsb.Key = "Layer B Mod Type Tsb";
            m_LayerBModType_Tsb.Members.Add(new EnumMemberInfo(enumModType.QPSK,
                                        "QPSK", value => ResourceCatalog.EnumDisplayNames.ModulationQPSK, "QPSK", 0, true, true));
            m_LayerBModType_Tsb.Members.Add(new EnumMemberInfo(enumModType.QAM16,
                                        "16QAM", value => ResourceCatalog.EnumDisplayNames.Modulation16QAM, "QAM16", 1, true, true));
            m_LayerBModType_Tsb.Members.Add(new EnumMemberInfo(enumModType.QAM64,
                                        "64QAM", value => ResourceCatalog.EnumDisplayNames.Modulation64QAM, "QAM64", 2, true, true));
            // The Tsb modulation defaults repeat the ISDB-T ones for layers A and B: QPSK and
            // QAM64.
            m_LayerBModType_Tsb.DefaultValue = enumModType.QAM64;

            m_LayerBModType_Tsb.Value = m_LayerBModType_Tsb.DefaultValue;
            m_LayerBModType_Tsb.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            SetScpiCommand(m_LayerBModType_Tsb, "[:SENSe]:RADio:STANdard:TSB:BLAYer:MODulation", true, true);

            //-----------LayerCSegCount_Tsb--------------

            m_LayerCSegCount_Tsb = new IntParameter() as IIntParameter;
            m_LayerCSegCount_Tsb.Key = "Layer C Segment Count Tsb";
            m_LayerCSegCount_Tsb.DisplayName = ("Layer C Segment Count");

            // Layer C for Tsb has both limits at 0, so the value can only be 0. No SCPI command is
            // registered for it.
            m_LayerCSegCount_Tsb.MaxValue = 0;
            m_LayerCSegCount_Tsb.MinValue = 0;
            m_LayerCSegCount_Tsb.DefaultValue = 0;

            m_LayerCSegCount_Tsb.Value = m_LayerCSegCount_Tsb.DefaultValue;
            m_LayerCSegCount_Tsb.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT

            //----------CenterSubChannel-------------

            m_CenterSubChan = new IntParameter() as IIntParameter;
            m_CenterSubChan.Key = "Center Sub-channel";
            m_CenterSubChan.DisplayName = ("Center Sub-channel");

            // The range is 4 to 37 and the default is 22.
            m_CenterSubChan.MaxValue = 37;
            m_CenterSubChan.MinValue = 4;
            m_CenterSubChan.DefaultValue = 22;
            m_CenterSubChan.Value = m_CenterSubChan.DefaultValue;
            // RpgProvider moves the value by 1 per step, while StepProvider moves it by 5. For
            // example, one step up from the default of 22 gives 27, but one RpgProvider step gives
            // 23.
            m_CenterSubChan.RpgProvider = new ConstantStepProvider(1);
            m_CenterSubChan.StepProvider = new ConstantStepProvider(5);
            m_CenterSubChan.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT
            // Like m_SegNumEnum, this parameter has a TSB-node command plus an alias without TSB.
            SetScpiCommand(m_CenterSubChan, "[:SENSe]:RADio:STANdard:TSB:SUBChannel", true, true);
            SetScpiCommandAlias(m_CenterSubChan, "[:SENSe]:RADio:STANdard:SUBChannel", true, true);

            //----------NumSuperSeg---------------
            m_NumSuperSeg.Key = "SuperSeg Num";
            m_NumSuperSeg.DisplayName = ("SuperSeg Number");

            m_NumSuperSeg.MinValue = 1;
            m_NumSuperSeg.MaxValue = 33;
            // The default of 3 equals the length of the three-entry super-segment lists built
            // below.
            m_NumSuperSeg.DefaultValue = 3;

            m_NumSuperSeg.Value = m_NumSuperSeg.DefaultValue;

            m_NumSuperSeg.RpgProvider = new ConstantStepProvider(1);
            m_NumSuperSeg.StepProvider = new ConstantStepProvider(1);

            //----------NumTypeA---------------
            m_NumTypeA.Key = "TypeA Num";
            m_NumTypeA.DisplayName = ("TypeA Number");

            m_NumTypeA.MinValue = 0;
            m_NumTypeA.MaxValue = 11;
            // The default of 2 equals the number of zeros in the superSegType default {0, 1, 0},
            // which is also the number of "A" entries in its export twin {"A", "B", "A"}.
            m_NumTypeA.DefaultValue = 2;

            m_NumTypeA.Value = m_NumTypeA.DefaultValue;

            m_NumTypeA.RpgProvider = new ConstantStepProvider(1);
            m_NumTypeA.StepProvider = new ConstantStepProvider(1);

            //-------SuperSeg setup---------
            int[] superSegType = new int[] { 0, 1, 0 };

            m_SuperSegTypeV = new SAListParameter<int>();
            m_SuperSegTypeV.Key = "SuperSeg Type";

            m_SuperSegTypeV.DefaultValue = new SAListValue<int>(superSegType);
            m_SuperSegTypeV.Value = m_SuperSegTypeV.DefaultValue;

            m_SuperSegTypeV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            //-------NumSegPerSuperSeg setup---------
            int[] numSegPerSuperSeg = new int[] { 13, 7, 13 };
            m_NumSegPerSuperSegV = new SAListParameter<int>();
            m_NumSegPerSuperSegV.Key = "Vector-Seg Num Per SuperSeg";

            m_NumSegPerSuperSegV.DefaultValue = new SAListValue<int>(numSegPerSuperSeg);
            m_NumSegPerSuperSegV.Value = m_NumSegPerSuperSegV.DefaultValue;

            m_NumSegPerSuperSegV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            // Center Sub Channel Setup
            int[] ctrSubChannel = new int[] { 1, 4, 7, 10, 13, 16, 19 };
            m_CtrSubChannelV = new SAListParameter<int>();
            m_CtrSubChannelV.Key = "Vector-Center SubChannel";
            m_CtrSubChannelV.DefaultValue = new SAListValue<int>(ctrSubChannel);
            m_CtrSubChannelV.Value = m_CtrSubChannelV.DefaultValue;
            m_CtrSubChannelV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            // Center FreqDifference Setup
            float[] ctrFreqDiff = new float[] { -10, -3, -2, -1, 0, 1, 2, 3, 10 };
            m_CtrFreqDiffV = new SAListParameter<float>();
            m_CtrFreqDiffV.Key = "Vector-Center Frequency Difference";
            m_CtrFreqDiffV.DefaultValue = new SAListValue<float>(ctrFreqDiff);
            m_CtrFreqDiffV.Value = m_CtrFreqDiffV.DefaultValue;
            m_CtrFreqDiffV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            //-------NumSegPerLayer setup---------
            int[] numSegPerLayer = new int[] {1, 12, 0, 1, 12, 0 };
            m_NumSegPerLayerV = new SAListParameter<int>();
            m_NumSegPerLayerV.Key = "Vector-Seg Num Per Layer";

            m_NumSegPerLayerV.DefaultValue = new SAListValue<int>(numSegPerLayer);
            m_NumSegPerLayerV.Value = m_NumSegPerLayerV.DefaultValue;

            m_NumSegPerLayerV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            //-------ModPerLayer setup---------
            int[] ModPerLayer = new int[] { 1, 2, 1, 1, 2, 1 };
            m_ModPerLayerV = new SAListParameter<int>();
            m_ModPerLayerV.Key = "Modulation Per Layer";

            m_ModPerLayerV.DefaultValue = new SAListValue<int>(ModPerLayer);
            m_ModPerLayerV.Value = m_ModPerLayerV.DefaultValue;

            m_ModPerLayerV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT

            //-------PartialReception setup---------
            bool[] PartialReception = new bool[] { true, true };
            m_PartialReceptionV = new SAListParameter<bool>();
            m_PartialReceptionV.Key = "Vector-Partial Reception";

            m_PartialReceptionV.DefaultValue = new SAListValue<bool>(PartialReception);
            m_PartialReceptionV.Value = m_PartialReceptionV.DefaultValue;

            m_PartialReceptionV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                           // NSVAT

            //-------ModPerSegment setup---------
            int[] ModPerSegment = new int[] { 1, 1, 1, 1, 1, 1, 1 };
            m_ModPerSegV = new SAListParameter<int>();
            m_ModPerSegV.Key = "Modulation Per Seg";

            m_ModPerSegV.DefaultValue = new SAListValue<int>(ModPerSegment);
            m_ModPerSegV.Value = m_ModPerSegV.DefaultValue;

            m_ModPerSegV.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                                  // NSVAT


            //-------ImportFileValid setup---------

            m_ImportFileValid.Key = "Import File Valid";
            m_ImportFileValid.DefaultValue = true;
            m_ImportFileValid.Value = m_ImportFileValid.DefaultValue;
            m_ImportFileValid.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            //-------GI to export------------------------
            m_GItoExport.Key = "Guard Interval";
            m_GItoExport.DefaultValue = " 1/4";
            m_GItoExport.Value = m_GItoExport.DefaultValue;

            //-------TypeOfSegToExport setup---------
            string[] TypeOfSegTypeToExport = new string[] { "A", "B", "A" };
            m_SuperSegTypeVtoExport = new SAListParameter<string>();
            m_SuperSegTypeVtoExport.Key = "Vector-SuperSeg Type";

            m_SuperSegTypeVtoExport.DefaultValue = new SAListValue<string>(TypeOfSegTypeToExport);
            m_SuperSegTypeVtoExport.Value = m_SuperSegTypeVtoExport.DefaultValue;

            m_SuperSegTypeVtoExport.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                             // NSVAT

            //-------ModPerLayerToExport setup---------
            string[] ModulationToExport = new string[] { "QPSK", "16QAM", "QPSK", "QPSK", "16QAM", "QPSK" };
            m_ModPerLayerVtoExport = new SAListParameter<string>();
            m_ModPerLayerVtoExport.Key = "Vector-Modulation Per Layer";

            m_ModPerLayerVtoExport.DefaultValue = new SAListValue<string>(ModulationToExport);
            m_ModPerLayerVtoExport.Value = m_ModPerLayerVtoExport.DefaultValue;

            m_ModPerLayerVtoExport.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT

            //-------ModPerSegToExport setup---------

            string[] ModulationPerSegToExport = new string[] { "QPSK", "QPSK", "QPSK", "QPSK", "QPSK", "QPSK", "QPSK" };
            m_ModPerSegVtoExport = new SAListParameter<string>();
            m_ModPerSegVtoExport.Key = "Vector-Modulation Per Seg";

            m_ModPerSegVtoExport.DefaultValue = new SAListValue<string>(ModulationPerSegToExport);
            m_ModPerSegVtoExport.Value = m_ModPerSegVtoExport.DefaultValue;

            m_ModPerSegVtoExport.SaveRecallType = Keysight.SA.Data.SaveRecallType.NonPublic;                              // NSVAT

            // The peak-to-mean ratio is built last, by AttenParamFactory from _scpiExtender and 0.
            // This constructor sets no key, default or save/recall class on it.
            m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(_scpiExtender, 0);

        }

        #region Radio Standard
        /// <summary>
        /// These fields are typed as IEnumParameter, although the constructor creates
        /// EnumParameter&lt;T&gt; objects. Members, DefaultValue and Value are all reached through
        /// the interface.
        /// </summary>
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_RadioBW;
        /// <summary>
        /// ISDBTt and ISDBTtb have no explicit value, so C# gives them 3 and 4, continuing from
        /// ISDBTmm = 2.
        /// </summary>
        public enum enumRadioStd
        {
            ISDBT = 0,

            ISDBTsb = 1,

            ISDBTmm = 2,
            ISDBTt,
            ISDBTtb,
        }
        /// <summary>
        /// The values are in hertz. For example, (int)BW_7 is 7000000, which matches the "7 MHz"
        /// label in the constructor.
        /// </summary>
        public enum enumRadioBW
        {
            BW_8 = 8000000,

            BW_7 = 7000000,

            BW_6 = 6000000
        }

        #endregion

        #region Mode Setup
        private IEnumParameter m_Mode;
        /// <summary>
        /// Numbering starts at 1, so a value cast to int equals the mode number in its label. For
        /// example, Mode2 gives 2.
        /// </summary>
        public enum enumMode
        {
            Mode1 = 1,

            Mode2 = 2,

            Mode3 = 3,
        }

        /// <summary>
        /// Data carriers in one OFDM segment for each mode.
        /// </summary>
        public enum enumCarrierNum
        {
            /// <summary>
            /// The count doubles with each mode: 108, 216, 432. This is the same factor of two seen
            /// between the FFT sizes 2048, 4096 and 8192.
            /// </summary>
            mode1 = 108,

            mode2 = 216,

            mode3 = 432,
        }
        #endregion

        #region FFT Size Setup
        private IEnumParameter m_FFTSize;
        /// <summary>
        /// The values are FFT point counts. For example, (int)car_num4k is 4096.
        /// </summary>
        public enum enumFFTSize
        {
            car_num2k = 2048,

            car_num4k = 4096,

            car_num8k = 8192,
        }
        #endregion

        #region Gaurd Interval Setup
        private IEnumParameter m_GuardInterval;
        /// <summary>
        /// Each value is the denominator of the guard-interval fraction. GI_16 is 16, shown as
        /// "1/16".
        /// </summary>
        public enum enumGaurdInterval
        {
            GI_4 = 4,

            GI_8 = 8,

            GI_16 = 16,

            GI_32 = 32,
        }
        #endregion


        #region SegNumEnum
        private IEnumParameter m_SegNumEnum;
        /// <summary>
        /// Each value equals its segment count, so (int)Seg_13 is 13. Its ScpiName attributes give
        /// tokens such as "SEG13".
        /// </summary>
        public enum enumSegNum
        {

            [ScpiName("SEG1")]
            [GuiName("1 Seg")]
            [EnumGuiName("SegmentNum1")]
            Seg_1 = 1,

            [ScpiName("SEG3")]
            [GuiName("3 Seg")]
            [EnumGuiName("SegmentNum3")]
            Seg_3 = 3,

            [ScpiName("SEG13")]
            [GuiName("13 Seg")]
            [EnumGuiName("SegmentNum13")]
            Seg_13 = 13,

            [ScpiName("SEG33")]
            [GuiName("33 Seg")]
            Seg33 = 33
        }
        #endregion

        #region SegNum
        /// <summary>
        /// Both fields share the 1 to 33 range but have different defaults, 33 and 13. Neither has
        /// a SCPI command.
        /// </summary>
        private IIntParameter m_SegNumTmm;
        private IIntParameter m_SegNum;
        #endregion

        #region SegConfig Setup
        /// <summary>
        /// This field is typed as the concrete SAListParameter&lt;float&gt;, not an interface. The
        /// same holds for every list field below.
        /// </summary>
        private SAListParameter<float> m_SegConfigV;
        #endregion

        #region Partial Reception Setup
        private IBooleanParameter m_PartialReception;
        #endregion

        #region Layer A Segment
        private IIntParameter m_LayerASegCount;
        #endregion
        #region Layer A Modulation Type
        private IEnumParameter m_LayerAModType;
        #endregion

        #region Layer B Segment
        private IIntParameter m_LayerBSegCount;
        #endregion
        #region Layer B Modulation Type
        private IEnumParameter m_LayerBModType;
        #endregion

        #region Layer C Segment
        private IIntParameter m_LayerCSegCount;
        #endregion
        #region Layer C Modulation Type
        private IEnumParameter m_LayerCModType;
        #endregion


        #region Layer A Segment Tsb
        private IIntParameter m_LayerASegCount_Tsb;
        #endregion
        #region Layer A Modulation Type
        private IEnumParameter m_LayerAModType_Tsb;
        #endregion

        #region Layer B Segment
        private IIntParameter m_LayerBSegCount_Tsb;
        #endregion
        #region Layer B Modulation Type
        private IEnumParameter m_LayerBModType_Tsb;
        #endregion

        #region Layer C Segment
        private IIntParameter m_LayerCSegCount_Tsb;
        #endregion

        #region Center Sub Channel
        private IIntParameter m_CenterSubChan;
        #endregion

        #region NumSuperSeg
        /// <summary>
        /// This initializer runs before the constructor body, which is why the constructor can set
        /// Key without creating the object first.
        /// </summary>
        private IIntParameter m_NumSuperSeg = new IntParameter();
        #endregion

        #region NumTypeA
        /// <summary>
        /// This field is created here for the same reason: the constructor only configures it.
        /// </summary>
        private IIntParameter m_NumTypeA = new IntParameter();
        #endregion

        #region SuperSegType Setup
        private SAListParameter<int> m_SuperSegTypeV;
        #endregion

        #region NumSegPerSuperSeg Setup
        private SAListParameter<int> m_NumSegPerSuperSegV;
        #endregion

        #region Center Sub Channel Setup
        private SAListParameter<int> m_CtrSubChannelV;
        #endregion

        #region Center FreqDifference Setup
        private SAListParameter<float> m_CtrFreqDiffV;
        #endregion

        #region NumSegPerLayer setup
        private SAListParameter<int> m_NumSegPerLayerV;
        #endregion

        #region ModPerLayer setup
        private SAListParameter<int> m_ModPerLayerV;
        #endregion

        #region PartialReceptionV setup
        private SAListParameter<bool> m_PartialReceptionV;
        #endregion

        #region ModPerSegment setup
        private SAListParameter<int> m_ModPerSegV;
        #endregion

        #region ImportFileValid setup
        /// <summary>
        /// This is field-initialized like m_NumSuperSeg, so the constructor only sets its key,
        /// default and save/recall class.
        /// </summary>
        private IBooleanParameter m_ImportFileValid = new BooleanParameter();
        #endregion

        #region GI to export
        /// <summary>
        /// StringParameter resolves to Keysight.SA.Data.StringParameter because of the alias at the
        /// top of the file.
        /// </summary>
        private IStringParameter m_GItoExport = new StringParameter();
        #endregion

        #region TypeOfSegToExport setup
        private SAListParameter<string> m_SuperSegTypeVtoExport;
        #endregion

        #region ModPerLayerVtoExport setup
        private SAListParameter<string> m_ModPerLayerVtoExport;
        #endregion

        #region ModPerSegVtoExport setup
        private SAListParameter<string> m_ModPerSegVtoExport;
        #endregion
        #region PeakToMeanRatio
        /// <summary>
        /// This is assigned only at the end of the constructor, from AttenParamFactory.
        /// </summary>
        private IRelativeAmplitudeParameter m_peakToMeanRatio;
        #endregion
        #region Modulation Type
        /// <summary>
        /// Numbering starts at 1, which is the scheme the ModPerLayer and ModPerSegment lists use.
        /// QPSK = 1, QAM16 = 2, QAM64 = 3.
        /// </summary>
        public enum enumModType
        {
            /// <summary>
            /// ScpiName holds the upper-case token, such as "QAM16", while GuiName holds the
            /// display spelling, such as "16QAM". The export string lists use the GuiName form.
            /// </summary>
            [ScpiName("QPSK")]
            [GuiName("QPSK")]
            [EnumGuiName("ModulationQPSK")]
            QPSK = 1,

            [ScpiName("QAM16")]
            [GuiName("16QAM")]
            [EnumGuiName("Modulation16QAM")]
            QAM16 = 2,

            [ScpiName("QAM64")]
            [GuiName("64QAM")]
            [EnumGuiName("Modulation64QAM")]
            QAM64 = 3
        }
        #endregion
    }
}

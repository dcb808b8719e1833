/*
 * Enumerates the choices of TestModelWcdmaBsType and TestModelWcdmaMsType, the IQ phase and
 * modulation scheme of a test model entry, and TestModelConfig3GPPType, each with the SCPI keyword
 * that selects it. Both station types begin with Auto and Custom and then declare several alias
 * names equal to Auto. TestModelConfig3GPPType repeats the test models of TestModelWcdmaBsType
 * without Auto and Custom, so each of its numbers is two lower.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.TestModel
{
    #region Type (TestModel, TestModelConfig3GPP, TestModelEntry, TestModelRuleType)
    public enum TestModelWcdmaBsType
    {
        /// <summary>
        /// Auto and Custom carry a GuiName, a ScpiName and an EnumGuiNameAttribute for UIUsage.All.
        /// As 0 and 1 they push the first test model, TM1w16Dpch, to 2 and the last, TM6Dpch4, to
        /// 25.
        /// </summary>
        [GuiName("Auto Detect")]
        [ScpiName("AUTO")]
        [EnumGuiNameAttribute(UIUsage.All, "AutoDetect")]
        Auto,

        [GuiName("Custom")]
        [ScpiName("CUSTom")]
        [EnumGuiNameAttribute(UIUsage.All, "Custom")]
        Custom,

        /*********** Test New 3GPP BTS TM Specification *****************************/
        [GuiName("TM1/16/DPCH")]
        [ScpiName("TM1D16")]
        TM1w16Dpch,

        /// <summary>
        /// The test models carry only GuiName and ScpiName, without the EnumGuiNameAttribute that
        /// Auto and Custom have.
        /// </summary>
        [GuiName("TM1/32/DPCH")]
        [ScpiName("TM1D32")]
        TM1w32Dpch,

        [GuiName("TM1/64/DPCH")]
        [ScpiName("TM1D64")]
        TM1w64Dpch,

        [GuiName("TM1/4/SCCPCH")]
        [ScpiName("TM1D4SC")]
        TM1w4DpchwSccpch,

        [GuiName("TM1/8/SCCPCH")]
        [ScpiName("TM1D8SC")]
        TM1w8DpchwSccpch,

        [GuiName("TM1/16/SCCPCH")]
        [ScpiName("TM1D16SC")]
        TM1w16DpchwSccpch,

        [GuiName("TM1/32/SCCPCH")]
        [ScpiName("TM1D32SC")]
        TM1w32DpchwSccpch,

        [GuiName("TM1/64/SCCPCH")]
        [ScpiName("TM1D64SC")]
        TM1w64DpchwSccpch,

        [GuiName("TM2")]
        [ScpiName("TM2")]
        TM2,

        [GuiName("TM2/SCCPCH")]
        [ScpiName("TM2SC")]
        TM2wSccpch,

        [GuiName("TM3/16/DPCH")]
        [ScpiName("TM3D16")]
        TM3w16Dpch,

        [GuiName("TM3/32/DPCH")]
        [ScpiName("TM3D32")]
        TM3w32Dpch,

        [GuiName("TM3/4/SCCPCH")]
        [ScpiName("TM3D4SC")]
        TM3w4DpchwSccpch,

        [GuiName("TM3/8/SCCPCH")]
        [ScpiName("TM3D8SC")]
        TM3w8DpchwSccpch,

        [GuiName("TM3/16/SCCPCH")]
        [ScpiName("TM3D16SC")]
        TM3w16DpchwSccpch,

        [GuiName("TM3/32/SCCPCH")]
        [ScpiName("TM3D32SC")]
        TM3w32DpchwSccpch,

        [GuiName("TM4")]
        [ScpiName("TM4")]
        TM4,

        [GuiName("TM4/PCPICH")]
        [ScpiName("TM4CP")]
        TM4wCpich,

        [GuiName("TM5/2HSPDSCH")]
        [ScpiName("TM5H2")]
        TM5Hspdsch2,

        [GuiName("TM5/4HSPDSCH")]
        [ScpiName("TM5H4")]
        TM5Hspdsch4,

        [GuiName("TM5/8HSPDSCH")]
        [ScpiName("TM5H8")]
        TM5Hspdsch8,

        [GuiName("TM5/4HSPDSCH/4")]
        [ScpiName("TM5D4")]
        TM5Dpch4,

        [GuiName("TM6/8HSPDSCH")]
        [ScpiName("TM6H8")]
        TM6Hspdsch8,

        [GuiName("TM6/4HSPDSCH/4")]
        [ScpiName("TM6D4")]
        TM6Dpch4,

        // Names callers use for the auto-detect choice (the engine finds the active channels).
        Auto_Detect = Auto,
        /// <summary>
        /// Every alias has the value 0, the same as Auto, so comparing with any of them is the same
        /// as comparing with Auto. ToString or Enum.GetName on 0 may return any name that shares
        /// the value, not necessarily Auto. The aliases carry no attributes of their own.
        /// </summary>
        Recommended_Normal = Auto,
        ActiveIdUserEntry = Auto,
        BS_NORMAL = Auto,
        /// <summary>
        /// None, Unknown and NoneTestModel share one line but are still three separate names for 0.
        /// </summary>
        None = Auto, Unknown = Auto, NoneTestModel = Auto

    }
    public enum TestModelWcdmaMsType
    {
        /// <summary>
        /// Here Auto and Custom have no GuiName, only an EnumGuiNameAttribute and a ScpiName, and
        /// Auto's label key is CommonAuto.
        /// </summary>
        [EnumGuiNameAttribute(UIUsage.All, "CommonAuto")]
        [ScpiName("AUTO")]
        Auto,

        [EnumGuiNameAttribute(UIUsage.All, "Custom")]
        [ScpiName("CUSTom")]
        Custom,

        // Names callers use for the auto-detect choice (the engine finds the active channels).
        Auto_Detect = Auto,
        Recommended_Normal = Auto,
        ActiveIdUserEntry = Auto,
        /// <summary>
        /// SipBla, like the other aliases here, is 0 and so equals Auto.
        /// </summary>
        SipBla = Auto,
        MS_NORMAL = Auto
    }
    #endregion

    #region TestModelConfig3GPP
    /// <summary>
    /// IPH is 0 and QPH is 1. Only a ScpiName is given.
    /// </summary>
    public enum TestModelEntryIqPhaseType
    {
        [ScpiName("IPH")]
        IPH,
        [ScpiName("QPH")]
        QPH
    }
    /// <summary>
    /// QPSK is 0, QAM16 is 1 and QAM64 is 2. These are the same numbers as the same-named members
    /// of enumPLPMod, though the two are separate types.
    /// </summary>
    public enum TestModelEntryModSchemeType
    {
        [ScpiName("QPSK")]
        QPSK,
        [ScpiName("QAM16")]
        QAM16,
        [ScpiName("QAM64")]
        QAM64
    }

    /// <summary>
    /// Chose the type of config based upon channel numbers and power
    /// </summary>
    public enum TestModelConfig3GPPType
    {
        /// <summary>
        /// The members follow the test models of TestModelWcdmaBsType in the same order with the
        /// same ScpiName strings, but numbering starts at 0 here. TM1w16Dpch is 0 here against 2
        /// there, and TM6Dpch4 is 23 against 25. An integer cast between the two types therefore
        /// shifts the model by two, while matching by name or ScpiName does not.
        /// </summary>
        [ScpiName("TM1D16")]
        TM1w16Dpch,

        [ScpiName("TM1D32")]
        TM1w32Dpch,

        [ScpiName("TM1D64")]
        TM1w64Dpch,

        [ScpiName("TM1D4SC")]
        TM1w4DpchwSccpch,

        [ScpiName("TM1D8SC")]
        TM1w8DpchwSccpch,

        [ScpiName("TM1D16SC")]
        TM1w16DpchwSccpch,

        [ScpiName("TM1D32SC")]
        TM1w32DpchwSccpch,

        [ScpiName("TM1D64SC")]
        TM1w64DpchwSccpch,

        [ScpiName("TM2")]
        TM2,

        [ScpiName("TM2SC")]
        TM2wSccpch,

        [ScpiName("TM3D16")]
        TM3w16Dpch,

        [ScpiName("TM3D32")]
        TM3w32Dpch,

        [ScpiName("TM3D4SC")]
        TM3w4DpchwSccpch,

        [ScpiName("TM3D8SC")]
        TM3w8DpchwSccpch,

        [ScpiName("TM3D16SC")]
        TM3w16DpchwSccpch,

        [ScpiName("TM3D32SC")]
        TM3w32DpchwSccpch,

        [ScpiName("TM4")]
        TM4,

        [ScpiName("TM4CP")]
        TM4wCpich,

        [ScpiName("TM5H2")]
        TM5Hspdsch2,

        [ScpiName("TM5H4")]
        TM5Hspdsch4,

        [ScpiName("TM5H8")]
        TM5Hspdsch8,

        [ScpiName("TM5D4")]
        TM5Dpch4,

        [ScpiName("TM6H8")]
        TM6Hspdsch8,

        [ScpiName("TM6D4")]
        TM6Dpch4
    }

    #endregion
}

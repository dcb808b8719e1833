/*
 * Defines the value sets for the cdma2000 Rho measurement. Most members carry a command keyword
 * through ScpiName. Numbering is often sparse or out of declaration order, so integers from
 * outside should be checked against the defined members before use.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Cdma2kRho
{
    public enum ActiveIdModeType
    {
        /// <summary>
        /// USER_ENTRY jumps to 9, leaving 3 to 8 unnamed.
        /// </summary>
        FULL_AUTO = 0,
        SEMI_AUTO = 1,
        MANUAL_THRESHOLD = 2,
        USER_ENTRY = 9
    }

    public enum SyncType
    {
        [ScpiName("PICH")]
        F_PICH = 0,

        /// <summary>
        /// Tx_Div is 3, so 1 and 2 name no sync type.
        /// </summary>
        [ScpiName("DPICh")]
        Tx_Div = 3,
    }

    public enum VecConstlnEnum
    {

        [ScpiName("VC")]
        [GuiName("Vec && Constln")]
        VecAndConstln = 0,

        [ScpiName("VECTor")]
        [GuiName("Vector")]
        Vector = 1,

        [ScpiName("CONStln")]
        [GuiName("Constellation")]
        Constln = 2,
    }
    public enum TransientType
    {
        [ScpiName("INCLude")]
        Include = 0,
        [ScpiName("EXCLude")]
        Exclude= 1
    }
        
    public enum TimeOffsetUnit
    {
        [ScpiName("CHIP")]
        Chip = 0,
        [ScpiName("SECond")]
        Second = 1
    }

    public enum RadioConfig
    {
        [ScpiName("CDMA2000")]
        CDMA2000 = 0,

        [ScpiName("IS95")]
        IS95 = 1,
        /// <summary>
        /// RadioConfig1 is set equal to CDMA2000, so both hold 0 and a value of 0 cannot tell them
        /// apart. The alias has no ScpiName of its own.
        /// </summary>
        RadioConfig1 = CDMA2000,
    }
    
    public enum ViewSelect
    {
        [ScpiName("POLar")]
        IQPolar = 1,
        [ScpiName("ERRor")]
        ErrorVsTime = 2,
        [ScpiName("TPHase")]
        TimingPowerPhase = 3
    }

    public enum SpectrumType
    {
        /// <summary>
        /// NORMAL is 1 and INVERT is 0, the reverse of the CMMB SpectrumEnum, so the two do not
        /// convert by cast.
        /// </summary>
        [ScpiName("NORMal")]
        NORMAL = 1,
        [ScpiName("INVert")]
        INVERT = 0,
    }

    
    public enum XRefPosition
    {
        [ScpiName("LEFT")]
        Left = 0,
        [ScpiName("CENTer")]
        Center = 5,
        [ScpiName("RIGHt")]
        Right = 10
    }
    public enum YRefPosition
    {
        [ScpiName("TOP")]
        Top = 0,
        [ScpiName("CENTer")]
        Center = 5,
        [ScpiName("BOTTom")]
        Bottom = 10
    }

    /// <summary>
    /// Values are not in declaration order and skip 0, 1, 6 and 7. Polar is 5.
    /// </summary>
    public enum MarkerTrace
    {
        [ScpiName("POLar")]
        Polar = 5,
        [ScpiName("EVM")]
        Evm = 2,
        [ScpiName("MERRor")]
        MagError = 3,
        [ScpiName("PERRor")]
        PhaseError = 4,
        [ScpiName("CDPower")]
        Cdp = 8,
        [ScpiName("FERRor")]
        FreqError = 11,
        [ScpiName("EVMSlot")]
        EvmSlot = 9,
        [ScpiName("PCDE")]
        PeakCde = 10 
    }

    public enum AlternativeScrambleCodeType
    {
        [ScpiName("STANdard")]
        STANDARD = 0,
        /// <summary>
        /// The keywords LEFT and RIGHt are the same ones XRefPosition uses, but here they stand for
        /// 1 and 2.
        /// </summary>
        [ScpiName("LEFT")]
        LEFT = 1,
        [ScpiName("RIGHt")]
        RIGHT = 2
    }

    public enum LongCodeMaskType
    {
        FIRST_2 = 0, 
        ALL_0 = 1 
    };

    public enum YScalingCouplingRuleType
    {
        MinMax,			// uses current min/max values as start
        CenterZero,		// Y ref = 0, scaling based on diff between min and max values
        BottomZero,		// Bottom = 0, scaling based on actual max value
    }
}

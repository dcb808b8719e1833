// Stand-in for the host platform's data model: RadioDevice (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RadioDevice
    {
        // The base station and the mobile station index the two-element (BS, MS) arrays: 0 and 1.
        BTS,
        MS,
        Device1 = 8,
        Device2,
        Inbound,
        Outbound,
        kCellPhone,
        WCDMA,
        UE,
        BBIQ,
        Default,
        Network,
        Two,
        Zero,
        Uplink,
        UL,
        BASE,
        XSA,
        Auto,
        E2011A,
        NativeLCL,
        NativeLCU,
        Internal,
        // The LTE power vs time engine's link types are the base and the mobile station.
        BaseStationRadio = BTS,
        MobileStationRadio = MS,
        UPLINK = 31,
        DOWNLINK,
        DUT,
        Source,
        Ue,
        E8,
        X_Series,
        W2053A,
        W2051A,
        EXTERNAL = 41,
        NOKIA_TD_SCDMA_UE,
        W2101A,
        BtsNB,
        Std,
        SA,
        UX,
        BaseStation = BTS,
        MobileStation = MS,
        // The analyzer's own device (the spectrum analyzer mode's, which has no radio device) takes the
        // base station's element.
        AUT = BTS,
        // The other spellings of the base and mobile station index the same elements.
        BS = BTS,
        Bs = BTS,
        Bts = BTS,
        Ms = MS,
        Base = BTS,
        Mobile = MS,
        // The emission mask's selector starts at the receiving end of the link under test: the base station's element.
        Receive = BTS,
    }
}

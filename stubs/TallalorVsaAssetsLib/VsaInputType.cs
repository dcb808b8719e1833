// Stand-in for the host platform's VSA engine: VsaInputType (TallalorVsaAssetsLib).
namespace TallalorVsaAssetsLib
{
    public enum VsaInputType
    {
        vsaInput_1_RF,
        AuxPort,
        Dc2Dc,
        DefaultFrontPanel,
        Dut1NonSwitched,
        Dut2NonSwitched,
        FrontPanelNoPreamp,
        RearPanel,
        RearPanelNoPreamp,
        Ref122Mhz,
        RfioPort,
        Trans900Mhz,
    }
}

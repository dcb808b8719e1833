// Stand-in for the host platform's data model: PNOMappingTable (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PNOMappingTable
    {
        None,
        Normal,
        PXA,
        Vsa,
        Standard,
        Dbc100Table,
        Small,
        A50,
        LO,
        Table1,
        Default,
        BAndFetch,
        GausRBWSwp,
        LTE_BANDWIDTH_MHZ,
        DEFAULT,
        modes_gtopm_SecondLO,
        Narrow,
        Nominal,
        LTE,
        Scalar,
        SpurAvoidance,
        MaximumMixerHarmonicOrder,
        Table2,
        LoMode,
        kNone,
        SignalAnalyzerMainModel,
        CurrentPNOMapping,
        PNOptimization,
    }
}

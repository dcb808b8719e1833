// Stand-in for the host platform's data model: GsmHsrPulseShapeFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmHsrPulseShapeFilter
    {
        Standard,
        Broad,
        Narrow,
        _0_25_GssH10,
        _0_3_GssH6,
        _0_35_GssH5,
        _0_4_GssH4,
        _0_45_GssH3,
        FilterA,
        FilterB,
        FilterC,
        FilterD,
        FilterE,
        Gaussian,
        Wide,
        VeryNarrow,
        Default,
        Rc,
        VarHann,
        RaisedCos,
        Mod2,
        ConvRaisedCos,
        Hann,
    }
}

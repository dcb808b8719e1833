// Stand-in for the host platform's measurement engines and signal processing: MeasMethod (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public enum MeasMethod
    {
        Swept,
        Beam,
        Time,
        Normal,
        SweptList,
        SingleOffset,
        MultiOffset,
        ModFilterSweep,
        Single,
        Multi,
        StandardOrfs,
        SweptSwitching,
        MULTIBURSTSYNCHOPPING,
        SINGLEBURSTSLOT,
        Multiple,
        Noise,
        UserOffset,
        SweptMethod,
        DiscreteSingleOffset,
        DiscreteMethod,
        Adaptive,
    }
}

// Stand-in for the host platform's physics and hardware layer: DataFormat (Agilent.SAPhysics.SweptBuckets).
namespace Agilent.SAPhysics.SweptBuckets
{
    public enum DataFormat
    {
        FloatData,
        DataFloat,
        TimeData,
        UnpackedRealImaginary,
        modes_gtof_Float_2xNDataFormatInPhase,
        LogPower,
        afFloat4,
        Float,
        FloatIq,
        IQinRealFormat,
        IQPairs,
        RealImag,
        Single,
        FourBytes,
    }
}

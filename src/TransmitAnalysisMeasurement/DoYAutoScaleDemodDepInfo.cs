/*
 * Binds the demod Y auto-scale trigger boolean to the dependency base, with no superiors and no
 * Adjust override of its own.
 */
namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using global::Common.DR;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    public class DoYAutoScaleDemodDepInfo : DataObjDepInfo
    {
        public DoYAutoScaleDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(ParameterNames.DoYAutoScale_Demod), data)
        {
        }
    }
}

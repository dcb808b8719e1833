namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// This class handles the y scaling operations for demod display.
    /// Feel free to haggle its abilities with other scaling parameters 
    /// that don't have an effect on the acutal result of this parameter.
    /// It is desired to avoid too many adjust calls in the system.
    /// </summary>
    public class YScaleRefPosDemodDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// CTOR
        /// </summary>
        public YScaleRefPosDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(ParameterNames.YRefPosition_Demod), data)
        {
        }
    }
}

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements
{
    /// <summary>
    /// CtrFreqDiffV Dependence Information
    /// </summary>
    public class CtrFreqDiffVDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// CtrFreqDiffV Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public CtrFreqDiffVDepInfo(IDataDictionary data)
            : base(data.SafeGet<SAListParameter<float>>("Vector-Center Frequency Difference"), data)
        {
        }

    }
}

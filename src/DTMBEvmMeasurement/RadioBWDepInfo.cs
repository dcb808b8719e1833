using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Dependency support for Radio BW
    /// </summary>
    public class RadioBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// <para><b>Constructor.</b></para>
        /// <remarks>
        /// <para>Make all data member assigments there since they will be needed for every method.</para>
        /// </remarks>
        /// </summary>
        /// <param name="data"></param>
        public RadioBWDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IEnumParameter>("Radio BW"),
                data)
        {
        }



    }
}

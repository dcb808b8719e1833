using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;



namespace BriroDor.Measurements
{
    /// <summary>
    /// LAModType Tsb Dependence Information
    /// </summary>
    public class LAModTypeTsbDepInfo : DataObjDepInfo
    {


        /// <summary>
        /// LAModType Tsb Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LAModTypeTsbDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Layer A Mod Type Tsb"), data)
        {




        }


    }
}

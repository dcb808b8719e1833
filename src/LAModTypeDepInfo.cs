using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;



namespace BriroDor.Measurements
{
    /// <summary>
    /// LAModType Dependence Information
    /// </summary>
    public class LAModTypeDepInfo : DataObjDepInfo
    {


        /// <summary>
        /// LAModType Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public LAModTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Layer A Mod Type"), data)
        {




        }


    }
}

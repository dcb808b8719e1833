using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// SuperSegNum Dependence Information
    /// </summary>
    public class SuperSegNumDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// SuperSegNum Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public SuperSegNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SuperSeg Num"), data)
        {

        }
    }
}

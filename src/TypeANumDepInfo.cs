using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// TypeANum Dependence Information
    /// </summary>
    public class TypeANumDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// TypeANum Dependence Information Constructor.
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public TypeANumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("TypeA Num"), data)
        {

        }
    }
}

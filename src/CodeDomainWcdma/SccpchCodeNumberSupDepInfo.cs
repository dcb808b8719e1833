using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Set S-CCPCH Sync Code Number dependency for Supplimental mode where appropriate
    /// </summary>
    public class SccpchCodeNumberSupDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// This node registers the code number with no superiors and no Adjust override. It exists
        /// as a node for others to reference.
        /// </summary>
        public SccpchCodeNumberSupDepInfo(IDataDictionary data)
                          : base((IParameter)(IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Code Number"))
        {
        }

        #endregion
    }
}

using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Set S-CCPCH Sync Symbol Rate dependency for Supplimental mode where appropriate
    /// </summary>
    public class SccpchSymbolRateSupDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// This node registers the symbol rate with no superiors and no Adjust override, so it only
        /// serves as a node that others can depend on.
        /// </summary>
        public SccpchSymbolRateSupDepInfo(IDataDictionary data)
                : base((IParameter)(IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Symbol Rate"))
        {
        }

        #endregion
    }
}

using BriroDor.InstInterfaces;
using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Set the S-CCPCH Sync Symbol Rate dependency
    /// where applicable
    /// </summary>
    public class SccpchSymbolRateBtsDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// This node has no superiors and no Adjust override. It only registers the symbol rate as
        /// a node, so that other nodes can name it as a superior.
        /// </summary>
        public SccpchSymbolRateBtsDepInfo(IDataDictionary data)
                 : base((IParameter)(IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Symbol Rate"))
        {
        }

        #endregion
    }
}

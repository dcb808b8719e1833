using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Symbol Power 3 Tab
    /// This class is to handle the logic when XscaleRefPosSymbolPower3DepInfo needs to be changed.
    /// It derives from DataObjDepInfo which is a simple Dependency case where the Dependee 
    /// and Depender are one to one
    /// </summary>
    public class XScaleRefPosSymbolPower3DepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleRefPos">Represents the Dependee</param>
        public XScaleRefPosSymbolPower3DepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // There is not adjustment for the Depedency
        }
    }
}

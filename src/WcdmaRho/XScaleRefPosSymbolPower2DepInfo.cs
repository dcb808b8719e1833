using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Symbol Power 2 Tab
    /// This class is to handle the logic when XscaleRefPosSymbolPower2DepInfo needs to be changed.
    /// It derives from DataObjDepInfo which is a simple Dependency case where the Dependee 
    /// and Depender are one to one
    /// </summary>
    public class XScaleRefPosSymbolPower2DepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleRefPos">Represents the Dependee</param>
        public XScaleRefPosSymbolPower2DepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // There is not adjustment for the Depedency
        }
    }
}

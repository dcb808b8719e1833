using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Error Vector Magnitude Tab
    /// This class is to handle the logic when XscaleRefPosEvmDepInfo needs to be changed.
    /// It derives from DataObjDepInfo which is a simple Dependency case where the Dependee 
    /// and Depender are one to one
    /// </summary>
    public class XScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleRefPos">Represents the Dependee</param>
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // There is not adjustment for the Depedency
        }
    }
}

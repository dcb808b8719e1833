using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Magnitude Error Tab
    /// This class is to handle the logic when XscaleRefPosMagErrorDepInfo needs to be changed.
    /// It derives from DataObjDepInfo which is a simple Dependency case where the Dependee 
    /// and Depender are one to one
    /// </summary>
    public class XScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleRefPos">Represents the Dependee</param>
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos)
            : base(xScaleRefPos)
        {
            // There is not adjustment for the Depedency
        }
    }
}

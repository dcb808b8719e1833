using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Error Vector Magnitude Tab
    /// This class is to handle the logic when XscaleAutoEvmDepInfo needs to be changed.
    /// It derives from AutoSwitchDepInfo which is like 1 to many relation where multiple 
    /// dependers will depend on one dependee
    /// </summary>
    public class XScaleAutoEvmDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleAuto">Represents the Dependee</param>
        public XScaleAutoEvmDepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo))
        {
            // There is not adjustment for the Depedency
        }
    }
}

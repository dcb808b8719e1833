using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Symbol Power 1 Tab
    /// This class is to handle the logic when XscaleAutoSymbolPower1DepInfo needs to be changed.
    /// It derives from AutoSwitchDepInfo which is like 1 to many relation where multiple 
    /// dependers will depend on one dependee
    /// </summary>
    public class XScaleAutoSymbolPower1DepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleAuto">Represents the Dependee</param>
        public XScaleAutoSymbolPower1DepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivSymbolPower1DepInfo), typeof(XScaleRefSymbolPower1DepInfo))
        {
            // There is not adjustment for the Depedency
        }
    }
}

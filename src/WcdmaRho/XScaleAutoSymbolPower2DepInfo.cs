using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Symbol Power 2 Tab
    /// This class is to handle the logic when XscaleAutoSymbolPower2DepInfo needs to be changed.
    /// It derives from AutoSwitchDepInfo which is like 1 to many relation where multiple 
    /// dependers will depend on one dependee
    /// </summary>
    public class XScaleAutoSymbolPower2DepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleAuto">Represents the Dependee</param>
        public XScaleAutoSymbolPower2DepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivSymbolPower2DepInfo), typeof(XScaleRefSymbolPower2DepInfo))
        {
            // There is not adjustment for the Depedency
        }
    }
}

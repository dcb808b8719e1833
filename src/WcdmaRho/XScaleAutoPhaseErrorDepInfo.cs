using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Phase Error Tab
    /// This class is to handle the logic when XscaleAutoPhaseErrorDepInfo needs to be changed.
    /// It derives from AutoSwitchDepInfo which is like 1 to many relation where multiple 
    /// dependers will depend on one dependee
    /// </summary>
    public class XScaleAutoPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// Constructor
        /// Instantiate all member variables
        /// </summary>
        /// <param name="xScaleAuto">Represents the Dependee</param>
        public XScaleAutoPhaseErrorDepInfo(IBooleanParameter xScaleAuto)
            : base(xScaleAuto, typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo))
        {
            // There is not adjustment for the Depedency
        }
    }
}

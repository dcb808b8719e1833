/*
 * Binds the view-selection parameters inherited from ViewSelectStateFactory to SCPI command paths
 * under the measurement node. These cover the view selector, its numeric form, and the window-1
 * trace settings for polar display, IQ points, offset, rotation and full-vector display.
 */
using System.ComponentModel;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.WlanEvm;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvmMimo
{
    [DesignerCategory("")]
    public class EvmMimoViewSelectStateFactory : ViewSelectStateFactory
    {
        public EvmMimoViewSelectStateFactory(IDataDictionary data, string strMeasNode)
            : base(data, strMeasNode)
        {
        }

        /// <summary>
        /// Does not call the base version, so this override makes only the bindings below;
        /// bracketed parts follow SCPI optional-keyword notation.
        /// </summary>
        protected override void SetupScpiCommand(string node)
        {
            // overriden to add additional dependent scpi commands
            SetScpiCommand(m_viewSelect, node + ":VIEW1[:SELect]");
            SetScpiCommand(m_ViewSelectNum, node + ":VIEW1:NSELect");
            SetScpiCommand(m_VecConstln, node + ":VIEW1:WINDow1:TRACe:POLar");
            SetScpiCommand(m_ViewIQPoints, node + ":VIEW1:WINDow1:TRACe:IQPoints");
            SetScpiCommand(m_ViewIQPointsOffset, node + ":VIEW1:WINDow1:TRACe:IQOFfset");
            SetScpiCommand(m_ViewIQRotation, node + ":VIEW1:WINDow1:TRACe:ROTation");
            SetScpiCommand(m_ViewIQRotationState, node + ":VIEW1:WINDow1:TRACe:ROTation:STATe");
            SetScpiCommand(m_ViewFullVector, node + ":VIEW1:WINDow1:TRACe:FVECtor[:STATe]");
        }
    }
}

using System.ComponentModel;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This class describes one particular measurement.  It can be used to create
    /// state objects that describe a particular instance of the measurement.
    /// </summary>
    [DesignerCategory("")]
    public class SpanStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SpanStateFactory () : base("SpanStateFactory")
        {
            // Each setting is built, keyed, and then given its default; Value is assigned from
            // DefaultValue only after the default is set, so the setting starts on the enum's
            // default(T) choice.
            m_xAxisScale = new Keysight.SA.Data.EnumParameter<BriroDor.Types.XAxisScale>(true, null);
            m_xAxisScale.Key = "X Axis Scale";
            m_xAxisScale.DefaultValue = default(BriroDor.Types.XAxisScale);
            m_xAxisScale.Value = m_xAxisScale.DefaultValue;
            m_xAxisUnits = new Keysight.SA.Data.EnumParameter<BriroDor.Types.XAxisUnits>(true, null);
            // The key strings are the stored names of these settings, so changing one changes how
            // the setting is saved and looked up.
            m_xAxisUnits.Key = "X Axis Unit";
            m_xAxisUnits.DefaultValue = default(BriroDor.Types.XAxisUnits);
            m_xAxisUnits.Value = m_xAxisUnits.DefaultValue;
        }


        #region Setting Creation
        /// <summary>
        /// Held through IEnumParameter, so only the interface members are available here.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_xAxisScale;
        #endregion


        #region Setting Creation
        private Keysight.SA.Data.IEnumParameter m_xAxisUnits;
        #endregion
    }
}

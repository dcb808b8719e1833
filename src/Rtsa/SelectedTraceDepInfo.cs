using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Graph.DrawEngine.Wpf;

using Common.DR;
using Agilent.SAPhysics.RealTimeSA;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class control the selected trace dependency.
    /// </summary>
    public class SelectedTraceDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="data">The data diction</param>
        public SelectedTraceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("SelectedTrace"), data)
        {

        }
        
        /// <summary>
        /// Virtual method
        /// </summary>
        public override void FirstChange()
        {
            // Adds nothing beyond the base; superiors are told about the change through this
            // object.
            base.FirstChange( );
        }
    }
}

using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Dependency class for SweepType UI menu
    /// </summary>
    class SweepTypeUIDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// With no superiors, this object changes only when its own parameter is set directly.
        /// </summary>
        private static string[] s_superiors =
        {
        };

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="info"></param>
        public SweepTypeUIDepInfo( IDataDictionary info ) :
            base( (IParameter)info["SweepTypeUI"], info, 
            s_superiors, typeof( SweepTypeUIDepInfo ).Name )
        {
        }

        /// <summary>
        /// First change
        /// </summary>
        public override void FirstChange()
        {
        }

        /// <summary>
        /// Adjust
        /// </summary>
        public override void Adjust()
        {
        }
    }
}

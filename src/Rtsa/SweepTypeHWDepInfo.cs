using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Dependency class for the hardware SweepType
    /// </summary>
    class SweepTypeHWDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// With no superiors and empty overrides, this object only registers the "Sweep Type"
        /// parameter.
        /// </summary>
        private static string[] s_superiors =
        {
        };

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="info"></param>
        private SweepTypeHWDepInfo( IDataDictionary info ) :
            base( (IParameter)info["Sweep Type"], info, 
            s_superiors, typeof( SweepTypeHWDepInfo ).Name )
        {
        }

        /// <summary>
        /// Adjust method
        /// </summary>
        public override void Adjust()
        {

        }


    }
}

/*
 * Registers the "Phase Discon Active State" enum parameter with the shared DataObjDepInfo
 * dependency handling, adding no logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for Phase Discon Active State 
    /// </summary>
    internal class PhaseDisconDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public PhaseDisconDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Phase Discon Active State"), data, sups)
        { }
    }
}

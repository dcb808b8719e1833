/*
 * Registers the "Loopback Ber Active State" enum parameter with the shared DataObjDepInfo
 * dependency handling, adding no logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for Loopback Ber Active State 
    /// </summary>
    internal class LoopbackBerDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public LoopbackBerDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Loopback Ber Active State"), data, sups)
        { }
    }
}

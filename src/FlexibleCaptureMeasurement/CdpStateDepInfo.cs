/*
 * Registers the "Cdp Active State" enum parameter with the shared DataObjDepInfo dependency
 * handling, adding no logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for Cdp Active State 
    /// </summary>
    internal class CdpStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public CdpStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Cdp Active State"), data, sups)
        { }
    }
}

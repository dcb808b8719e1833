/*
 * Registers the "Basic PSD Active State" enum parameter with the shared DataObjDepInfo dependency
 * handling, adding no logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for Basic PSD Active State 
    /// </summary>
    internal class BasicPSDStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public BasicPSDStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic PSD Active State"), data, sups)
        { }
    }
}

/*
 * Registers the "Basic IQ Data Active State" enum parameter with the shared DataObjDepInfo
 * dependency handling, adding no logic of its own.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for Basic IQ Data Active State 
    /// </summary>
    internal class BasicIqDataStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public BasicIqDataStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic IQ Data Active State"), data, sups)
        { }
    }
}

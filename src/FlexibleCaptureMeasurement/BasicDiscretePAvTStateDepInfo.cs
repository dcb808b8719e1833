/*
 * Registers the "Basic Discrete PAvT Active State" enum parameter with the shared DataObjDepInfo
 * dependency handling, adding no logic of its own.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for Basic Discrete PAvT Active State 
    /// </summary>
    internal class BasicDiscretePAvTStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public BasicDiscretePAvTStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Basic Discrete PAvT Active State"), data, sups)
        { }
    }
}

/*
 * Registers the "Edge Evm Active State" enum parameter with the shared DataObjDepInfo dependency
 * handling, adding no logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for Edge Evm Active State 
    /// </summary>
    internal class EdgeEvmStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public EdgeEvmStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("Edge Evm Active State"), data, sups)
        { }
    }  
}

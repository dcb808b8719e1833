/*
 * Registers the "BT Ibsp Activate State" enum parameter with the shared DataObjDepInfo dependency
 * handling, adding no logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for BT Ibsp Activate State 
    /// </summary>
    internal class BtIbspDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public BtIbspDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("BT Ibsp Activate State"), data, sups)
        { }
    }
}

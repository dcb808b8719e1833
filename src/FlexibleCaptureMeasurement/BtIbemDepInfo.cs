/*
 * Registers the "BT Ibem Activate State" enum parameter with the shared DataObjDepInfo dependency
 * handling, adding no logic.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using global::Common.DR;
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information  for BT Ibem Activate State 
    /// </summary>
    internal class BtIbemDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Never assigned here, so the base always receives null.
        /// </summary>
        private static Type[] sups = null;

        public BtIbemDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IEnumParameter>("BT Ibem Activate State"), data, sups)
        { }
    }
}

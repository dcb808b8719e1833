using System;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that resolves the dependency info of Basic Transmit Power Meas State.
    /// </summary>
    class BasicTransmitPowerStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Never assigned, so null is passed to the base and this state has no suppliers of its
        /// own.
        /// </summary>
        private static Type[] sups;

        /// <summary>
        /// Initialize a new instance of BasicTransmitPowerStateDepInfo.
        /// </summary>
        /// <param name="data">The DataDictionary.</param>
        public BasicTransmitPowerStateDepInfo(IDataDictionary data)
            : base((Keysight.SA.Data.IParameter)data.SafeGet<IEnumParameter>("Basic Transmit Power Active State"), data, sups)
        {
        }
    }
}

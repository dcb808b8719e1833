using System;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that resolves the dependency info of Basic Phase Frequency Meas State.
    /// </summary>
    class BasicPhaseFreqErrorStateDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Never assigned, so null is passed to the base and this state has no suppliers of its
        /// own.
        /// </summary>
        private static Type[] sups;

        /// <summary>
        /// Initialize a new instance of BasicPhaseFreqErrorStateDepInfo.
        /// </summary>
        /// <param name="data">The DataDictionary.</param>
        public BasicPhaseFreqErrorStateDepInfo(IDataDictionary data)
            : base((Keysight.SA.Data.IParameter)data.SafeGet<IEnumParameter>("Basic Phase Freq Error Active State"), data, sups)
        {
        }
    }
}

/*
 * Clears the matching entry of the power-reference mode array when one element of the ACP PSD
 * reference array changes, unless resolution is suspended.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// When the AcpPsdReferenceArray is changed, the corresponding PowerReferenceMode has to be set to false.
    /// </summary>
    public class PsdReferenceDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public PsdReferenceDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray"), dict, new Type[] { })
        {
            PreventResolve = false;
        }

        /// <summary>
        /// This flag is separate from PowerReferenceDepInfo's, but is also static, shared by every
        /// instance and reset to false by each constructor.
        /// </summary>
        public static bool PreventResolve { get; set; }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (PreventResolve)
                return;

            IBooleanParameterArray PowerReferenceModeArray = this._data.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
            // Uses the same index in the shared mode array that PowerReferenceDepInfo also clears.
            PowerReferenceModeArray[indexThatChanged].Value = false;
        }
    }
}

/*
 * Clears the matching power-reference mode flag whenever one element of the ACP power reference
 * array changes, unless resolution is suspended.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements
{
    /// <summary>
    /// When the acpPowerReferenceArray is changed, the corresponding PowerReferenceMode has to be set to false.
    /// </summary>
    public class PowerReferenceDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public PowerReferenceDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray"), dict, new Type[] { })
        {
            // PreventResolve is static, so constructing any instance lifts a suppression for all
            // of them.
            PreventResolve = false;

        }

        public static bool PreventResolve { get; set; }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (PreventResolve)
                return;

            IBooleanParameterArray PowerReferenceModeArray = this._data.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");
            // The changed index selects the same position in the mode array.
            PowerReferenceModeArray[indexThatChanged].Value = false;
        }
    }
}

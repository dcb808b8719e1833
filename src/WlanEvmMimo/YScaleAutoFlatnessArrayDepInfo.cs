/*
 * Hands a parameter-array dependency base one boolean array parameter fetched from the data
 * dictionary.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvmMimo {
    public class YScaleAutoFlatnessArrayDepInfo : global::Common.DR.ParameterArrayDepInfo {    
        /// <summary>
        /// Key is "MIMO_YAutoScale_" plus the spectral-flatness trace view name.
        /// </summary>
        public YScaleAutoFlatnessArrayDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameterArray>("MIMO_YAutoScale_" + WlanEvmMimo.TRACE_VIEW_NAMES[WlanEvmMimo.TRACE_VIEW_NAME_SPECFLATNESS])) {
        }
    }
}

/*
 * Dependency-info types for NR5G component-carrier parameters. The abstract base makes carrier
 * parameters follow NumberOfComponentCarriersDepInfo by default and offers a helper that enables
 * only the enum states below the carrier count. The frequency-offset type ties the offset array
 * into the parameter-array dependency machinery. CarrierRefFreq copies the instrument center
 * frequency only when center frequency is auto, there is one carrier, and the center offset is
 * zero.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.GpsaTypes;
using BriroDor.Types;
using Agilent.TMFrameworkInternal;
using Common.DR;
using Keysight.Ccl.Api;                           //requires reference to CCl API Framework assembly
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using LTEMeasApp = BriroDor.Utils.OrphanedMeasApps;

namespace BriroDor.Measurements.NR5GCommon
{
    #region ComponentCarrierCommonDepInfo

    /// <summary>
    /// Abstract dependency info class for component carrier params.
    /// </summary>
    public abstract class ComponentCarrierCommonDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// When no superiors are given, the carrier count is the only superior, so these parameters
        /// are adjusted after it.
        /// </summary>
        public ComponentCarrierCommonDepInfo(IParameter param, IDataDictionary dict, Type[] superiors = null)
            : base(param, dict, superiors ?? new Type[] { typeof(NumberOfComponentCarriersDepInfo) })
        {
        }

        /// <summary>
        /// Constructor with specific superiour list and instigator parameter. 
        ///     If param is null, there is no Adjust.
        /// This allows the same dependency class to be used by multiple parameters. 
        /// </summary>
        public ComponentCarrierCommonDepInfo(IParameter param, IDataDictionary dict,
            string[] superiornames, string name)
            : base(param, dict, superiornames, name)
        {
        }

        /// <summary>
        /// Utility method to set carrier enum states. 
        /// </summary>
        public static void SetCarrierState(IEnumParameter ccParam, int numCC, bool includeDefaultState = false)
        {
            // Each member entry is a DictionaryEntry whose Value is an EnumMemberInfo. A member is
            // enabled when its numeric value is below numCC: numCC = 2 enables 0 and 1 and
            // disables 2 and up, and numCC = 0 disables all.
            EnumMemberInfo memberinfo = null;
            foreach (var member in ccParam.Members)
            {
                memberinfo = ((EnumMemberInfo)((DictionaryEntry)member).Value);
                memberinfo.Enabled = Convert.ToInt32(memberinfo.EnumValue) < numCC;
                if (includeDefaultState)
                    memberinfo.DefaultEnableState = memberinfo.Enabled;
            }

        }
    }
    #endregion

    #region ComponentCarrierFrequencyOffsetDepInfo

    /// <summary>
    /// Component Carrier Frequency Offset dependency triggered by ComponentCarrierFreqOffsetArray.
    /// </summary>
    public class ComponentCarrierFreqOffsetDepInfo : ParameterArrayDepInfo
    {
        public ComponentCarrierFreqOffsetDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray"), dict)
        {
        }

    }


    #endregion

    #region CarrierRefFrequencyDepInfo

    /// <summary>
    /// DepInfo for carrier reference frequency.
    /// </summary>
    public class CarrierRefFrequencyDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// These four dependencies are superiors, so Adjust runs after center frequency, its
        /// offset, its auto flag and the carrier count have settled.
        /// </summary>
        private static Type[] _superiours =
        {
            typeof(AppCenterFrequencyDepInfo),
            typeof(CenterFrequencyOffsetDepInfo),
            typeof(CenterFrequencyAutoDepInfo),
            typeof(NumberOfComponentCarriersDepInfo)
        };
        private IFrequencyParameter _centerFrequency;
        private IFrequencyParameter _centerFreqOffset;
        private IBooleanParameter _centerFrequencyAuto;
        private IFrequencyParameter _carrierRefFreq;
        private IIntParameter _numComponentCarriers;


        public CarrierRefFrequencyDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dict, _superiours)
        {
            _centerFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency");
            _centerFreqOffset = _data.SafeGet<IFrequencyParameter>("CenterFreqOffset");
            _centerFrequencyAuto = _data.SafeGet<IBooleanParameter>("CenterFrequencyAuto");
            _carrierRefFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            _numComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
        }

        public override void Adjust()
        {
            // Without an instigating parameter, Adjust does nothing.
            if (Instigator == null)
                return;

            var instFreqParam = _centerFrequency as InputFreqSetParameter;
            var carrRefParam = _carrierRefFreq as InputFreqSetParameter;
            // All three conditions must hold; otherwise CarrierRefFreq keeps its current value.
            if (_centerFrequencyAuto.Value &&
                (_numComponentCarriers.Value == 1) &&
                (_centerFreqOffset.Value == 0.0))
            {
                // When both parameters are InputFreqSetParameter, both are refreshed before the
                // copy. Otherwise the value is written through ExternalObject.
                if (instFreqParam != null && carrRefParam != null)
                {
                    instFreqParam.Refresh();
                    carrRefParam.Refresh();
                    carrRefParam.Value = instFreqParam.Value;
                }
                else
                {
                    ExternalObject.Value = _centerFrequency.Value;
                }

            }
        }
    }

    #endregion
}

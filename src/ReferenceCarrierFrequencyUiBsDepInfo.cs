using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Defines the dependencies of reference carrier frequency UI and reference carrier frequency
    /// </summary>
    public class ReferenceCarrierFrequencyUiBsDepInfo : DataObjDepInfo
    {
        #region Constructors

        public ReferenceCarrierFrequencyUiBsDepInfo(IDataDictionary dataDictionary)
            : base(GetExternalObject(dataDictionary), dataDictionary, BuildSuperiorsList())
        {
        }

        /// <summary>
        /// Index 0 of the UI array holds the BS carrier; the MS counterpart uses index 1 of the
        /// same array.
        /// </summary>
        private static IFrequencyParameter GetExternalObject(IDataDictionary dataDictionary)
        {
            IFrequencyParameterArray ar = dataDictionary.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyUiArray");
            return ar[0];
        }

        /// <summary>
        /// Both superiors must be listed so a change in either the BS reference carrier frequency
        /// or the frequency offset re-runs Adjust here.
        /// </summary>
        private static Type[] BuildSuperiorsList()
        {
            Type[] superiors =
                {
                    typeof(ReferenceCarrierFrequencyDepInfo_BS),
                    typeof(FrequencyOffsetDepInfo)
                };

            return superiors;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Sets reference carrier frequency value to UI value minus frequency offset.
        /// Sets indenpendent to FALSE so that they work together to constrain the carrier frequency.
        /// The violation means frequency offset is so large that reference carrier frequency is
        /// out of span, and carrier frequency is not rational.
        /// </summary>
        public override void FirstChange()
        {
            // Set to independent
            ReferenceCarrierFrequencyStateBsValue = false;
            // UI value is the carrier frequency shifted by the offset, so the stored value removes
            // it. Example: UI 1.0 GHz with offset 10 MHz stores 990 MHz.
            ReferenceCarrierFrequencyBsValue = ReferenceCarrierFrequencyUiBsValue - FrequencyOffsetValue;
        }

        /// <summary>
        /// Sets reference carrier frequency UI value to reference carrier frequency plus frequency offset.
        /// </summary>
        /// <remarks>
        /// This is called by the IDependencyProvider.AdjustDependentValues, which is called
        /// after ScpiSet.Apply.  In this way, we are assured the user's non-dependent value is
        /// provided to this method.
        /// This method is called by CarrierFreqDepCalc.CalculateFrom
        /// </remarks>
        public override void Adjust()
        {
            // Inverse of FirstChange: stored 990 MHz plus offset 10 MHz shows 1.0 GHz on the UI,
            // so the two directions stay consistent.
            ReferenceCarrierFrequencyUiBsValue = ReferenceCarrierFrequencyBsValue + FrequencyOffsetValue;
        }
        
        #endregion
        #region Properties

        /// <summary>
        /// The value of reference carrier frequency on ui.
        /// </summary>
        private double ReferenceCarrierFrequencyUiBsValue
        {
            get { return ((IParameter<double>)(IFrequencyParameter)ExternalObject).Value; }
            set { ((IParameter<double>)(IFrequencyParameter)ExternalObject).Value = value; }
        }

        /// <summary>
        /// The value of reference carrier frequency on BS
        /// </summary>
        private double ReferenceCarrierFrequencyBsValue
        {
            get 
            { 
                // Index 0 must match the UI array index chosen in GetExternalObject; mixing
                // indexes would couple the BS UI to the MS carrier.
                IFrequencyParameterArray ar = _data.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyArray");
                return ((IParameter<double>)ar[0]).Value; 
            }
            set 
            { 
                IFrequencyParameterArray ar = _data.SafeGet<IFrequencyParameterArray>("AcpReferenceCarrierFrequencyArray");
                ((IParameter<double>)ar[0]).Value = value; 
            }
        }

        /// <summary>
        /// The state of reference carrier frequency on BS.
        /// </summary>
        private bool ReferenceCarrierFrequencyStateBsValue
        {
            set
            {
                // Index 0 is the BS entry of the shared state array.
                IBooleanParameterArray ar = _data.SafeGet<IBooleanParameterArray>("AcpReferenceCarrierFrequencyStateArray");
                ((IParameter<bool>)ar[0]).Value = value; 
            }
        }

        /// <summary>
        /// Gets frequency offset.
        /// </summary>
        private double FrequencyOffsetValue
        {
            // The offset is read on every access, so both directions always use the current offset
            // rather than a cached one.
            get { return ((IParameter<double>)_data.SafeGet<IFrequencyParameter>("Frequency Offset")).Value; }
        }
        #endregion
    }
}

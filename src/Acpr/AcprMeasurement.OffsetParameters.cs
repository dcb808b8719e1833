
/*
 * Routes every ACP offset and carrier setting to one of two parameter sets, BTS or MS, so that
 * callers can read "the current" value without checking which radio device is chosen. The
 * outer-offset and carrier getters first look at MeasurementMode: in ACP mode they always return
 * the BTS set, and in other modes they switch on m_deviceSelection.Value. A device value other
 * than BTS or MS gives null. Some values are looked up by string key in DataDictionary on every
 * read, and others come from BS/MS properties that can only be assigned inside the class
 * hierarchy. The inner-offset group is chosen through GetDeviceSelectedObject instead, with no
 * mode check.
 */
using BriroDor.Types;
namespace BriroDor.Measurements.Acpr
{
	using BriroDor.Application;
	using BriroDor.Data;
	using BriroDor.FPGA;
	using BriroDor.InstConfInterfaces;
	using BriroDor.Measurements;
    using BriroDor.PlatformDatabase;
    using Keysight.SA.Data;
	using Keysight.SA.Hooks;
    using Keysight.SA.InstConfInterfaces;
	using BriroDor.Vsa;
    using Keysight.SA.Application;
    using Keysight.SAPhysics;
	
	/// <summary>
    /// Implements the ACPM measurement.
    /// </summary>
    public partial class AcprMeasurement : MeasurementBase, IAcprSpanCalculation, IAcpOuterOffsetSetupValueProvider, IAcpTraceAndNumericResults
    {
        /// <summary>
        /// Carrier filter alpha for the active device, looked up by key on every read rather than
        /// cached. In ACP mode it returns the BTS array even when the MS device is selected, so
        /// changing the device alone does not change what ACP mode reads here. For example, in a
        /// non-ACP mode with the MS device selected, it returns the "AcpCarrierFilterAlphaArray_MS"
        /// entry.
        /// </summary>
        public IDoubleParameterArray CarrierFilterAlpha
        {
            get
            {
                if (MeasurementMode == MeasMode.ACP)
                    return DataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS");
                else
                {
                    switch (m_deviceSelection.Value)
                    {
                        case RadioDevice.BTS:
                            return DataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS");
                        case RadioDevice.MS:
                            return DataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS");
                    }
                    // Reached only when the device value matches neither case, so callers of this
                    // getter must allow for null.
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the BTS array whatever the mode or device, for code that must read or fill one
        /// set while the other device is selected.
        /// </summary>
        public IDoubleParameterArray CarrierFilterAlphaBS
        {
            get
            {
                return DataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS");
            }
        }

        /// <summary>
        /// Returns the MS array directly, skipping both the ACP-mode shortcut and the device
        /// switch.
        /// </summary>
        public IDoubleParameterArray CarrierFilterAlphaMS
        {
            get
            {
                return DataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS");
            }
        }

        /// <summary>
        /// Defined only for MSR, FDDLTEADV, TDDLTEADV and NR5G. Every other mode, ACP included,
        /// gets null. The shared "PowerReferenceType" array keeps BTS at index 0 and MS at index 1.
        /// </summary>
        public IEnumParameter<PowerRefTypeStateFactory.PowerRefType> CarrierPowerRefType
        {
	        get
	        {
		        if (MeasurementMode == MeasMode.MSR || MeasurementMode == MeasMode.FDDLTEADV || MeasurementMode == MeasMode.TDDLTEADV || MeasurementMode == MeasMode.NR5G)
		        {
			        // Each read stores the fetched array in the m_powerRefTypeArray field, so
			        // reading this property also refreshes that field for any other code in the
			        // class that uses it.
			        m_powerRefTypeArray = DataDictionary.SafeGet<IEnumParameterArray<PowerRefTypeStateFactory.PowerRefType>>("PowerReferenceType");
			        switch (m_deviceSelection.Value)
			        {
				        case RadioDevice.BTS:
					        return m_powerRefTypeArray[0];
				        case RadioDevice.MS:
					        return m_powerRefTypeArray[1];
			        }
					return null;
		        }
				return null;
	        }
        }

        /// <summary>
        /// Picks the reference carrier index for the selected device from a per-device array, where
        /// index 0 is BTS and index 1 is MS. Which dictionary key is used depends on the mode, and
        /// every mode not tested below gets null.
        /// </summary>
        public IIntParameter CarrierIndex
        {
            get
            {
                if (MeasurementMode == MeasMode.MSR)
                {
                    // MSR mode keeps its carrier index under its own "CarrierIndex" key, apart
                    // from the array used by the LTE-Advanced and NR5G modes.
                    IIntParameterArray carrierIndexArray = DataDictionary.SafeGet<IIntParameterArray>("CarrierIndex");
                    switch (m_deviceSelection.Value)
                    {
                        case RadioDevice.BTS:
                            return carrierIndexArray[0];
                        case RadioDevice.MS:
                            return carrierIndexArray[1];
                    }
                    return null;
                }
                // The LTE-Advanced (FDD and TDD) and NR5G modes share "AcpReferenceCarrierArray",
                // with the same device-to-index mapping as the MSR branch.
                if (MeasurementMode == MeasMode.FDDLTEADV || MeasurementMode == MeasMode.TDDLTEADV || MeasurementMode == MeasMode.NR5G)
                {
                    IIntParameterArray carrierIndexArray = DataDictionary.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray");
                    switch (m_deviceSelection.Value)
                    {
                        case RadioDevice.BTS:
                            return carrierIndexArray[0];
                        case RadioDevice.MS:
                            return carrierIndexArray[1];
                    }
                    return null;
                }
                return null;
            }
        }

	    /// <summary>
	    /// Offset frequencies for the active device. This getter sets the pattern that the
	    /// outer-offset getters below follow: ACP mode always uses the BS property, other modes
	    /// switch on the device, and an unmatched device gives null. A null BS or MS property is
	    /// passed on as it is.
	    /// </summary>
	    public IFrequencyParameterArray OffsetFrequency
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetFrequencyBS;
			    else
			    {
					switch (m_deviceSelection.Value)
					{
						case RadioDevice.BTS:
							return OffsetFrequencyBS;
						case RadioDevice.MS:
							return OffsetFrequencyMS;
					}
					return null;
			    }
			}
	    }

	    /// <summary>
	    /// Assignable only inside the class hierarchy. A getter such as OffsetFrequency returns
	    /// whatever is stored here, so until it is assigned, reads give null.
	    /// </summary>
	    public IFrequencyParameterArray OffsetFrequencyBS { get; protected set; }
	    public IFrequencyParameterArray OffsetFrequencyMS { get; protected set; }

	    /// <summary>
	    /// Per-offset on/off flags, chosen like OffsetFrequency, so index i here goes with index i
	    /// of the frequency array from the same device set.
	    /// </summary>
	    public IBooleanParameterArray OffsetFrequencyState
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetFrequencyStateBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetFrequencyStateBS;
					    case RadioDevice.MS:
						    return OffsetFrequencyStateMS;
				    }
				    return null;
			    }
			}
	    }

	    public IBooleanParameterArray OffsetFrequencyStateBS { get; protected set; }
	    public IBooleanParameterArray OffsetFrequencyStateMS { get; protected set; }

	    /// <summary>
	    /// Per-offset integration bandwidths, chosen by the same ACP-mode and device rules as
	    /// OffsetFrequency.
	    /// </summary>
	    public IFrequencyParameterArray OffsetIntegrationBandWidth
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetIntegrationBandWidthBS;
			    else
			    {
					switch (m_deviceSelection.Value)
					{
						case RadioDevice.BTS:
							return OffsetIntegrationBandWidthBS;

						case RadioDevice.MS:
							return OffsetIntegrationBandWidthMS;
					}
					return null;
			    }
			}
	    }

	    public IFrequencyParameterArray OffsetIntegrationBandWidthBS { get; protected set; }
	    public IFrequencyParameterArray OffsetIntegrationBandWidthMS { get; protected set; }

	    /// <summary>
	    /// Returns the RBW array kept in the UI set. It is a separate object from the one
	    /// OffsetRbwHW returns, so a write to one is not seen through the other.
	    /// </summary>
	    public IFrequencyParameterArray OffsetRbwUI
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetRbwUI_BS;
			    else
			    {
					switch (m_deviceSelection.Value)
					{
						case RadioDevice.BTS:
							return OffsetRbwUI_BS;

						case RadioDevice.MS:
							return OffsetRbwUI_MS;
					}
					return null;
			    }
			}
	    }

	    public IFrequencyParameterArray OffsetRbwUI_BS { get; protected set; }
	    public IFrequencyParameterArray OffsetRbwUI_MS { get; protected set; }

	    /// <summary>
	    /// Same selection rule as OffsetRbwUI, but over the _Hw arrays, which are separate from the
	    /// UI ones.
	    /// </summary>
	    public IFrequencyParameterArray OffsetRbwHW
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetResBwArrayBS_Hw;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetResBwArrayBS_Hw;

					    case RadioDevice.MS:
						    return OffsetResBwArrayMS_Hw;
				    }
				    return null;
			    }
		    }
	    }

	    /// <summary>
	    /// Per-offset RBW mode flags, chosen like the other outer-offset arrays.
	    /// </summary>
	    public IBooleanParameterArray OffsetRbwMode
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetRbwModeBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetRbwModeBS;

					    case RadioDevice.MS:
						    return OffsetRbwModeMS;
				    }
				    return null;
			    }
			}
		}

	    public IBooleanParameterArray OffsetRbwModeBS { get; protected set; }
	    public IBooleanParameterArray OffsetRbwModeMS { get; protected set; }

	    /// <summary>
	    /// Per-offset video bandwidth values. OffsetVideoBandwidthState below holds the matching
	    /// per-offset flags, chosen by the same rule.
	    /// </summary>
	    public IFrequencyParameterArray OffsetVideoBandwidth
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetVideoBandwidthBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetVideoBandwidthBS;

					    case RadioDevice.MS:
						    return OffsetVideoBandwidthMS;
				    }
				    return null;
			    }
			}
	    }

	    public IFrequencyParameterArray OffsetVideoBandwidthBS { get; protected set; }
	    public IFrequencyParameterArray OffsetVideoBandwidthMS { get; protected set; }

	    public IBooleanParameterArray OffsetVideoBandwidthState
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetVideoBandwidthStateBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetVideoBandwidthStateBS;

					    case RadioDevice.MS:
						    return OffsetVideoBandwidthStateMS;
				    }
				    return null;
			    }
			}
		}

	    public IBooleanParameterArray OffsetVideoBandwidthStateBS { get; protected set; }
	    public IBooleanParameterArray OffsetVideoBandwidthStateMS { get; protected set; }

	    /// <summary>
	    /// Returns the untyped IEnumParameterArray view of the filter-type arrays, selected by mode
	    /// and device like the other outer-offset getters.
	    /// </summary>
	    public IEnumParameterArray OffsetFilterType
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetFilterTypeArrayBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetFilterTypeArrayBS;

					    case RadioDevice.MS:
						    return OffsetFilterTypeArrayMS;
				    }
				    return null;
			    }
		    }
	    }

	    /// <summary>
	    /// Filter bandwidth enum array, chosen by the same mode and device rules.
	    /// </summary>
	    public IEnumParameterArray OffsetFilterBw
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetFilterBwArrayBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetFilterBwArrayBS;

					    case RadioDevice.MS:
						    return OffsetFilterBwArrayMS;
				    }
				    return null;
			    }
		    }
	    }

	    /// <summary>
	    /// Offset side selection enum array, chosen by the same mode and device rules.
	    /// </summary>
	    public IEnumParameterArray OffsetSide
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetSideArrayBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetSideArrayBS;

					    case RadioDevice.MS:
						    return OffsetSideArrayMS;
				    }
				    return null;
			    }
			}
	    }

	    /// <summary>
	    /// Returns one element of OffsetFreqDefineArray rather than a whole array: element 0 for
	    /// BTS, and for ACP mode, and element 1 for MS. Only the chosen element is read, so an
	    /// MS-only read needs the array to hold at least two entries.
	    /// </summary>
	    public IEnumParameter<OffsetFreqDefineType> OffsetFreqDefine
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetFreqDefineArray[0];
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetFreqDefineArray[0];
					    case RadioDevice.MS:
						    return OffsetFreqDefineArray[1];
				    }
				    return null;
			    }
			}
	    }

	    /// <summary>
	    /// Always element 0, whatever the mode or device.
	    /// </summary>
	    public IEnumParameter<OffsetFreqDefineType> OffsetFreqDefineBS
	    {
			get { return OffsetFreqDefineArray[0]; } 
	    }

	    /// <summary>
	    /// Always element 1, so the array must hold at least two entries or this read fails on the
	    /// index.
	    /// </summary>
	    public IEnumParameter<OffsetFreqDefineType> OffsetFreqDefineMS
	    {
			get { return OffsetFreqDefineArray[1]; } 
	    }

	    /// <summary>
	    /// Per-offset method flags, chosen like the other outer-offset arrays.
	    /// </summary>
	    public IBooleanParameterArray OffsetMethod
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetMethodBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetMethodBS;

					    case RadioDevice.MS:
						    return OffsetMethodMS;
				    }
				    return null;
			    }
			}
	    }

	    public IBooleanParameterArray OffsetMethodBS { get; protected set; }
	    public IBooleanParameterArray OffsetMethodMS { get; protected set; }

	    /// <summary>
	    /// Offset filter alpha values, chosen by the same mode and device rules as the carrier
	    /// alpha, but read from properties instead of dictionary keys.
	    /// </summary>
	    public IDoubleParameterArray OffsetFilterAlpha
	    {
			get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetFilterAlphaArrayBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetFilterAlphaArrayBS;

					    case RadioDevice.MS:
						    return OffsetFilterAlphaArrayMS;
				    }
				    return null;
			    }
			}
	    }

	    /// <summary>
	    /// Absolute limits per offset, chosen by the same mode and device rules.
	    /// </summary>
	    public IAmplitudeParameterArray OffsetAbsLimit
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetAbsLimitBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetAbsLimitBS;

					    case RadioDevice.MS:
						    return OffsetAbsLimitMS;
				    }
				    return null;
			    }
			}
	    }

	    public IAmplitudeParameterArray OffsetAbsLimitBS { get; protected set; }
	    public IAmplitudeParameterArray OffsetAbsLimitMS { get; protected set; }

	    /// <summary>
	    /// Fail condition per offset, given as the untyped enum array.
	    /// </summary>
	    public IEnumParameterArray OffsetFailCondition
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetFailConditionBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return OffsetFailConditionBS;

					    case RadioDevice.MS:
						    return OffsetFailConditionMS;
				    }
				    return null;
			    }
			}
	    }

	    public IEnumParameterArray OffsetFailConditionBS { get; protected set; }
	    public IEnumParameterArray OffsetFailConditionMS { get; protected set; }

	    /// <summary>
	    /// Limits relative to the carrier, one per offset, chosen by the same mode and device
	    /// rules.
	    /// </summary>
	    public IRelativeAmplitudeParameterArray CarRelativeLimit
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return CarRelativeLimitBS;
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return CarRelativeLimitBS;

					    case RadioDevice.MS:
						    return CarRelativeLimitMS;
				    }
				    return null;
			    }
			}
	    }

	    /// <summary>
	    /// Private counterpart of the limit getters, looked up by key on each read like
	    /// CarrierFilterAlpha. ACP mode always reads the BS key.
	    /// </summary>
	    private IRelativeAmplitudeParameterArray PositiveOffsetLimit
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveOffsetLimitArrayBS");
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveOffsetLimitArrayBS");
					    case RadioDevice.MS:
						    return DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpPositiveOffsetLimitArrayMS");
				    }
				    return null;
			    }
			}
	    }

	    /// <summary>
	    /// Mirrors PositiveOffsetLimit over the negative-offset keys, with the same ACP-mode and
	    /// device rules.
	    /// </summary>
	    private IRelativeAmplitudeParameterArray NegativeOffsetLimit
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeOffsetLimitArrayBS");
			    else
			    {
				    switch (m_deviceSelection.Value)
				    {
					    case RadioDevice.BTS:
						    return DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeOffsetLimitArrayBS");
					    case RadioDevice.MS:
						    return DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("AcpNegativeOffsetLimitArrayMS");
				    }
				    return null;
			    }
			}
	    }

	    public IRelativeAmplitudeParameterArray CarRelativeLimitBS { get; protected set; }
	    public IRelativeAmplitudeParameterArray CarRelativeLimitMS { get; protected set; }
	    
	    /// <summary>
	    /// PSD-relative limits per offset, chosen by the same mode and device rules.
	    /// </summary>
	    public IRelativeAmplitudeParameterArray PsdRelativeLimit
	    {
		    get
		    {
			    if (MeasurementMode == MeasMode.ACP)
				    return OffsetPsdRelLimArrayBS;
			    else
			    {
					switch (m_deviceSelection.Value)
					{
						case RadioDevice.BTS:
							return OffsetPsdRelLimArrayBS;
						case RadioDevice.MS:
							return OffsetPsdRelLimArrayMS;
					}
					return null;
			    }
			}
	    }
		
		/// <summary>
		/// The inner-offset properties start here. Each setting has a BS and an MS property, plus a
		/// selector that hands the BS one first and the MS one second to GetDeviceSelectedObject.
		/// None of these selectors test MeasurementMode, so unlike the outer getters there is no
		/// ACP-mode shortcut to the BS set.
		/// </summary>
		protected IFrequencyParameterArray InnerOffsetFrequencyMS { get; set; }

		protected IFrequencyParameterArray InnerOffsetFrequencyBS { get; set; }

		/// <summary>
		/// Inner offset frequencies for the selected device. Like the other inner selectors, this
		/// getter does no null check of its own, so an unassigned property can come back as null.
		/// </summary>
		protected IFrequencyParameterArray InnerOffsetFrequency
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerOffsetFrequencyBS, InnerOffsetFrequencyMS);
			}
		}

		protected IBooleanParameterArray InnerOffsetFrequencyStateBS { get; set; }

		protected IBooleanParameterArray InnerOffsetFrequencyStateMS { get; set; }


		/// <summary>
		/// Per-inner-offset on/off flags, selected the same way as InnerOffsetFrequency.
		/// </summary>
		protected IBooleanParameterArray InnerOffsetFrequencyState
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerOffsetFrequencyStateBS, InnerOffsetFrequencyStateMS);
			}
		}
		
		protected IFrequencyParameterArray InnerOffsetIntegrationBandWidthBS { get; set; }

		protected IFrequencyParameterArray InnerOffsetIntegrationBandWidthMS { get; set; }
		
		protected IFrequencyParameterArray InnerOffsetIntegrationBandWidth
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerOffsetIntegrationBandWidthBS, InnerOffsetIntegrationBandWidthMS);

			}
		}
		
		protected IFrequencyParameterArray InnerOffsetRbwUI_BS { get; set; }

		protected IFrequencyParameterArray InnerOffsetRbwUI_MS { get; set; }

		/// <summary>
		/// Inner UI RBW array. It is a separate object from InnerOffsetResBwArray_Hw, which is
		/// selected from the _Hw properties.
		/// </summary>
		protected IFrequencyParameterArray InnerOffsetRbwUI 
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerOffsetRbwUI_BS, InnerOffsetRbwUI_MS);

			}
		}

		protected IFrequencyParameterArray InnerOffsetResBwArrayBS_Hw { get; set; }

		protected IFrequencyParameterArray InnerOffsetResBwArrayMS_Hw { get; set; }

		protected IFrequencyParameterArray InnerOffsetResBwArray_Hw
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetResBwArrayBS_Hw, InnerOffsetResBwArrayMS_Hw);
			}
		}

	    protected IBooleanParameterArray InnerOffsetRbwModeBS { get; set; }
		protected IBooleanParameterArray InnerOffsetRbwModeMS { get; set; }

		protected IBooleanParameterArray InnerOffsetRbwMode
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetRbwModeBS, InnerOffsetRbwModeMS);
			}
		}
		
		protected IFrequencyParameterArray InnerOffsetVideoBandwidthBS { get; set; }
		protected IFrequencyParameterArray InnerOffsetVideoBandwidthMS { get; set; }
		protected IFrequencyParameterArray InnerOffsetVideoBandwidth
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerOffsetVideoBandwidthBS, InnerOffsetVideoBandwidthMS);
			}
		}
		protected IBooleanParameterArray InnerOffsetVideoBandwidthStateBS { get; set; }
		protected IBooleanParameterArray InnerOffsetVideoBandwidthStateMS { get; set; }
		protected IBooleanParameterArray InnerOffsetVideoBandwidthState
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerOffsetVideoBandwidthStateBS, InnerOffsetVideoBandwidthStateMS);
			}
		}
		    
		    
		/// <summary>
		/// Typed enum arrays, unlike the untyped IEnumParameterArray the outer OffsetFilterType
		/// getter returns.
		/// </summary>
		protected IEnumParameterArray<FilterType> InnerOffsetFilterTypeArrayBS { get; set; }
		protected IEnumParameterArray<FilterType> InnerOffsetFilterTypeArrayMS { get; set; }
		protected IEnumParameterArray<FilterType> InnerOffsetFilterTypeArray
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerOffsetFilterTypeArrayBS, InnerOffsetFilterTypeArrayMS); 
			}
		}		    

		protected IEnumParameterArray<FilterBW> InnerOffsetFilterBwArrayBS { get; set; }
		protected IEnumParameterArray<FilterBW> InnerOffsetFilterBwArrayMS { get; set; }
		protected IEnumParameterArray<FilterBW> InnerOffsetFilterBwArray
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetFilterBwArrayBS, InnerOffsetFilterBwArrayMS);
			}
		}

		/// <summary>
		/// A single list array with no BS/MS pair and no selector. It is read directly whatever the
		/// device.
		/// </summary>
		protected IListParameterArray InnerOffsetSideListArray { get; set; }

		protected IEnumParameterArray<OffsetSideSelection> InnerOffsetSideArrayBS { get; set; }
		protected IEnumParameterArray<OffsetSideSelection> InnerOffsetSideArrayMS { get; set; }
		protected IEnumParameterArray<OffsetSideSelection> InnerOffsetSideArray
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetSideArrayBS, InnerOffsetSideArrayMS);

			}
		}
		
		/// <summary>
		/// A single list array, not split by device, kept beside the per-device method flags.
		/// </summary>
		protected IListParameterArray InnerOffsetMethodListArray { get; set; }

		protected IBooleanParameterArray InnerOffsetMethodBS { get; set; }
		protected IBooleanParameterArray InnerOffsetMethodMS { get; set; }
		protected IBooleanParameterArray InnerOffsetMethod
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetMethodBS, InnerOffsetMethodMS);

			}
		}

		/// <summary>
		/// A single list array alongside the per-device inner filter alpha arrays. Only the double
		/// arrays below are split into BS and MS.
		/// </summary>
		protected IListParameterArray InnerOffsetFilterAlphaListArray { get; set; }
		protected IDoubleParameterArray InnerOffsetFilterAlphaArrayBS { get; set; }
		protected IDoubleParameterArray InnerOffsetFilterAlphaArrayMS { get; set; }
		protected IDoubleParameterArray InnerOffsetFilterAlphaArray
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetFilterAlphaArrayBS, InnerOffsetFilterAlphaArrayMS);
			}
		}

		/// <summary>
		/// Inner offsets carry their own power reference type per device. The outer offsets have no
		/// such getter in this set.
		/// </summary>
		protected IListParameterArray InnerOffsetPowerRefTypeListArray { get; set; }
		protected IEnumParameterArray<OffsetPowerRefType> InnerOffsetPowerRefTypeArrayBS { get; set; }
		protected IEnumParameterArray<OffsetPowerRefType> InnerOffsetPowerRefTypeArrayMS { get; set; }
		protected IEnumParameterArray<OffsetPowerRefType> InnerOffsetPowerRefTypeArray
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetPowerRefTypeArrayBS, InnerOffsetPowerRefTypeArrayMS);
			}
		}

		/// <summary>
		/// Typed FailCondition arrays, so callers get enum values without the cast the untyped
		/// outer OffsetFailCondition would need.
		/// </summary>
		protected IEnumParameterArray<FailCondition> InnerOffsetFailConditionBS { get; set; }

		protected IEnumParameterArray<FailCondition> InnerOffsetFailConditionMS { get; set; }

		protected IEnumParameterArray<FailCondition> InnerOffsetFailCondition
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetFailConditionBS, InnerOffsetFailConditionMS);

			}
		}
		
		protected IRelativeAmplitudeParameterArray InnerCarRelativeLimitBS { get; set; }

		protected IRelativeAmplitudeParameterArray InnerCarRelativeLimitMS { get; set; }

		protected IRelativeAmplitudeParameterArray InnerCarRelativeLimit
		{
			get 
			{
				return this.GetDeviceSelectedObject(InnerCarRelativeLimitBS, InnerCarRelativeLimitMS);
			}
		}
		
		protected IAmplitudeParameterArray InnerOffsetAbsLimitBS { get; set; }

		protected IAmplitudeParameterArray InnerOffsetAbsLimitMS { get; set; }

	    protected IAmplitudeParameterArray InnerOffsetAbsLimit
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetAbsLimitBS, InnerOffsetAbsLimitMS);
			}
		}

		protected IRelativeAmplitudeParameterArray InnerOffsetPsdRelLimArrayBS { get; set; }

		protected IRelativeAmplitudeParameterArray InnerOffsetPsdRelLimArrayMS { get; set; }

	    protected IRelativeAmplitudeParameterArray InnerOffsetPsdRelLimArray
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerOffsetPsdRelLimArrayBS, InnerOffsetPsdRelLimArrayMS);
			}
		}

		protected IRelativeAmplitudeParameterArray InnerPositiveOffsetLimitArrayBS { get; set; }

		protected IRelativeAmplitudeParameterArray InnerPositiveOffsetLimitArrayMS { get; set; }

		/// <summary>
		/// Inner counterparts of the private positive and negative offset limits, held in
		/// properties rather than looked up by key on each read.
		/// </summary>
		protected IRelativeAmplitudeParameterArray InnerPositiveOffsetLimitArray
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerPositiveOffsetLimitArrayBS, InnerPositiveOffsetLimitArrayMS);
			}
		}

		protected IRelativeAmplitudeParameterArray InnerNegativeOffsetLimitArrayBS { get; set; }

		protected IRelativeAmplitudeParameterArray InnerNegativeOffsetLimitArrayMS { get; set; }

		protected IRelativeAmplitudeParameterArray InnerNegativeOffsetLimitArray
		{
			get
			{
				return this.GetDeviceSelectedObject(InnerNegativeOffsetLimitArrayBS, InnerNegativeOffsetLimitArrayMS);
			}
		}
		
		/// <summary>
		/// Shared array holding the inner frequency-definition setting for both devices, with
		/// element 0 for BS and element 1 for MS.
		/// </summary>
		protected IEnumParameterArray<InnerOffsetFreqDefineType> InnerOffsetFreqDefineArray { get; set; }

	    /// <summary>
	    /// Both InnerOffsetFreqDefineBS and InnerOffsetFreqDefineMS are evaluated as arguments
	    /// before the helper runs. So InnerOffsetFreqDefineArray must hold at least two elements
	    /// even when only BS is wanted, unlike OffsetFreqDefine, which reads only the chosen
	    /// element.
	    /// </summary>
	    public IEnumParameter<InnerOffsetFreqDefineType> InnerOffsetFreqDefine
	    {
			get { return this.GetDeviceSelectedObject(InnerOffsetFreqDefineBS, InnerOffsetFreqDefineMS); }
	    }
		public IEnumParameter<InnerOffsetFreqDefineType> InnerOffsetFreqDefineBS
	    {
			get { return InnerOffsetFreqDefineArray[0]; } 
	    }
	    public IEnumParameter<InnerOffsetFreqDefineType> InnerOffsetFreqDefineMS
	    {
			get { return InnerOffsetFreqDefineArray[1]; } 
	    }

		/// <summary>
		/// A BS-only array with no MS partner or selector, so code using it reads the BS values
		/// directly whatever device is selected.
		/// </summary>
		protected IBooleanParameterArray InnerOffsetAutoPowerRefTypeArrayBS { get; set; }
    }
}

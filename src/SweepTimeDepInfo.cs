/*
 * Decides the sweep-time parameter's value once the settings it depends on change, and sets or
 * clears the measurement-uncalibrated status bit. FirstChange turns auto off and checks the
 * entered time against a computed minimum. Adjust writes the coupled time when auto is on;
 * otherwise it does the same minimum check. Both paths reach CalculateCoupledSweepTime, which
 * collects LO mode, gate, filter shape, averaging and preselector settings and passes them to a
 * SweepTimeRule. A presetting flag is set and cleared by the application's preset events, and
 * status bit changes are suppressed while it is set.
 */
using System;
using System.Collections;
using Common.DR;
using Agilent.Physics;
using LOMode = Agilent.Physics.LOMode;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Keysight.Dca.Hooks;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Physics;
using Keysight.SA.Data;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Provides the key dependency information for sweep time
	/// </summary>
	public class SweepTimeDepInfo : DataObjDepInfo
	{
	    private readonly MeasurementBase m_theMeasurement;
		private ITimeParameter m_sweepTime;
		private IBooleanParameter m_sweepTimeAuto;
		private IEnumParameter m_sweepTypeUI;
		private IFrequencyParameter m_centerFreq;
		private IFrequencyParameter m_span;
        protected IFrequencyParameter m_rbw;
        protected IEnumParameter m_rbwType;
        protected IFrequencyParameter m_vbw;
        protected IEnumParameter m_vbwAvgType;
		protected IIntParameter m_sweepPoints;
		private IEnumParameter m_detector;
	    /// <summary>
	    /// Parameter form of the sweep-time auto rule. When it is null, GetSweepTimeAutoRuleValue
	    /// returns m_swpTimeAutoRuleEnumValue instead, and only the constructors that take superior
	    /// names set that value.
	    /// </summary>
	    private IEnumParameter m_swpTimeAutoRule;
	    private SwpTimeAutoRule m_swpTimeAutoRuleEnumValue;
        private IMessageService m_messageService;
		/// <summary>
		/// Records whether this object last set or cleared the uncal bit, so an unforced
		/// SetMeasUncal or ClearMeasUncal acts only when the state actually changes.
		/// </summary>
		protected bool m_uncal;
		/// <summary>
		/// True between the application's Presetting and Presetted events; while it is set,
		/// SetMeasUncal and ClearMeasUncal change neither m_uncal nor the status bit.
		/// </summary>
		private bool m_isPresettingFlag;
	    /// <summary>
	    /// Built once per constructor chain from the SA physics request factory; every coupled
	    /// sweep-time calculation goes through it.
	    /// </summary>
	    protected SweepTimeRule m_sweepTimeRule;
	    protected IBooleanParameter m_gateState;
	    protected ITimeParameter m_compensatedGateDelay;
	    protected IEnumParameter m_gateControl;
		/// <summary>
		/// When non-null, its value is passed straight to the LO mapping as the index. When null,
		/// the mapping's AutoRule picks the index from center frequency, span and RBW.
		/// </summary>
		protected IIntParameter m_phaseNoiseOption;
		
        /// <summary>
        /// The preselector setting is taken from _imageProtectState and _imageProtect only when
        /// both are non-null; otherwise the preselector passed on is off.
        /// </summary>
        protected Keysight.SA.Data.IBooleanParameter _imageProtectState;
		protected IEnumParameter _imageProtect;
        /// <summary>
        /// m_imageProtection and m_ifDithering are looked up in the data dictionary only by the
        /// superior-name constructor; while they are null, false is passed for each.
        /// </summary>
        protected IBooleanParameter m_imageProtection;
        protected IBooleanParameter m_ifDithering;
		/// <summary>
		/// Read for the "LOMapping" entry on every coupled calculation and for "MaxIFBW" in the FFT
		/// minimum calculation.
		/// </summary>
		private Hashtable m_platformDatabase;
		/// <summary>
		/// Set to true only by the constructors that take gate parameters. While false, the gate
		/// fields are never read, and the calculation uses no gate control, gate off and zero
		/// delay.
		/// </summary>
		protected bool m_isGateSupported;

        /// <summary>
        /// Main constructor for type-based superiors. It stores the parameters, subscribes to
        /// preset events, and builds the SweepTimeRule. The cast of the SA factory to
        /// PhysicsRequestFactory requires that concrete type.
        /// </summary>
        public SweepTimeDepInfo( MeasurementBase theMeas, ITimeParameter sweepTime, 
                                 IBooleanParameter sweepTimeAuto, IFrequencyParameter centerFreq, IFrequencyParameter span, 
                                 IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw, 
								 IIntParameter sweepPoints, IEnumParameter detector, Type[] superiors, 
                                 IEnumParameter vbwAvgType = null, IEnumParameter sweepTypeUI = null,
								 IBooleanParameter imageProtectState = null, IEnumParameter imageProtect = null )
            : base( sweepTime, superiors )
		{
		    m_theMeasurement = theMeas;
			// Both handlers stay attached for the life of the application object, which keeps this
			// instance reachable.
			m_theMeasurement.ParentApplication.Presetting += app_Presetting;
			m_theMeasurement.ParentApplication.Presetted += app_Presetted;
			
			m_sweepTime = sweepTime;
			m_sweepTimeAuto = sweepTimeAuto;
			m_sweepTypeUI = sweepTypeUI;
			m_centerFreq = centerFreq;
			m_span = span;
            m_rbw = rbw;
            m_rbwType = rbwType;
            m_vbw = vbw;
            m_vbwAvgType = vbwAvgType;
			m_sweepPoints = sweepPoints;
			m_detector = detector;
            _imageProtectState = imageProtectState;
            _imageProtect = imageProtect;
			
			// _data has to be assigned before the platform database lookup and the stepped-buckets
			// query below, because both read it.
			_data = m_theMeasurement.DataDictionary;
			
            m_platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

		    var pf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories> ();
            PhysicsRequestFactory physicsRequestFactory = (PhysicsRequestFactory)pf.SAPhysicsRequestFactory;

		    // Stepped-buckets support is evaluated here once for the rule.
		    // CalculateMinimumSweepTime queries it again on every call.
		    m_sweepTimeRule = new SweepTimeRule(physicsRequestFactory, LocationType.kLegacyLocation, InputOutputUtility.IsSteppedBucketsModeSupported(_data));

			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

        /// <summary>
        /// Supplies the default list of dependency types that sweep time follows. Without an
        /// auto-rule parameter, the rule comes from m_swpTimeAutoRuleEnumValue, which this chain
        /// leaves at its default.
        /// </summary>
        public SweepTimeDepInfo( MeasurementBase theMeas, ITimeParameter sweepTime,
                                 IBooleanParameter sweepTimeAuto, IFrequencyParameter centerFreq, IFrequencyParameter span,
                                 IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw,
                                 IIntParameter sweepPoints, IEnumParameter detector,
                                 IEnumParameter vbwAvgType = null, IEnumParameter sweepTypeUI = null,
                                 IBooleanParameter imageProtectState = null, IEnumParameter imageProtect = null)
            : this( theMeas, sweepTime, sweepTimeAuto, centerFreq, span, rbw, rbwType, vbw, sweepPoints, detector, new Type[] { typeof( RbwDepInfo ),
                                                                                              typeof( CenterFreqDepInfo ),
                                                                                              typeof( SpanDepInfo ),
                                                                                              typeof( VbwDepInfo ),
                                                                                              typeof( SweepPointsDepInfo ),
                                                                                              typeof( SweepTimeAutoDepInfo ),
                                                                                              typeof( DetectorDepInfo ),
                                                                                              typeof( MicrowavePathControlDepInfo ),
                                                                                              typeof( IfDitheringStateDepInfo ),
                                                                                              typeof( ImageProtectionStateDepInfo ) },
                                                                            vbwAvgType, sweepTypeUI,
                                                                            imageProtectState, imageProtect )
		{
		}
	    
        /// <summary>
        /// Adds an auto-rule parameter. Its value is read on each FirstChange and Adjust in place
        /// of the fixed enum value.
        /// </summary>
        public SweepTimeDepInfo( MeasurementBase theMeas, ITimeParameter sweepTime, 
								IBooleanParameter sweepTimeAuto, IFrequencyParameter centerFreq, IFrequencyParameter span, 
								IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw, 
								IIntParameter sweepPoints, IEnumParameter detector, IEnumParameter swpTimeAutoRule,
								Type[] superiors, 
                                IEnumParameter vbwAvgType = null, IEnumParameter sweepTypeUI = null,
                                IBooleanParameter imageProtectState = null, IEnumParameter imageProtect = null )
            : this( theMeas, sweepTime, sweepTimeAuto, centerFreq, span, rbw, rbwType, vbw, sweepPoints, detector,
                superiors, vbwAvgType, sweepTypeUI, imageProtectState, imageProtect )
		{
		    m_swpTimeAutoRule = swpTimeAutoRule;
		}
        
        /// <summary>
        /// Adds gate and phase-noise parameters and marks gate as supported. After this,
        /// gateControl, gateState and compensatedGateDelay must be non-null, because the
        /// calculation reads all three.
        /// </summary>
        public SweepTimeDepInfo( MeasurementBase theMeas, ITimeParameter sweepTime, 
								IBooleanParameter sweepTimeAuto, IFrequencyParameter centerFreq, IFrequencyParameter span, 
								IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw, 
								IIntParameter sweepPoints, IEnumParameter detector, 
								IEnumParameter swpTimeAutoRule, IBooleanParameter gateState, 
								ITimeParameter compensatedGateDelay, IEnumParameter gateControl, 
								IIntParameter phaseNoiseOption,
								Type[] superiors, 
                                IEnumParameter vbwAvgType = null, IEnumParameter sweepTypeUI = null,
                                IBooleanParameter imageProtectState = null, IEnumParameter imageProtect = null ) 
            : this( theMeas, sweepTime, sweepTimeAuto, centerFreq, span, rbw, rbwType, vbw, sweepPoints, detector, swpTimeAutoRule,
                superiors, vbwAvgType, sweepTypeUI, imageProtectState, imageProtect )
		{
		    m_gateState = gateState;
		    m_compensatedGateDelay = compensatedGateDelay;
		    m_gateControl = gateControl;
		    m_phaseNoiseOption = phaseNoiseOption;
            _imageProtectState = imageProtectState;
            _imageProtect = imageProtect;
            
			m_isGateSupported = true;
		}

        /// <summary>
        /// Variant that names its superiors by string and takes a fixed auto rule. It is the only
        /// chain that fetches Image Protection and IF Dithering from the data dictionary.
        /// </summary>
        public SweepTimeDepInfo( MeasurementBase theMeas, ITimeParameter sweepTime, 
								IBooleanParameter sweepTimeAuto, IFrequencyParameter centerFreq, IFrequencyParameter span, 
								IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw, 
								IIntParameter sweepPoints, IEnumParameter detector, 
								SwpTimeAutoRule swpTimeAutoRuleValue,
								string[] superiorNames, string name,
                                IEnumParameter vbwAvgType = null, IEnumParameter sweepTypeUI = null,
                                IBooleanParameter imageProtectState = null, IEnumParameter imageProtect = null )
            : base( sweepTime, superiorNames, name )
        {
            m_theMeasurement = theMeas;
            m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            m_theMeasurement.ParentApplication.Presetted += app_Presetted;

            m_sweepTime = sweepTime;
            m_sweepTimeAuto = sweepTimeAuto;
            m_sweepTypeUI = sweepTypeUI;
            m_centerFreq = centerFreq;
            m_span = span;
            m_rbw = rbw;
            m_rbwType = rbwType;
            m_vbw = vbw;
            m_vbwAvgType = vbwAvgType;
            m_sweepPoints = sweepPoints;
            m_detector = detector;

            _data = m_theMeasurement.DataDictionary;

            m_platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

            m_imageProtection = _data.SafeGet<IBooleanParameter>("Image Protection");
            m_ifDithering = _data.SafeGet<IBooleanParameter>( "IF Dithering" );

            m_swpTimeAutoRuleEnumValue = swpTimeAutoRuleValue;

            var pf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory physicsRequestFactory = (PhysicsRequestFactory)pf.SAPhysicsRequestFactory;
            m_sweepTimeRule = new SweepTimeRule(physicsRequestFactory, LocationType.kLegacyLocation, InputOutputUtility.IsSteppedBucketsModeSupported(_data));

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Gate-capable variant of the name-based constructor. It passes null for both
        /// image-protect arguments, so the preselector stays off in the calculation.
        /// </summary>
        public SweepTimeDepInfo( MeasurementBase theMeas, ITimeParameter sweepTime, 
								IBooleanParameter sweepTimeAuto, IFrequencyParameter centerFreq, IFrequencyParameter span, 
								IFrequencyParameter rbw, IEnumParameter rbwType, IFrequencyParameter vbw, 
								IIntParameter sweepPoints, IEnumParameter detector, 
								SwpTimeAutoRule swpTimeAutoRuleValue,
								IBooleanParameter gateState, ITimeParameter compensatedGateDelay, 
								IEnumParameter gateControl, IIntParameter phaseNoiseOption,
								string[] superiorNames, string name,
                                IEnumParameter vbwAvgType = null, IEnumParameter sweepTypeUI = null )
            : this( theMeas, sweepTime, sweepTimeAuto, centerFreq, span, rbw, rbwType, vbw, sweepPoints, detector, swpTimeAutoRuleValue,
                        superiorNames, name, vbwAvgType, sweepTypeUI, null, null )
        {
            m_gateState = gateState;
            m_compensatedGateDelay = compensatedGateDelay;
            m_gateControl = gateControl;
            m_phaseNoiseOption = phaseNoiseOption;

            m_isGateSupported = true;
        }
		
		/// <summary>
		/// Turns auto off, then forces the uncal bit on or off from the current value. When Span is
		/// zero or negative the bit is left as it was.
		/// </summary>
		public override void FirstChange()
		{
			m_sweepTimeAuto.Value = false;
			
			if(Span > 0)
			{
				SwpTimeAutoRule swpTimeAutoRuleValue = GetSweepTimeAutoRuleValue();
				double calculatedMinSweepTime = CalculateMinimumSweepTime(swpTimeAutoRuleValue);

				// The kCouplePoints rule never raises uncal. Example: a minimum of 10 ms, a value
				// of 5 ms and rule kCoupleResBW give SetMeasUncal(true); at 10 ms or more the bit
				// is cleared.
				if (m_sweepTime.Value < calculatedMinSweepTime && swpTimeAutoRuleValue != SwpTimeAutoRule.kCouplePoints)
				{
					SetMeasUncal(true);
				}
				else
				{
					ClearMeasUncal(true);
				}
			}
		}
		
		public override void Adjust()
		{
			double calculatedSweepTime = 0d;
			// This default rule reaches CalculateMinimumSweepTime only when Span is negative,
			// since a positive span replaces it and a zero span clears uncal instead.
			SwpTimeAutoRule swpTimeAutoRuleValue = SwpTimeAutoRule.kCoupleResBW;

			if(Span > 0)
			{
				swpTimeAutoRuleValue = GetSweepTimeAutoRuleValue();
				calculatedSweepTime = CalculateCoupledSweepTime(swpTimeAutoRuleValue);
			
                // The coupled value is computed even when auto is off. It is written back only in
                // auto; in manual mode the minimum check below decides uncal.
                if (m_sweepTimeAuto.Value)
				{
					m_sweepTime.Value = calculatedSweepTime;
				}
            }

			// Unforced clears and sets here only touch the status bit when m_uncal actually flips,
			// so repeated Adjust calls don't reissue it.
			if ( Span == 0 || m_sweepTimeAuto.Value)
			{
				ClearMeasUncal( false );
			}
			else
			{
				// On the non-FFT path this recomputes the same coupled value as above. The check
				// then reduces to whether the manual time is below the auto time.
				calculatedSweepTime = CalculateMinimumSweepTime(swpTimeAutoRuleValue);
				
				if ( m_sweepTime.Value < calculatedSweepTime && swpTimeAutoRuleValue != SwpTimeAutoRule.kCouplePoints)
				{
					SetMeasUncal( false );
				}
				else
				{
                    ClearMeasUncal(false);
				}	
			}


            if (m_sweepTypeUI != null && (AcquisitionTech)m_sweepTypeUI.Value == AcquisitionTech.FFT )
            {
                m_sweepTime.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.SweepTime;
                return;
            }
            else
            {
                // Change sweep time param label to "Sweep Time"
                m_sweepTime.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.SweepTime;
            }
        }

        /// <summary>
        /// The parameter, when present, takes precedence over the enum value fixed at construction.
        /// </summary>
        private SwpTimeAutoRule GetSweepTimeAutoRuleValue()
        {
            if( m_swpTimeAutoRule != null )
            {
                return (SwpTimeAutoRule)m_swpTimeAutoRule.Value;
            }
            else
            {
                return m_swpTimeAutoRuleEnumValue;
            }
        }
		
		/// <summary>
		/// Calculate the minimum sweep time
		/// </summary>
		protected virtual double CalculateMinimumSweepTime( SwpTimeAutoRule sweepTimeAutoRuleValue )
		{
            double calculatedSweepTime;

		    // The FFT estimate applies only when all three hold: FFT manual sweep time is enabled,
		    // a sweep-type parameter exists and is set to FFT, and stepped-buckets mode is not
		    // supported.
		    if( BriroDor.GPSA.Rules.SweepTimeRule.FftManualSweepTimeEnabled() &&
                this.m_sweepTypeUI != null && ( (AcquisitionTech)this.m_sweepTypeUI.Value == AcquisitionTech.FFT ) &&
                false == InputOutputUtility.IsSteppedBucketsModeSupported(_data) )
            {
                // This code only gets executed if "FFT Manual Sweep Time" is turned ON; otherwise the calculation 
                // of FFT Time is unaffected and no minimum timecale need be calculated (just show the FFT Time)
                double estimatedTimePerChunk = BriroDor.GPSA.Rules.SweepTimeRule.EstimatedMinimumFftTimePerChunk( this.m_rbw.Value, this.m_vbw.Value );
                // Counts how many IF-width chunks cover the span, rounding up. Example: a 100 MHz
                // span with MaxIFBW 40 MHz gives 2.5, so 3 chunks, and the minimum is three times
                // the per-chunk estimate.
                int chunks = (int)Math.Ceiling(this.Span / this.PlatformDatabase.SafeGet<double>("MaxIFBW"));
                calculatedSweepTime = chunks * estimatedTimePerChunk;
            }
            else
            {
                // Outside the FFT case, the minimum allowed time equals the coupled (auto) time
                // for the same rule.
                calculatedSweepTime = CalculateCoupledSweepTime(sweepTimeAutoRuleValue);
            }

			return calculatedSweepTime;
		}
		
		/// <summary>
		/// Calculate the coupled sweep time for the current center frequency and span
		/// </summary>
		protected virtual double CalculateCoupledSweepTime( SwpTimeAutoRule sweepTimeAutoRuleValue )
		{
		    // Uses the live center frequency and the Span property, so a subclass that overrides
		    // Span also changes this result.
		    return CalculateCoupledSweepTime(sweepTimeAutoRuleValue, this.m_centerFreq.Value, this.Span);		    
		}   
		
		/// <summary>
		/// Get the Auto Calculated Sweep time
		/// </summary>
        protected virtual double CalculateCoupledSweepTime(SwpTimeAutoRule sweepTimeAutoRuleValue, double centerFreq, double span)
	    {
			// Example: center 1 GHz and span 200 MHz give start 900 MHz and stop 1.1 GHz.
			double startFreq = centerFreq - span/2;
			double stopFreq = centerFreq + span/2;
			LOMode loMode;
			
			// PlatformDatabase must hold an ILoMapping under "LOMapping"; the cast and both
			// mapping calls below rely on it.
			ILoMapping loMapping = (ILoMapping)PlatformDatabase[ "LOMapping" ];
			
			if( m_phaseNoiseOption != null )
			{
				loMode = loMapping.Mapping(m_phaseNoiseOption.Value,
				                           AcquisitionTech.SWEPT,
				                           span,
				                           double.NaN,
				                           PNOMappingTable.kNone);
			}
			else
			{	
				// With no phase-noise parameter, the auto rule picks the LO index from center
				// frequency, span and the raw RBW, not the effective RBW.
				int autoIndex = loMapping.AutoRule(centerFreq,
				                                  span,
				                                  this.m_rbw.Value);
	
				loMode = loMapping.Mapping(autoIndex,
				                           AcquisitionTech.SWEPT,
				                           span,
				                           double.NaN,
				                           PNOMappingTable.kNone);
		    }
			
			// Gate can be set to None for some analyzers, like real-time spectrum analyzer
			GateControl gateControl = GateControl.kNone;
			// These defaults are what the calculation sees whenever gating is unsupported.
			bool gateOnOrOff = false;
			double compensatedGateDelay = 0;
			if( m_isGateSupported )
			{
                gateControl = (GateControl)m_gateControl.Value;
                gateOnOrOff = m_gateState.Value;
                compensatedGateDelay = m_compensatedGateDelay.Value;
			}
			
			// Initialize variable for the four parameters of ChirpSweepParams value set calling method
			// if not null at the END of this function to do swept SA calcs rather than scanning
			ChirpSweepParams chirpSweepParamsObj = null;	
			
			// Only if this is a Swept SA meas do we need to do these filter shape and
			// average type parameters
			if ( (m_rbwType != null) && (m_vbwAvgType != null) )
			{
				// Only when both the RBW type and VBW average type exist is a ChirpSweepParams
				// built; otherwise null is passed. EffectiveRbwx still reads m_rbwType, so that
				// parameter must be non-null either way.
				chirpSweepParamsObj = new ChirpSweepParams();
				
				chirpSweepParamsObj.RbwShape = (RbwShape)(m_rbwType.Value);
				
				// All three average types are always set the same
				chirpSweepParamsObj.VbwAverageType1 = (AverageType)(m_vbwAvgType.Value);
				chirpSweepParamsObj.VbwAverageType2 = (AverageType)(m_vbwAvgType.Value);
				chirpSweepParamsObj.VbwAverageType3 = (AverageType)(m_vbwAvgType.Value);
			}

			// The starting preselector is the off setting; it is replaced only when both
			// image-protect parameters were supplied.
			var  physicsPreselector = BriroDor.GPSA.Rules.PhysicsTypeRules.ToPhysics( SWPreselectionEnum.Off, false);

		    if ( ( _imageProtect != null ) && ( _imageProtectState != null ) )
		    {
		        SWPreselectionEnum preselector = (SWPreselectionEnum)_imageProtect.Value;
		        bool preselectorState = _imageProtectState.Value;
		        physicsPreselector = BriroDor.GPSA.Rules.PhysicsTypeRules.ToPhysics( preselector, preselectorState );
		    }

            // The gate method, LO band, RF input, port and band lock are fixed here; only the
            // values gathered above vary between calls.
            return m_sweepTimeRule.CalcSweptAcqSweepTime(startFreq,
														 stopFreq, 
														 EffectiveRbwx(),
														 this.m_vbw.Value,
														 this.m_sweepPoints.Value,
														 SwitchDetectorEnum(m_detector),
														 sweepTimeAutoRuleValue,
														 GateMethod.kGateMethodLO,
														 gateOnOrOff,
														 compensatedGateDelay,
														 gateControl,
														 loMode,
														 false,
														 RFPreselBandLock.kRFPreselBandLockTypeNone,
														 RFSignalInput.kHighBand,
														 RfInputPort.kPort1,
														 null,
														 MicrowavePathStateUtility.SetupUsePreselector( _data ),
														 chirpSweepParamsObj,
                                                         physicsPreselector,
                                                         m_ifDithering != null ? m_ifDithering.Value : false,
                                                         m_imageProtection != null ? m_imageProtection.Value : false );
		}
		
		/// <summary>
		/// 'Effective RBW' = RBW * (Noise ENBW for Flat Top filters with energy below Rx)
		/// </summary>
		/// <returns>RBW * 0.37, if flat top, else m_rbw.Value</returns>
		protected double EffectiveRbwx()
		{
			// The narrowed value replaces the raw RBW only in the CalcSweptAcqSweepTime call.
			// Example: 100 kHz with Flattop passes 37 kHz.
			if (((FilterType)m_rbwType.Value) == FilterType.Flattop)
			{
				// If FLATTOP filter, return value * 0.37
				return (m_rbw.Value * 0.37); // Narrow to be fair
			}
			else
			{
                // Else, just return value of m_rbw
				return (m_rbw.Value);
			}
		}
		
		/// <summary>
		/// A forced call always sets the bit, while an unforced call sets it only when m_uncal was
		/// false. While presetting, neither the flag nor the bit changes, so the state left after
		/// preset comes from the next call.
		/// </summary>
		protected virtual void SetMeasUncal( bool force )
		{
			// If a forced call -or- if state is changing, and NOT in presetting state
			if((!m_uncal || force) && !m_isPresettingFlag)
			{
				m_uncal = true;
                m_messageService.SetStatusBit( StatusQuestionableIntegrityUncal.MeasUncal );
            }
		}
		
        /// <summary>
        /// Mirror of SetMeasUncal. An unforced call clears only when m_uncal was true, and nothing
        /// changes while presetting.
        /// </summary>
        protected virtual void ClearMeasUncal( bool force )
		{
			// If a forced call -or- if state is changing, and NOT in presetting state
			if((m_uncal || force) && !m_isPresettingFlag)
			{
                m_uncal = false;
                m_messageService.ClearStatusBit( StatusQuestionableIntegrityUncal.MeasUncal );
            }
		}
		
		/// <summary>
		/// Convert a detector parameter value to a typed Detector value
		/// </summary>
		/// <param name="detector">detector parameter</param>
		/// <returns>The Typed Detector value (BriroDor.Types.Detector)</returns>
		public static Detector SwitchDetectorEnum (IEnumParameter detector)
        {
            Detector detectorValue;
		    
		    // Dispatches on the runtime type of the boxed value, so detector and its Value must be
		    // non-null.
		    var detectorValueType = detector.Value.GetType();
		    if ( detectorValueType.Equals(typeof (Detector)) )
		    {   // Parameter is executive command detector type (in Apps Common)
		        detectorValue = (Detector)detector.Value;
		    }
		    else if (detectorValueType.Equals(typeof(Detector)))
		    {	// Parameter is executive command detector type (deprecated)
			    detectorValue = (Detector)detector.Value;
            }
		    else if (detectorValueType.Equals(typeof(DetectorMode)))
		    {   // Parameter is physics detector mode type   
		        // Maps five physics detector modes to their Detector counterparts; any other mode
		        // is cast directly.
		        switch ((DetectorMode)detector.Value)
		        {
		            case DetectorMode.kNormal:
		                detectorValue = Detector.Normal;
		                break;
                    case DetectorMode.kMax:
		                detectorValue = Detector.Maximum;
		                break;
                    case DetectorMode.kMin:
		                detectorValue = Detector.Minimum;
		                break;
                    case DetectorMode.kSample:
		                detectorValue = Detector.Sample;
		                break;
                    case DetectorMode.kNegPeak:
		                detectorValue = Detector.NegativePeak;
		                break;
                    default:
		            {
                        // assume it is the executive command detector type
		                detectorValue = (Detector)detector.Value;
                        break;
                    }
		        }
            }
		    else
		    {
                // assume it is the executive command detector type
                detectorValue = (Detector)detector.Value;
            }

            return detectorValue;
        }

	    /// <summary>
		/// Set the presetting flag while the application presets
		/// </summary>
		private void app_Presetting(object sender, EventArgs e)
		{ 
			//set the presetting flag
			m_isPresettingFlag = true;
		}

		/// <summary>
		/// Clear the presetting flag once the application has preset
		/// </summary>
		private void app_Presetted(object sender, EventArgs e)
		{
			// Clear the presetting flag
			m_isPresettingFlag = false;
		}

        protected MeasurementBase Measurement
        {
            get { return m_theMeasurement; }
        }

		protected ITimeParameter SweepTime
		{
			get{return m_sweepTime;}
		}
		protected IBooleanParameter SweepTimeAuto
		{
			get{return m_sweepTimeAuto;}
		}
		protected IIntParameter SweepPoints
		{
			get{return m_sweepPoints;}
		}
		/// <summary>
		/// Every span check and calculation in this class goes through this virtual property. A
		/// subclass override therefore changes zero-span handling as well as the computed times.
		/// </summary>
		protected virtual double Span
		{
			get{return m_span.Value;}
		}

		/// <summary>
		/// Adding Rbw property for use with sweep time calculation
		/// </summary>
        protected IFrequencyParameter Rbw
        {
            get { return m_rbw; }
        }

	    protected IEnumParameter RbwType
	    {
	        get { return m_rbwType; }
	    }
		
		/// <summary>
		/// Adding Vbw property for use with sweep time calculation
		/// </summary>
		protected IFrequencyParameter Vbw
		{
			get{return m_vbw;}
		}

        protected IEnumParameter SweepType
        {
            get { return m_sweepTypeUI; }
        }

        protected IBooleanParameter GateState
        {
            get { return m_gateState; }
        }

        protected Hashtable PlatformDatabase
        {
            get { return m_platformDatabase; }
        }
	}
}

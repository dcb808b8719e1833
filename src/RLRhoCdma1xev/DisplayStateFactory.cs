/*
 * Sets up the display-scaling parameters for four display windows of a measurement: per-division
 * scale, reference level, reference position and auto-couple state on both axes, plus code-span
 * and a few standalone values. The constructor first calls InitializeArray to build and size the
 * per-window arrays. It then takes named per-view fields from those array slots by DisplayView
 * index and creates the standalone parameters. Initialize runs last and sets every field's
 * default, range, formatting, key and SCPI command with its alias. Each step reads what the
 * previous one built, so the three steps cannot be reordered.
 */
using System.ComponentModel;

using Keysight.SA.Data;
using BriroDor.Application;
using Agilent.Vsa.Assets.Interop;

using Keysight.Ccl.Api.UI;
using BriroDor.Data;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
	[DesignerCategory("")]
	public class DisplayStateFactory : StateFactoryBase
	{
		#region Defines 
		/// <summary>
		/// Size given to each of the eight per-window arrays in InitializeArray. Every DisplayView
		/// index used in the constructor has to fall inside these four slots.
		/// </summary>
		protected const	int WINDOW_NUMBER				= 4;
		/// <summary>
		/// These two limits only bound the double arrays as a whole. Initialize gives each view's
		/// parameter its own narrower MinValue and MaxValue, for example 0.1 to 50 for the
		/// magnitude Y scale.
		/// </summary>
		protected const double DoubleParameterMax		= 9.9e+37;
		protected const double DoubleParameterMin		= -9.9e+37;
		#endregion  //defines
	
		#region Parameter Declarations
		//y axis
		protected IRelativeAmplitudeParameter		m_yScalePerDivisionMag;
        /// <summary>
        /// Constructed in the constructor and constructed again in Initialize, so the object
        /// configured there, with volts as its internal unit, is the one this field ends up
        /// holding.
        /// </summary>
        protected IAmplitudeParameter m_yScalePerDivisionIQ;

        /// <summary>
        /// Per-window Y-axis arrays. Each has WINDOW_NUMBER slots with one slot per display view,
        /// and each is saved and recalled as a single keyed unit.
        /// </summary>
        protected IDoubleParameterArray				m_yScaleDiv;
		protected IDoubleParameterArray				m_yScaleRef;
		protected IEnumParameterArray				m_yScaleRefPos;
		protected IBooleanParameterArray			m_yScaleAuto;

		/// <summary>
		/// Named handles to single slots of m_yScaleDiv, one per view, so Initialize can configure
		/// each view's range, units and SCPI command separately.
		/// </summary>
		protected IDoubleParameter					m_yScaleDivMag;
		protected IDoubleParameter					m_yScaleDivPhase;
		protected IDoubleParameter					m_yScaleDivEvm;
		protected IDoubleParameter					m_yScaleDivCDP;

		protected IDoubleParameter					m_yScaleRefMag;
		protected IDoubleParameter					m_yScaleRefPhase;
		protected IDoubleParameter					m_yScaleRefEvm;
		protected IDoubleParameter					m_yScaleRefCDP;

		/// <summary>
		/// Reference-position choices per view, taken from m_yScaleRefPos. Each offers Top, Center
		/// and Bottom, in the order set by InitializeArray.
		/// </summary>
		protected IEnumParameter					m_yScaleRefPosMag;
		protected IEnumParameter					m_yScaleRefPosPhase;
		protected IEnumParameter					m_yScaleRefPosEvm;
		protected IEnumParameter					m_yScaleRefPosCDP;

		/// <summary>
		/// Auto-couple switches per view, taken from m_yScaleAuto. Initialize sets three of them to
		/// default true and the CDP one to false.
		/// </summary>
		protected IBooleanParameter					m_yScaleAutoMag;
		protected IBooleanParameter					m_yScaleAutoPhase;
		protected IBooleanParameter					m_yScaleAutoEvm;
		protected IBooleanParameter					m_yScaleAutoCDP;

		//X axis
		protected IDoubleParameterArray   	m_xScaleDiv;
		/// <summary>
		/// X-axis counterparts of the Y arrays, built with the same size, bounds and save/recall
		/// type in InitializeArray.
		/// </summary>
		protected IDoubleParameterArray		m_xScaleRef;
		protected IEnumParameterArray		m_xScaleRefPos;
		protected IBooleanParameterArray	m_xScaleAuto;

		protected IDoubleParameter			m_xScaleDivMag;
		protected IDoubleParameter			m_xScaleDivPhase;
		protected IDoubleParameter			m_xScaleDivEvm;
		/// <summary>
		/// The CDP X scale and reference are int parameters, so they cannot come from the double
		/// arrays m_xScaleDiv and m_xScaleRef. The constructor creates them as standalone
		/// IntParameter objects instead.
		/// </summary>
		protected IIntParameter				m_xScaleDivCDP;

		protected IDoubleParameter			m_xScaleRefMag;
		protected IDoubleParameter			m_xScaleRefPhase;
		protected IDoubleParameter			m_xScaleRefEvm;
		protected IIntParameter				m_xScaleRefCDP;

		protected IEnumParameter			m_xScaleRefPosMag;
		protected IEnumParameter			m_xScaleRefPosPhase;
		protected IEnumParameter			m_xScaleRefPosEvm;
		protected IEnumParameter			m_xScaleRefPosCDP;

		protected IBooleanParameter			m_xScaleAutoMag;
		protected IBooleanParameter			m_xScaleAutoPhase;
		protected IBooleanParameter			m_xScaleAutoEvm;
		protected IBooleanParameter			m_xScaleAutoCDP;

		/// <summary>
		/// Code-span start, stop and expand settings. They belong to no per-window array and are
		/// keyed through NameStringDisplay constants.
		/// </summary>
		private IIntParameter				m_codeSpanStartCodeNumber;
		private IIntParameter				m_codeSpanStopCodeNumber;
		private IBooleanParameter			m_codeSpanExpand;
			
		/// <summary>
		/// Standalone double parameter keyed "X Delta" with a default of 1.0. It has no range set
		/// here.
		/// </summary>
		protected IDoubleParameter			m_XDelta;
		/// <summary>
		/// Boolean keyed "DirtyFlag" that starts false. Unlike the other booleans, it is given no
		/// DefaultValue.
		/// </summary>
		private IBooleanParameter			m_DirtyFlag;

		#endregion //param declarations

		/// <summary>
		/// Passes the factory name to StateFactoryBase and then builds every parameter. Fields are
		/// only usable after this constructor returns, because Initialize is its last step.
		/// </summary>
		public DisplayStateFactory() : base("DisplayStateFactory")
		{
			// Has to come first. Every slot lookup below indexes arrays that InitializeArray
			// creates and sizes to WINDOW_NUMBER.
			InitializeArray();

			//y axis
			m_yScalePerDivisionMag	= new RelativeAmplitudeParameter();

			m_yScalePerDivisionIQ	= new AmplitudeParameter();

			//X-axes
			m_XDelta				= new DoubleParameter();

			// Each line casts a DisplayView value to an int and takes that slot. MagError,
			// PhaseError, EvmByMod and CodeDomainErrorPower therefore each pick one window slot in
			// every array they are used with.
			m_yScaleDivMag			= m_yScaleDiv[(int)DisplayView.MagError];
			m_yScaleDivPhase		= m_yScaleDiv[(int)DisplayView.PhaseError];
			m_yScaleDivEvm			= m_yScaleDiv[(int)DisplayView.EvmByMod];
			m_yScaleDivCDP			= m_yScaleDiv[(int)DisplayView.CodeDomainErrorPower];
				
			m_yScaleRefMag			= m_yScaleRef[(int)DisplayView.MagError];
			m_yScaleRefPhase		= m_yScaleRef[(int)DisplayView.PhaseError];
			m_yScaleRefEvm			= m_yScaleRef[(int)DisplayView.EvmByMod];
			m_yScaleRefCDP			= m_yScaleRef[(int)DisplayView.CodeDomainErrorPower];
		
			m_yScaleRefPosMag		= m_yScaleRefPos[(int)DisplayView.MagError];
			m_yScaleRefPosPhase		= m_yScaleRefPos[(int)DisplayView.PhaseError];
			m_yScaleRefPosEvm		= m_yScaleRefPos[(int)DisplayView.EvmByMod];
			m_yScaleRefPosCDP		= m_yScaleRefPos[(int)DisplayView.CodeDomainErrorPower];

			m_yScaleAutoMag			= m_yScaleAuto[(int)DisplayView.MagError];
			m_yScaleAutoPhase		= m_yScaleAuto[(int)DisplayView.PhaseError];
			m_yScaleAutoEvm			= m_yScaleAuto[(int)DisplayView.EvmByMod];
			m_yScaleAutoCDP			= m_yScaleAuto[(int)DisplayView.CodeDomainErrorPower];

			m_xScaleDivMag			= m_xScaleDiv[(int)DisplayView.MagError];
			m_xScaleDivPhase		= m_xScaleDiv[(int)DisplayView.PhaseError];
			m_xScaleDivEvm			= m_xScaleDiv[(int)DisplayView.EvmByMod];
			// Made standalone because the CDP X scale is an int parameter, while m_xScaleDiv only
			// holds double parameters.
			m_xScaleDivCDP			= new IntParameter();			
			
			m_xScaleRefMag			= m_xScaleRef[(int)DisplayView.MagError];
			m_xScaleRefPhase		= m_xScaleRef[(int)DisplayView.PhaseError];
			m_xScaleRefEvm			= m_xScaleRef[(int)DisplayView.EvmByMod];
			m_xScaleRefCDP			= new IntParameter();

			m_xScaleRefPosMag		= m_xScaleRefPos[(int)DisplayView.MagError];
			m_xScaleRefPosPhase		= m_xScaleRefPos[(int)DisplayView.PhaseError];
			m_xScaleRefPosEvm		= m_xScaleRefPos[(int)DisplayView.EvmByMod];
			// The CDP reference position is an enum like the other views, so, unlike the CDP scale
			// and reference, it comes from the shared array slot.
			m_xScaleRefPosCDP		= m_xScaleRefPos[(int)DisplayView.CodeDomainErrorPower];

			m_xScaleAutoMag			= m_xScaleAuto[(int)DisplayView.MagError];
			m_xScaleAutoPhase		= m_xScaleAuto[(int)DisplayView.PhaseError];
			m_xScaleAutoEvm			= m_xScaleAuto[(int)DisplayView.EvmByMod];

			// Code span and the dirty flag are created here only so that Initialize, which
			// dereferences them, finds them non-null.
			m_codeSpanStartCodeNumber = new IntParameter();
			m_codeSpanStopCodeNumber = new IntParameter();
			m_codeSpanExpand = new BooleanParameter();

			m_DirtyFlag = new BooleanParameter();
			// Runs after every field has been assigned. Moving it earlier would make Initialize
			// configure null references.
			Initialize();

		}

		/// <summary>
		/// Sets value, range, display and remote-command details for each field. Most blocks assign
		/// DefaultValue first and then copy it into Value, so the starting value follows the
		/// default.
		/// </summary>
		private void Initialize()
		{
			//y axis
			m_yScalePerDivisionMag.DefaultValue		= 5.0;		//	dB
			// Copies the 5.0 dB default into the live value, so a later change to the default line
			// changes the start value too.
			m_yScalePerDivisionMag.Value			= m_yScalePerDivisionMag.DefaultValue;
			m_yScalePerDivisionMag.Key				= "YScalePerDivisionMag";

			m_yScalePerDivisionIQ					= new AmplitudeParameter();
			m_yScalePerDivisionIQ.Key				= "YScalePerDivisionIQ";
			// Stores amplitude in volts internally, with 0.1 as the default.
			m_yScalePerDivisionIQ.InternalUnit		= AntennaAmplitudeUnit.v;
			m_yScalePerDivisionIQ.DefaultValue		= 0.1;
			m_yScalePerDivisionIQ.Value				= m_yScalePerDivisionIQ.DefaultValue;


			//y axis - per division
			m_yScaleDivMag.DefaultValue				= 1.5;						
			// Magnitude-error Y scale per division, a percentage between 0.1 and 50 with a default
			// of 1.5.
			m_yScaleDivMag.DisabledErrorMessage		= "";
			m_yScaleDivMag.EntryQuantizer			= null;						
			// The "{0:F2}" format and FixedAccuracy(2) both keep two decimals, so the shown text
			// matches the stored accuracy.
			m_yScaleDivMag.FormatString				= "{0:F2}";
			m_yScaleDivMag.FormattedValue			= "1.50 ";
			m_yScaleDivMag.MaxValue					= 50.0;
			m_yScaleDivMag.MinValue					= 0.1;
			m_yScaleDivMag.Key						= "YScaleDivMag";
			m_yScaleDivMag.RpgTicksPerRevolution	= 1;		
			m_yScaleDivMag.Value					= m_yScaleDivMag.DefaultValue;
			m_yScaleDivMag.Accuracy					= new FixedAccuracy(2);	
			m_yScaleDivMag.DisplayName				= "Y Scale/Div";	
			// Step keys use ThreePPDStepProvider, while the knob path gets a fixed 0.01 through
			// RpgProvider. Both are set the same way on every Y scale and reference parameter.
			m_yScaleDivMag.StepProvider				= new ThreePPDStepProvider();	
			m_yScaleDivMag.RpgProvider				= new ConstantStepProvider(0.01);
			m_yScaleDivMag.FormattedValueSuffix		= "%";
			// Every configured parameter gets two remote paths that differ only in the RHO:MS and
			// TRHO prefixes. VIEW3 windows 1, 2 and 3 carry magnitude, phase and EVM, and VIEW4
			// window 1 carries CDP.
			SetScpiCommand(m_yScaleDivMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_yScaleDivMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");

			m_yScaleDivPhase.DefaultValue			= 1.0;						
			m_yScaleDivPhase.DisabledErrorMessage	= "";
			m_yScaleDivPhase.EntryQuantizer			= null;						
			m_yScaleDivPhase.FormatString			= "{0:F2}";
			m_yScaleDivPhase.FormattedValue			= "1.000 ";
			// The phase scale per division is in degrees, from 0.01 to 3600.
			m_yScaleDivPhase.MaxValue				= 3600.0;
			m_yScaleDivPhase.MinValue				= 0.01;      
			m_yScaleDivPhase.Key					= "YScaleDivPhase";
			m_yScaleDivPhase.RpgTicksPerRevolution	= 1;		
			m_yScaleDivPhase.Value					= 0;
			m_yScaleDivPhase.Accuracy				= new FixedAccuracy(2);	
			m_yScaleDivPhase.DisplayName			= "Y Scale/Div";	
			m_yScaleDivPhase.StepProvider			= new ThreePPDStepProvider();	
			m_yScaleDivPhase.RpgProvider			= new ConstantStepProvider(0.01);
			m_yScaleDivPhase.FormattedValueSuffix	= "°";
			// Phase maps to WINDow2 of VIEW3 in both command trees.
			SetScpiCommand(m_yScaleDivPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_yScaleDivPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
			
			m_yScaleDivEvm.DefaultValue				= 1.0;						
			m_yScaleDivEvm.DisabledErrorMessage		= "";
			m_yScaleDivEvm.EntryQuantizer			= null;						
			m_yScaleDivEvm.FormatString				= "{0:F2}";
			m_yScaleDivEvm.FormattedValue			= "1.000 ";
			m_yScaleDivEvm.MaxValue					= 50.0;
			m_yScaleDivEvm.MinValue					= 0.1;      
			m_yScaleDivEvm.Key						= "YScaleDivEvm";
			m_yScaleDivEvm.RpgTicksPerRevolution	= 1;		
			m_yScaleDivEvm.Value					= 0;
			m_yScaleDivEvm.Accuracy					= new FixedAccuracy(2);	
			m_yScaleDivEvm.DisplayName				= "Y Scale/Div";	
			m_yScaleDivEvm.StepProvider				= new ThreePPDStepProvider();	
			m_yScaleDivEvm.RpgProvider				= new ConstantStepProvider(0.01);
			m_yScaleDivEvm.FormattedValueSuffix		= "%";
			// EVM maps to WINDow3 of VIEW3 with a percentage unit, the same unit as magnitude.
			SetScpiCommand(m_yScaleDivEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_yScaleDivEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");

			// CDP Y scale in dB, allowed from 0.01 to 20, with a default of 10.
			m_yScaleDivCDP.DefaultValue				= 10.0;						
			m_yScaleDivCDP.DisabledErrorMessage		= "";
			m_yScaleDivCDP.EntryQuantizer			= null;						
			m_yScaleDivCDP.FormatString				= "{0:F2}";
			m_yScaleDivCDP.FormattedValue			= "1.000 ";
			m_yScaleDivCDP.MaxValue					= 20.0;
			m_yScaleDivCDP.MinValue					= 0.01;     
			m_yScaleDivCDP.Key						= "YScaleDivCDP";
			m_yScaleDivCDP.RpgTicksPerRevolution	= 1;		
			m_yScaleDivCDP.Value					= 0.0001;
			m_yScaleDivCDP.Accuracy					= new FixedAccuracy(2);	
			m_yScaleDivCDP.DisplayName				= "Y Scale/Div";	
			m_yScaleDivCDP.StepProvider				= new ThreePPDStepProvider();	
			m_yScaleDivCDP.RpgProvider				= new ConstantStepProvider(0.01);
			m_yScaleDivCDP.FormattedValueSuffix		= "dB";
			// CDP is the only Y view on VIEW4, window 1.
			SetScpiCommand(m_yScaleDivCDP, ":DISPlay:RHO:MS:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_yScaleDivCDP, ":DISPlay:TRHO:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");



			// Y reference level for magnitude, in percent between -500 and 500, defaulting to 0.
			m_yScaleRefMag.DefaultValue				= 0.0;						
			m_yScaleRefMag.DisabledErrorMessage		= "";
			m_yScaleRefMag.EntryQuantizer			= null;						
			m_yScaleRefMag.FormatString				= "{0:F2}";
			m_yScaleRefMag.FormattedValue			= "0.00";
			m_yScaleRefMag.MaxValue					= 500;
			m_yScaleRefMag.MinValue					= -500;       
			m_yScaleRefMag.Key						= "YScaleRefMag";
			m_yScaleRefMag.RpgTicksPerRevolution	= 1;		
			m_yScaleRefMag.Value					= 0;
			m_yScaleRefMag.Accuracy					= new FixedAccuracy(2);	
			m_yScaleRefMag.DisplayName				= "Y Ref";	
			m_yScaleRefMag.StepProvider				= new ThreePPDStepProvider();	
			m_yScaleRefMag.RpgProvider				= new ConstantStepProvider(0.01);
			m_yScaleRefMag.FormattedValueSuffix		= "%";
			SetScpiCommand(m_yScaleRefMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_yScaleRefMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");

			m_yScaleRefPhase.DefaultValue			= 0;						
			m_yScaleRefPhase.DisabledErrorMessage	= "";
			m_yScaleRefPhase.EntryQuantizer			= null;						
			m_yScaleRefPhase.FormatString			= "{0:F2}";
			m_yScaleRefPhase.FormattedValue			= "1.000 ";
			// Phase reference range is plus or minus 36000 degrees, which is 100 full turns each
			// way.
			m_yScaleRefPhase.MaxValue				= 36000;
			m_yScaleRefPhase.MinValue				= -36000;       
			m_yScaleRefPhase.Key					= "YScaleRefPhase";
			m_yScaleRefPhase.RpgTicksPerRevolution	= 1;		
			m_yScaleRefPhase.Value					= 0;
			m_yScaleRefPhase.Accuracy				= new FixedAccuracy(2);	
			m_yScaleRefPhase.DisplayName			= "Y Ref";	
			m_yScaleRefPhase.StepProvider			= new ThreePPDStepProvider();	
			m_yScaleRefPhase.RpgProvider			= new ConstantStepProvider(0.01);
			m_yScaleRefPhase.FormattedValueSuffix	= "°";
			SetScpiCommand(m_yScaleRefPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_yScaleRefPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
			
			m_yScaleRefEvm.DefaultValue				= 0;						
			m_yScaleRefEvm.DisabledErrorMessage		= "";
			m_yScaleRefEvm.EntryQuantizer			= null;						
			m_yScaleRefEvm.FormatString				= "{0:F2}";
			m_yScaleRefEvm.FormattedValue			= "1.000 ";
			m_yScaleRefEvm.MaxValue					= 500;
			m_yScaleRefEvm.MinValue					= -500;       
			m_yScaleRefEvm.Key						= "YScaleRefEvm";
			m_yScaleRefEvm.RpgTicksPerRevolution	= 1;		
			m_yScaleRefEvm.Value					= 0;
			m_yScaleRefEvm.Accuracy					= new FixedAccuracy(2);	
			m_yScaleRefEvm.DisplayName				= "Y Ref";	
			m_yScaleRefEvm.StepProvider				= new ThreePPDStepProvider();	
			m_yScaleRefEvm.RpgProvider				= new ConstantStepProvider(0.01);
			m_yScaleRefEvm.FormattedValueSuffix		= "%";
			SetScpiCommand(m_yScaleRefEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_yScaleRefEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");

			m_yScaleRefCDP.DefaultValue				= 0.0;						
			m_yScaleRefCDP.DisabledErrorMessage		= "";
			m_yScaleRefCDP.EntryQuantizer			= null;						
			m_yScaleRefCDP.FormatString				= "{0:F2}";
			m_yScaleRefCDP.FormattedValue			= "1.000 ";
			// The CDP reference level spans -250 to 250 dB.
			m_yScaleRefCDP.MaxValue					= 250;
			m_yScaleRefCDP.MinValue					= -250;       
			m_yScaleRefCDP.Key						= "YScaleRefCDP";
			m_yScaleRefCDP.RpgTicksPerRevolution	= 1;		
			m_yScaleRefCDP.Value					= 0.001;
			m_yScaleRefCDP.Accuracy					= new FixedAccuracy(2);	
			m_yScaleRefCDP.DisplayName				= "Y Ref";	
			m_yScaleRefCDP.StepProvider				= new ThreePPDStepProvider();	
			m_yScaleRefCDP.RpgProvider				= new ConstantStepProvider(0.01);
			m_yScaleRefCDP.FormattedValueSuffix		= "dB";
			SetScpiCommand(m_yScaleRefCDP, ":DISPlay:RHO:MS:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_yScaleRefCDP, ":DISPlay:TRHO:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");

			
			// Magnitude and phase put the reference line at Center, EVM at Bottom and CDP at Top.
			m_yScaleRefPosMag.DefaultValue			= YRefPosition.Center;
			m_yScaleRefPosMag.DisabledErrorMessage	= "";	
			m_yScaleRefPosMag.FormatProvider		= null;
			m_yScaleRefPosMag.Key					= "YScaleRefPosMag";
			m_yScaleRefPosMag.Value					= m_yScaleRefPosMag.DefaultValue;
			// WrapAround is set on every enum and boolean here, so stepping past the last choice
			// returns to the first.
			m_yScaleRefPosMag.WrapAround			= true;
			SetScpiCommand(m_yScaleRefPosMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommandAlias(m_yScaleRefPosMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");

			m_yScaleRefPosPhase.DefaultValue		= YRefPosition.Center;
			m_yScaleRefPosPhase.DisabledErrorMessage= "";	
			m_yScaleRefPosPhase.FormatProvider		= null;
			m_yScaleRefPosPhase.Key					= "YScaleRefPosPhase";
			m_yScaleRefPosPhase.Value				= m_yScaleRefPosPhase.DefaultValue;
			m_yScaleRefPosPhase.WrapAround			= true;
			SetScpiCommand(m_yScaleRefPosPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommandAlias(m_yScaleRefPosPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
			
			// EVM uses Bottom as its default reference position.
			m_yScaleRefPosEvm.DefaultValue			= YRefPosition.Bottom;
			m_yScaleRefPosEvm.DisabledErrorMessage	= "";	
			m_yScaleRefPosEvm.FormatProvider		= null;
			m_yScaleRefPosEvm.Key					= "YScaleRefPosEvm";
			m_yScaleRefPosEvm.Value					= m_yScaleRefPosEvm.DefaultValue;
			m_yScaleRefPosEvm.WrapAround			= true;
			SetScpiCommand(m_yScaleRefPosEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommandAlias(m_yScaleRefPosEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");

			// The CDP reference position is configured like the others but gets no SCPI command or
			// alias in this method.
			m_yScaleRefPosCDP.DefaultValue			= YRefPosition.Top;
			m_yScaleRefPosCDP.DisabledErrorMessage	= "";	
			m_yScaleRefPosCDP.FormatProvider		= null;
			m_yScaleRefPosCDP.Key					= "YScaleRefPosCDP";
			m_yScaleRefPosCDP.Value					= m_yScaleRefPosCDP.DefaultValue;
			m_yScaleRefPosCDP.WrapAround			= true;


			// Auto-couple for magnitude defaults to true and starts true, matching the array-level
			// default of true.
			m_yScaleAutoMag.DefaultValue			= true;
			m_yScaleAutoMag.DisabledErrorMessage	= "";	
			m_yScaleAutoMag.FormatProvider			= null;
			m_yScaleAutoMag.FormattedValue			= "Off";
			m_yScaleAutoMag.Key						= "YScaleAutoMag";
			m_yScaleAutoMag.Value					= true;
			m_yScaleAutoMag.WrapAround				= true;
			SetScpiCommand(m_yScaleAutoMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");
			SetScpiCommandAlias(m_yScaleAutoMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");

			m_yScaleAutoPhase.DefaultValue			= true;
			m_yScaleAutoPhase.DisabledErrorMessage	= "";	
			m_yScaleAutoPhase.FormatProvider		= null;
			m_yScaleAutoPhase.FormattedValue		= "Off";
			m_yScaleAutoPhase.Key					= "YScaleAutoPhase";
			m_yScaleAutoPhase.Value					= true;
			m_yScaleAutoPhase.WrapAround			= true;
			SetScpiCommand(m_yScaleAutoPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");
			SetScpiCommandAlias(m_yScaleAutoPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");
			
			m_yScaleAutoEvm.DefaultValue			= true;
			m_yScaleAutoEvm.DisabledErrorMessage	= "";	
			m_yScaleAutoEvm.FormatProvider			= null;
			m_yScaleAutoEvm.FormattedValue			= "Off";
			m_yScaleAutoEvm.Key						= "YScaleAutoEvm";
			m_yScaleAutoEvm.Value					= true;
			m_yScaleAutoEvm.WrapAround				= true;
			SetScpiCommand(m_yScaleAutoEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");
			SetScpiCommandAlias(m_yScaleAutoEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");

			m_yScaleAutoCDP.DisabledErrorMessage	= "";	
			m_yScaleAutoCDP.FormatProvider			= null;
			m_yScaleAutoCDP.FormattedValue			= "Off";
			m_yScaleAutoCDP.Key						= "YScaleAutoCDP";
			// CDP is the one Y view whose auto-couple defaults to false, which overrides the true
			// default given to m_yScaleAuto as a whole.
			m_yScaleAutoCDP.DefaultValue			= false;
			m_yScaleAutoCDP.Value					= m_yScaleAutoCDP.DefaultValue;
			m_yScaleAutoCDP.WrapAround				= true;
			SetScpiCommand(m_yScaleAutoCDP, ":DISPlay:RHO:MS:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");
			SetScpiCommandAlias(m_yScaleAutoCDP, ":DISPlay:TRHO:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");




			// X scale per division in chips for magnitude, phase and EVM. It ranges from 1 to
			// 5,000,000, defaults to 204.7 and shows four decimals to match FixedAccuracy(4).
			m_xScaleDivMag.DefaultValue				= 204.7;						
			m_xScaleDivMag.DisabledErrorMessage		= "";
			m_xScaleDivMag.EntryQuantizer			= null;						
			m_xScaleDivMag.FormatString				= "{0:F4}";
			m_xScaleDivMag.FormattedValue			= "1.000";
			m_xScaleDivMag.MaxValue					= 5000000;
			m_xScaleDivMag.MinValue					= 1;
			m_xScaleDivMag.Key						= "XScaleDivMag";
			m_xScaleDivMag.RpgTicksPerRevolution	= 1;		
			m_xScaleDivMag.StepProvider				= new ThreePPDStepProvider();	
			// The X knob step is a constant 10, compared with 0.01 on the Y axis.
			m_xScaleDivMag.RpgProvider				= new ConstantStepProvider(10);
			m_xScaleDivMag.Value					= m_xScaleDivMag.DefaultValue;
			m_xScaleDivMag.Accuracy					= new FixedAccuracy(4);	
			m_xScaleDivMag.DisplayName				= "X Scale/Div";	
			m_xScaleDivMag.FormattedValueSuffix		= "chips";
			SetScpiCommand(m_xScaleDivMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_xScaleDivMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:X[:SCALe]:PDIVision");

			m_xScaleDivPhase.DefaultValue			= 204.7;						
			m_xScaleDivPhase.DisabledErrorMessage	= "";
			m_xScaleDivPhase.EntryQuantizer			= null;						
			m_xScaleDivPhase.FormatString			= "{0:F4}";
			m_xScaleDivPhase.FormattedValue			= "1.000";
			m_xScaleDivPhase.MaxValue				= 5000000;
			m_xScaleDivPhase.MinValue				= 1;      
			m_xScaleDivPhase.Key					= "XScaleDivPhase";
			m_xScaleDivPhase.RpgTicksPerRevolution	= 1;		
			m_xScaleDivPhase.StepProvider			= new ThreePPDStepProvider();	
			m_xScaleDivPhase.RpgProvider			= new ConstantStepProvider(10);
			m_xScaleDivPhase.Value					= m_xScaleDivPhase.DefaultValue;
			m_xScaleDivPhase.Accuracy				= new FixedAccuracy(4);	
			m_xScaleDivPhase.DisplayName			= "X Scale/Div";	
			m_xScaleDivPhase.FormattedValueSuffix	= "chips";
			SetScpiCommand(m_xScaleDivPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_xScaleDivPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:X[:SCALe]:PDIVision");
			
			m_xScaleDivEvm.DefaultValue				= 204.7;						
			m_xScaleDivEvm.DisabledErrorMessage		= "";
			m_xScaleDivEvm.EntryQuantizer			= null;						
			m_xScaleDivEvm.FormatString				= "{0:F4}";
			m_xScaleDivEvm.FormattedValue			= "1.000";
			m_xScaleDivEvm.MaxValue					= 5000000;
			m_xScaleDivEvm.MinValue					= 1;      
			m_xScaleDivEvm.Key						= "XScaleDivEvm";
			m_xScaleDivEvm.RpgTicksPerRevolution	= 1;		
			m_xScaleDivEvm.StepProvider				= new ThreePPDStepProvider();	
			m_xScaleDivEvm.RpgProvider				= new ConstantStepProvider(10);
			m_xScaleDivEvm.Value					= m_xScaleDivEvm.DefaultValue;
			m_xScaleDivEvm.Accuracy					= new FixedAccuracy(4);	
			m_xScaleDivEvm.DisplayName				= "X Scale/Div";	
			m_xScaleDivEvm.FormattedValueSuffix		= "chips";
			SetScpiCommand(m_xScaleDivEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_xScaleDivEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:X[:SCALe]:PDIVision");

			// CDP X scale is a whole number of codes per division from 1 to 128, defaulting to 16
			// and shown with "{0:D}".
			m_xScaleDivCDP.DefaultValue				= 16;						
			m_xScaleDivCDP.DisabledErrorMessage		= "";
			m_xScaleDivCDP.EntryQuantizer			= null;						
			m_xScaleDivCDP.FormatString				= "{0:D}";
			m_xScaleDivCDP.FormattedValue			= "1";
			m_xScaleDivCDP.MaxValue					= 128;
			m_xScaleDivCDP.MinValue					= 1;     
			m_xScaleDivCDP.Key						= "XScaleDivCDP";
			m_xScaleDivCDP.RpgTicksPerRevolution	= 1;		
			// Uses constant step providers of 5 for steps and 1 for the knob, not the ThreePPD
			// provider used by the double parameters.
			m_xScaleDivCDP.StepProvider				= new ConstantStepProvider(5);	
			m_xScaleDivCDP.RpgProvider				= new ConstantStepProvider(1);
			m_xScaleDivCDP.Value					= m_xScaleDivCDP.DefaultValue;
			m_xScaleDivCDP.DisplayName				= "X Scale/Div";	
			m_xScaleDivCDP.FormattedValueSuffix		= "";
			SetScpiCommand(m_xScaleDivCDP, ":DISPlay:RHO:MS:VIEW4:WINDow1:TRACe:X[:SCALe]:PDIVision");
			SetScpiCommandAlias(m_xScaleDivCDP, ":DISPlay:TRHO:VIEW4:WINDow1:TRACe:X[:SCALe]:PDIVision");



			// X reference for magnitude, phase and EVM, in chips from -5,000,000 to 5,000,000,
			// starting at 0.
			m_xScaleRefMag.DefaultValue				= 0;						
			m_xScaleRefMag.DisabledErrorMessage		= "";
			m_xScaleRefMag.EntryQuantizer			= null;						
			m_xScaleRefMag.FormatString				= "{0:F4}";
			m_xScaleRefMag.FormattedValue			= "0.000";
			m_xScaleRefMag.MaxValue					= 5000000;
			m_xScaleRefMag.MinValue					= -5000000;
			m_xScaleRefMag.Key						= "XScaleRefMag";
			m_xScaleRefMag.RpgTicksPerRevolution	= 1;		
			m_xScaleRefMag.Value					= 0;
			m_xScaleRefMag.Accuracy					= new FixedAccuracy(4);	
			m_xScaleRefMag.StepProvider				= new ThreePPDStepProvider();	
			m_xScaleRefMag.RpgProvider				= new ConstantStepProvider(10);
			m_xScaleRefMag.DisplayName				= "X Ref";	
			m_xScaleRefMag.FormattedValueSuffix		= "chips";
			SetScpiCommand(m_xScaleRefMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_xScaleRefMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:X[:SCALe]:RLEVel");

			m_xScaleRefPhase.DefaultValue			= 0;						
			m_xScaleRefPhase.DisabledErrorMessage	= "";
			m_xScaleRefPhase.EntryQuantizer			= null;						
			m_xScaleRefPhase.FormatString			= "{0:F4}";
			m_xScaleRefPhase.FormattedValue			= "1.000";
			m_xScaleRefPhase.MaxValue				= 5000000;
			m_xScaleRefPhase.MinValue				= -5000000;
			m_xScaleRefPhase.Key					= "XScaleRefPhase";
			m_xScaleRefPhase.RpgTicksPerRevolution	= 1;		
			m_xScaleRefPhase.StepProvider			= new ThreePPDStepProvider();	
			m_xScaleRefPhase.RpgProvider			= new ConstantStepProvider(10);
			m_xScaleRefPhase.Value					= 0;
			m_xScaleRefPhase.Accuracy				= new FixedAccuracy(4);	
			m_xScaleRefPhase.DisplayName			= "X Ref";	
			m_xScaleRefPhase.FormattedValueSuffix	= "chips";
			SetScpiCommand(m_xScaleRefPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_xScaleRefPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:X[:SCALe]:RLEVel");
			
			m_xScaleRefEvm.DefaultValue				= 0;						
			m_xScaleRefEvm.DisabledErrorMessage		= "";
			m_xScaleRefEvm.EntryQuantizer			= null;						
			m_xScaleRefEvm.FormatString				= "{0:F4}";
			m_xScaleRefEvm.FormattedValue			= "1.000";
			m_xScaleRefEvm.MaxValue					= 5000000;
			m_xScaleRefEvm.MinValue					= -5000000;
			m_xScaleRefEvm.Key						= "XScaleRefEvm";
			m_xScaleRefEvm.RpgTicksPerRevolution	= 1;		
			m_xScaleRefEvm.StepProvider				= new ThreePPDStepProvider();	
			m_xScaleRefEvm.RpgProvider				= new ConstantStepProvider(10);
			m_xScaleRefEvm.Value					= 0;
			m_xScaleRefEvm.Accuracy					= new FixedAccuracy(4);	
			m_xScaleRefEvm.DisplayName				= "X Ref";	
			m_xScaleRefEvm.FormattedValueSuffix		= "chips";
			SetScpiCommand(m_xScaleRefEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_xScaleRefEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:X[:SCALe]:RLEVel");

			// CDP X reference is an integer between 0 and 32, starting at 0.
			m_xScaleRefCDP.DefaultValue				= 0;						
			m_xScaleRefCDP.DisabledErrorMessage		= "";
			m_xScaleRefCDP.EntryQuantizer			= null;						
			m_xScaleRefCDP.FormatString				= "{0:D}";
			m_xScaleRefCDP.FormattedValue			= "1";
			m_xScaleRefCDP.MaxValue					= 32;
			m_xScaleRefCDP.MinValue					= 0;
			m_xScaleRefCDP.Key						= "XScaleRefCDP";
			m_xScaleRefCDP.RpgTicksPerRevolution	= 1;		
			m_xScaleRefCDP.StepProvider				= new ConstantStepProvider(5);	
			m_xScaleRefCDP.RpgProvider				= new ConstantStepProvider(1);
			m_xScaleRefCDP.Value					= 0;
			m_xScaleRefCDP.DisplayName				= "X Ref";	
			m_xScaleRefCDP.FormattedValueSuffix		= "";
			SetScpiCommand(m_xScaleRefCDP, ":DISPlay:RHO:MS:VIEW4:WINDow1:TRACe:X[:SCALe]:RLEVel");
			SetScpiCommandAlias(m_xScaleRefCDP, ":DISPlay:TRHO:VIEW4:WINDow1:TRACe:X[:SCALe]:RLEVel");


			// All four views default their X reference position to Left.
			m_xScaleRefPosMag.DefaultValue			= XRefPosition.Left;
			m_xScaleRefPosMag.DisabledErrorMessage	= "";	
			m_xScaleRefPosMag.FormatProvider		= null;
			m_xScaleRefPosMag.Key					= "XScaleRefPosMag";
			m_xScaleRefPosMag.Value					= m_xScaleRefPosMag.DefaultValue;
			m_xScaleRefPosMag.WrapAround			= true;
			SetScpiCommand(m_xScaleRefPosMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");
			SetScpiCommandAlias(m_xScaleRefPosMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:X[:SCALe]:RPOSition");

			m_xScaleRefPosPhase.DefaultValue		= XRefPosition.Left;
			m_xScaleRefPosPhase.DisabledErrorMessage= "";	
			m_xScaleRefPosPhase.FormatProvider		= null;
			m_xScaleRefPosPhase.Key					= "XScaleRefPosPhase";
			m_xScaleRefPosPhase.Value				= m_xScaleRefPosPhase.DefaultValue;
			m_xScaleRefPosPhase.WrapAround			= true;
			SetScpiCommand(m_xScaleRefPosPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
			SetScpiCommandAlias(m_xScaleRefPosPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:X[:SCALe]:RPOSition");
			
			m_xScaleRefPosEvm.DefaultValue			= XRefPosition.Left;
			m_xScaleRefPosEvm.DisabledErrorMessage	= "";	
			m_xScaleRefPosEvm.FormatProvider		= null;
			m_xScaleRefPosEvm.Key					= "XScaleRefPosEvm";
			m_xScaleRefPosEvm.Value					= m_xScaleRefPosEvm.DefaultValue;
			m_xScaleRefPosEvm.WrapAround			= true;
			SetScpiCommand(m_xScaleRefPosEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");
			SetScpiCommandAlias(m_xScaleRefPosEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:X[:SCALe]:RPOSition");

			m_xScaleRefPosCDP.DefaultValue			= XRefPosition.Left;
			m_xScaleRefPosCDP.DisabledErrorMessage	= "";	
			m_xScaleRefPosCDP.FormatProvider		= null;
			m_xScaleRefPosCDP.Key					= "XScaleRefPosCDP";
			m_xScaleRefPosCDP.Value					= m_xScaleRefPosCDP.DefaultValue;
			m_xScaleRefPosCDP.WrapAround			= true;
			SetScpiCommand(m_xScaleRefPosCDP, ":DISPlay:RHO:MS:VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");
			SetScpiCommandAlias(m_xScaleRefPosCDP, ":DISPlay:TRHO:VIEW4:WINDow1:TRACe:X[:SCALe]:RPOSition");


			// X auto-couple for magnitude, phase and EVM. DefaultValue is set after Value here,
			// and it does not affect the already-assigned starting value of true.
			m_xScaleAutoMag.DisabledErrorMessage	= "";	
			m_xScaleAutoMag.FormatProvider			= null;
			m_xScaleAutoMag.FormattedValue			= "Off";
			m_xScaleAutoMag.Key						= "XScaleAutoMag";
			m_xScaleAutoMag.Value					= true;
			m_xScaleAutoMag.WrapAround				= true;
			m_xScaleAutoMag.DefaultValue			= true;
			SetScpiCommand(m_xScaleAutoMag, ":DISPlay:RHO:MS:VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");
			SetScpiCommandAlias(m_xScaleAutoMag, ":DISPlay:TRHO:VIEW3:WINDow1:TRACe:X[:SCALe]:COUPle");

			m_xScaleAutoPhase.DisabledErrorMessage	= "";	
			m_xScaleAutoPhase.FormatProvider		= null;
			m_xScaleAutoPhase.FormattedValue		= "Off";
			m_xScaleAutoPhase.Key					= "XScaleAutoPhase";
			m_xScaleAutoPhase.Value					= true;
			m_xScaleAutoPhase.WrapAround			= true;
			m_xScaleAutoPhase.DefaultValue			= true;
			SetScpiCommand(m_xScaleAutoPhase, ":DISPlay:RHO:MS:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");
			SetScpiCommandAlias(m_xScaleAutoPhase, ":DISPlay:TRHO:VIEW3:WINDow2:TRACe:X[:SCALe]:COUPle");
			
			m_xScaleAutoEvm.DisabledErrorMessage	= "";	
			m_xScaleAutoEvm.FormatProvider			= null;
			m_xScaleAutoEvm.FormattedValue			= "Off";
			m_xScaleAutoEvm.Key						= "XScaleAutoEvm";
			m_xScaleAutoEvm.Value					= true;
			m_xScaleAutoEvm.WrapAround				= true;
			m_xScaleAutoEvm.DefaultValue			= true;
			SetScpiCommand(m_xScaleAutoEvm, ":DISPlay:RHO:MS:VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");
			SetScpiCommandAlias(m_xScaleAutoEvm, ":DISPlay:TRHO:VIEW3:WINDow3:TRACe:X[:SCALe]:COUPle");

			// The key contains a space, unlike the other keys in this class, and the value starts
			// at its default of 1.0.
			m_XDelta.Key						= @"X Delta";
			m_XDelta.DefaultValue				= 1.0;
			m_XDelta.Value						= m_XDelta.DefaultValue;

			// Code-span start runs from 0 to 448 and stop from 15 to 511, with defaults of 0 and
			// 511 that cover the full code range. At its maximum of 448, the start still lies 63
			// codes below the top stop of 511. At the minimum stop of 15, a start of 0 spans 16
			// codes.
			m_codeSpanStartCodeNumber.Key = NameStringDisplay.CodeSpan + NameStringDisplay.StartCodeNumber;
			m_codeSpanStartCodeNumber.DisplayName = "Start";
			m_codeSpanStartCodeNumber.FormatString = "{0:D}";
			m_codeSpanStartCodeNumber.MaxValue = 448;
			m_codeSpanStartCodeNumber.MinValue = 0;
			m_codeSpanStartCodeNumber.DefaultValue = 0;
			m_codeSpanStartCodeNumber.Value = m_codeSpanStartCodeNumber.DefaultValue;

			// The stop default equals its maximum, 511, so the default span reaches the top code.
			m_codeSpanStopCodeNumber.Key = NameStringDisplay.CodeSpan + NameStringDisplay.StopCodeNumber;
			m_codeSpanStopCodeNumber.DisplayName = "Stop";
			m_codeSpanStopCodeNumber.FormatString = "{0:D}";
			m_codeSpanStopCodeNumber.MaxValue = 511;
			m_codeSpanStopCodeNumber.MinValue = 15;
			m_codeSpanStopCodeNumber.DefaultValue = 511;
			m_codeSpanStopCodeNumber.Value = m_codeSpanStopCodeNumber.DefaultValue;

			// Expand starts false, with WrapAround so a toggle cycles between the two states.
			m_codeSpanExpand.DisabledErrorMessage=	"";
			m_codeSpanExpand.FormatProvider = null;
			m_codeSpanExpand.FormattedValue = "Off";
			m_codeSpanExpand.Key = NameStringDisplay.CodeSpan + NameStringDisplay.Expand;
			m_codeSpanExpand.Value =  false;
			m_codeSpanExpand.WrapAround	= true;
			m_codeSpanExpand.DefaultValue = false;

			// Only the key and a false value are set. Any default for this flag comes from
			// BooleanParameter itself.
			m_DirtyFlag.Key = "DirtyFlag";
			m_DirtyFlag.Value = false;
		}

		/// <summary>
		/// Creates the eight per-window arrays and gives each a key, a size of WINDOW_NUMBER and
		/// the Measurement save/recall type. Double arrays get the ±9.9e+37 bounds.
		/// </summary>
		private void InitializeArray()
		{
			m_yScaleDiv				= new DoubleParameterArray();
			m_yScaleRef				= new DoubleParameterArray(); 
			m_yScaleRefPos			= new EnumParameterArray(); 
			m_yScaleAuto			= new BooleanParameterArray(); 

			m_xScaleDiv				= new DoubleParameterArray();
			m_xScaleRef				= new DoubleParameterArray();
			m_xScaleRefPos			= new EnumParameterArray();
			m_xScaleAuto			= new BooleanParameterArray();

			//y axis
			m_yScaleDiv.MaximumValue= DoubleParameterMax;
			// Bounds for the array as a whole. Per-view limits are applied later to the individual
			// slots in Initialize.
			m_yScaleDiv.MinimumValue= DoubleParameterMin;
			m_yScaleDiv.Key			= "YScaleDiv";
			// Size is set before the constructor indexes slots 0 to 3, so those lookups have
			// elements to return.
			m_yScaleDiv.Size		= WINDOW_NUMBER;
			// Marks the array for save and recall with the measurement state, under the key set
			// just above.
			m_yScaleDiv.SaveRecallType = SaveRecallTypes.Measurement;

			m_yScaleRef.MaximumValue = DoubleParameterMax;
			m_yScaleRef.MinimumValue = DoubleParameterMin;
			m_yScaleRef.Key			= "YScaleRef";
			m_yScaleRef.Size		= WINDOW_NUMBER;
			m_yScaleRef.SaveRecallType = SaveRecallTypes.Measurement;

			// Replaces the empty array made at the top of this method with one built for
			// YRefPosition, starting at Center. Its Size is then set to WINDOW_NUMBER like the
			// others.
			m_yScaleRefPos			= EnumParameterArray<YRefPosition>.EasyCreateEnumParameterArray(YRefPosition.Center, true); 
			m_yScaleRefPos.Key		= "YScaleRefPos";
			m_yScaleRefPos.Size		= WINDOW_NUMBER;
			m_yScaleRefPos.SaveRecallType = SaveRecallTypes.Measurement;

			// Runs only after Size is set, so all four windows get the same ordering: Top 0,
			// Center 1, Bottom 2.
			for (int windowIndex=0; windowIndex<m_yScaleRefPos.Size;windowIndex++)
			{
				m_yScaleRefPos[windowIndex].Members[YRefPosition.Top].Order = 0;
				m_yScaleRefPos[windowIndex].Members[YRefPosition.Center].Order = 1;
				m_yScaleRefPos[windowIndex].Members[YRefPosition.Bottom].Order = 2;
			}

			// Array-wide auto default of true. Initialize later sets the CDP slot's default to
			// false.
			m_yScaleAuto.DefaultValue= true;
			m_yScaleAuto.Key		= "YScaleAuto";
			m_yScaleAuto.Size		= WINDOW_NUMBER;
			m_yScaleAuto.SaveRecallType = SaveRecallTypes.Measurement;


			//x-axis
			m_xScaleDiv.MaximumValue= DoubleParameterMax;
			m_xScaleDiv.MinimumValue= DoubleParameterMin;
			m_xScaleDiv.Key			= "XScaleDiv";
			m_xScaleDiv.Size		= WINDOW_NUMBER;
			m_xScaleDiv.SaveRecallType = SaveRecallTypes.Measurement;

			m_xScaleRef.MaximumValue = DoubleParameterMax;
			m_xScaleRef.MinimumValue = DoubleParameterMin;
			m_xScaleRef.Key			= "XScaleRef";
			m_xScaleRef.Size		= WINDOW_NUMBER;
			m_xScaleRef.SaveRecallType = SaveRecallTypes.Measurement;

			// Built the same way for XRefPosition with Left as the starting value.
			m_xScaleRefPos			= EnumParameterArray<XRefPosition>.EasyCreateEnumParameterArray(XRefPosition.Left, true); 
			m_xScaleRefPos.Key		= "XScaleRefPos";
			m_xScaleRefPos.Size		= WINDOW_NUMBER;
			m_xScaleRefPos.SaveRecallType = SaveRecallTypes.Measurement;

			// Orders the X choices Left, Center, Right as 0, 1, 2 in each of the four windows.
			for (int windowIndex=0; windowIndex<m_xScaleRefPos.Size;windowIndex++)
			{
				m_xScaleRefPos[windowIndex].Members[XRefPosition.Left].Order = 0;
				m_xScaleRefPos[windowIndex].Members[XRefPosition.Center].Order = 1;
				m_xScaleRefPos[windowIndex].Members[XRefPosition.Right].Order = 2;
			}

			// X auto-couple defaults to true across all windows, matching the per-view values set
			// in Initialize.
			m_xScaleAuto.DefaultValue= true;
			m_xScaleAuto.Key		= "XScaleAuto";
			m_xScaleAuto.Size		= WINDOW_NUMBER;
			m_xScaleAuto.SaveRecallType = SaveRecallTypes.Measurement;

		}
	}
}

/*
 * Builds the display-state parameters of a power-versus-time measurement: the time axis
 * (reference, scale per division, reference position, auto scale), the amplitude axis (the same
 * four), max and min hold, limit mask and the trigger, burst and ramp line overlays. The
 * constructor creates each parameter and sets its key, format, limits, default and save/recall
 * behavior. It then links the Y reference level's step and knob providers to the Y
 * scale-per-division parameter, and registers SCPI paths built from the measurement node.
 * NameStringDisplay repeats the key strings as constants so other code can look the same
 * parameters up.
 */
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using System;
using Keysight.SA.InstConfInterfaces;

namespace BriroDor.Measurements.TdPvT
{
	/// <summary>
	/// The empty DesignerCategory keeps design-time tooling from treating the class as a designable
	/// component. The factory owns every parameter object in the fields below and hands them to the
	/// base through SetScpiCommand.
	/// </summary>
	[DesignerCategory( "" )]
	public class StateFactoryDisplay : StateFactoryBase
	{
		/// <summary>
		/// measNode only feeds the SCPI root built in SetupScpiCommand, which runs as the last step
		/// once every field has been assigned.
		/// </summary>
		public StateFactoryDisplay( IDataDictionary data, string measNode )
			: base( "StateFactoryDisplay" )
		{
			// *************************************
			// Amplitude Units
			IAmplitudeUnitParameter amplitudeUnits = new AmplitudeUnitParameter( null );

			// Impedance
			m_commonImpedance = new Keysight.SA.Data.ImpedanceParameter();
			// Same key as NameStringDisplay.CommonImpedance; this object is later given to the Y
			// reference level as its Impedance, so amplitude conversions there use this 50 Ω
			// value.
			m_commonImpedance.Key = "PVT_CommonImpedance";
			m_commonImpedance.FormatString = "{0:A5}Ω";
			m_commonImpedance.DefaultValue = 50.0;
			m_commonImpedance.Value = 50.0;

			// X RefLevel
			m_xRefLevelRfEnv = new TimeParameter();
			m_xRefLevelRfEnv.Key = "PVT_XRefLevel_RfEnv";
			m_xRefLevelRfEnv.FormatString = "{0:A5}s";
			m_xRefLevelRfEnv.FormattedValue = "1.000 s";
			m_xRefLevelRfEnv.DisplayName = "X Ref";
			// Each step moves 200e-3 / 1000 = 0.2 ms and each knob tick moves 1 µs; ticks per
			// revolution come from the static m_refLevelRpgRate (24), already set before any
			// constructor runs.
			m_xRefLevelRfEnv.StepProvider = new LinearSequenceProvider( 200e-3 / 1000.0 );
			m_xRefLevelRfEnv.RpgProvider = new LinearSequenceProvider( 1e-6 );
			m_xRefLevelRfEnv.RpgTicksPerRevolution = m_refLevelRpgRate;
			// The reference time is held within ±10 s and starts at 0 s.
			m_xRefLevelRfEnv.MaxValue = 10;
			m_xRefLevelRfEnv.MinValue = -10;
			m_xRefLevelRfEnv.DefaultValue = 0;
			m_xRefLevelRfEnv.Value = m_xRefLevelRfEnv.DefaultValue;
			m_xRefLevelRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// X Scale Per Div
			m_xScalePerDivRfEnv = new TimeParameter();
			m_xScalePerDivRfEnv.Key = "PVT_XScalePerDiv_RfEnv";
			m_xScalePerDivRfEnv.DisplayName = "X Scale/Div";
			m_xScalePerDivRfEnv.FormatString = "{0:A5}s";
			m_xScalePerDivRfEnv.FormattedValue = "1.0 s";
			m_xScalePerDivRfEnv.MaxValue = 1.0;
			// The scale is held between 1 ns and 1 s per division, defaults to 1 ms, and the knob
			// moves it in 1 ms ticks.
			m_xScalePerDivRfEnv.MinValue = 1e-9;
			m_xScalePerDivRfEnv.StepProvider = new ThreePPDStepProvider();
			m_xScalePerDivRfEnv.RpgProvider = new LinearSequenceProvider( 1.0 / 1000.0 );
			m_xScalePerDivRfEnv.DefaultValue = 1.0 / 1000.0;
			m_xScalePerDivRfEnv.Value = m_xScalePerDivRfEnv.DefaultValue;
			m_xScalePerDivRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// X RefPosition
			m_xRefPositionRfEnv = new EnumParameter<XRefPositionIQ>( false, null );
			m_xRefPositionRfEnv.Key = "PVT_XRefPosition_RfEnv";
			// Each member carries the enum value, its display text, its SCPI mnemonic (upper-case
			// letters form the short form), and its index 0 to 2.
			m_xRefPositionRfEnv.Members.Add( new EnumMemberInfo( XRefPositionIQ.Left, "Left", "LEFT", 0, true, true ) ); // 0
			m_xRefPositionRfEnv.Members.Add( new EnumMemberInfo( XRefPositionIQ.Center, "Center", "CENTer", 1, true, true ) ); // 5
			m_xRefPositionRfEnv.Members.Add( new EnumMemberInfo( XRefPositionIQ.Right, "Right", "RIGHt", 2, true, true ) ); // 10
			m_xRefPositionRfEnv.DefaultValue = XRefPositionIQ.Left;
			m_xRefPositionRfEnv.Value = m_xRefPositionRfEnv.DefaultValue;
			m_xRefPositionRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// X AutoScale
			m_xAutoScaleRfEnv = new BooleanParameter();
			m_xAutoScaleRfEnv.Key = "PVT_XAutoScale_RfEnv";
			m_xAutoScaleRfEnv.DisplayName = "Auto Scaling";
			// Auto scaling of the time axis starts on.
			m_xAutoScaleRfEnv.DefaultValue = true;
			m_xAutoScaleRfEnv.Value = true;
			m_xAutoScaleRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Y RefLevel
			m_yRefLevelRfEnv = new AmplitudeParameter();
			// Unlike most keys here this one has no "PVT_" prefix; it matches
			// NameStringDisplay.YRefLevel_RfEnv. Its step and knob providers are set near the end
			// of the constructor because they need the scale parameter created below.
			m_yRefLevelRfEnv.Key = "YRefValue";
			m_yRefLevelRfEnv.DisplayName = "Y Ref";
			m_yRefLevelRfEnv.Impedance = m_commonImpedance;
			m_yRefLevelRfEnv.FormatString = "{0:A5}dBm";
			m_yRefLevelRfEnv.FormattedValue = "-10.000 dBm";
			// Reference level range is ±250 with a default of 10 dBm.
			m_yRefLevelRfEnv.MaxValue = 250;
			m_yRefLevelRfEnv.MinValue = -250;
			m_yRefLevelRfEnv.DefaultValue = 10;
			m_yRefLevelRfEnv.Value = 10;
			m_yRefLevelRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Y Scale Per Div
			m_yScalePerDivRfEnv = new RelativeAmplitudeParameter();
			m_yScalePerDivRfEnv.Key = "YScalePerDiv";
			m_yScalePerDivRfEnv.DisplayName = "Y Scale/Div";
			m_yScalePerDivRfEnv.FormatString = "{0:A4}dB";
			// Scale per division is held between 0.1 and 20 dB, defaults to 10 dB, and the knob
			// moves it 0.1 dB per tick.
			m_yScalePerDivRfEnv.MaxValue = 20;
			m_yScalePerDivRfEnv.MinValue = 0.1;
			m_yScalePerDivRfEnv.MinValue = 0.1;
			m_yScalePerDivRfEnv.StepProvider = new ThreePPDStepProvider();
			m_yScalePerDivRfEnv.RpgProvider = new LinearSequenceProvider( 0.1 );
			m_yScalePerDivRfEnv.DefaultValue = 10.0;
			m_yScalePerDivRfEnv.Value = 10.0;
			m_yScalePerDivRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Y RefPosition
			m_yRefPositionRfEnv = new EnumParameter<BriroDor.Types.YRefPosition>( false, null );
			m_yRefPositionRfEnv.Key = "YRefPosition";
			// Top, Center and Bottom take indexes 0 to 2, with Top as the default.
			m_yRefPositionRfEnv.Members.Add( new EnumMemberInfo( YRefPosition.Top, "Top", "TOP", 0, true, true ) ); // 0
			m_yRefPositionRfEnv.Members.Add( new EnumMemberInfo( YRefPosition.Center, "Center", "CENTer", 1, true, true ) ); // 5
			m_yRefPositionRfEnv.Members.Add( new EnumMemberInfo( YRefPosition.Bottom, "Bottom", "BOTTom", 2, true, true ) ); // 10
			m_yRefPositionRfEnv.DefaultValue = YRefPosition.Top;
			m_yRefPositionRfEnv.Value = m_yRefPositionRfEnv.DefaultValue;
			m_yRefPositionRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Y AutoScale
			m_yAutoScaleRfEnv = new BooleanParameter();
			m_yAutoScaleRfEnv.Key = "PVT_YAutoScale_RfEnv";
			m_yAutoScaleRfEnv.DisplayName = "Auto Scaling";
			m_yAutoScaleRfEnv.DefaultValue = true;
			m_yAutoScaleRfEnv.Value = true;
			m_yAutoScaleRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Max Hold State
			m_maxHoldState = new BooleanParameter();
			m_maxHoldState.Key = "PVT_MaxHoldState";
			m_maxHoldState.DisplayName = "MaxHoldState";
			m_maxHoldState.DefaultValue = false;
			m_maxHoldState.Value = m_maxHoldState.DefaultValue;
			m_maxHoldState.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Min Hold State
			m_minHoldState = new BooleanParameter();
			m_minHoldState.Key = "PVT_MinHoldState";
			m_minHoldState.DisplayName = "MinHoldState";
			m_minHoldState.DefaultValue = false;
			m_minHoldState.Value = m_minHoldState.DefaultValue;
			m_minHoldState.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Y AutoScale do it once
			m_doYAutoScaleRfEnv = new BooleanParameter();
			// This flag has no display name and uses Preset save/recall behavior rather than
			// Measurement, and it gets no SCPI command below.
			m_doYAutoScaleRfEnv.Key = "PVT_DoYAutoScale_RfEnv";
			m_doYAutoScaleRfEnv.DefaultValue = false;
			m_doYAutoScaleRfEnv.Value = m_doYAutoScaleRfEnv.DefaultValue;
			m_doYAutoScaleRfEnv.SaveRecallType = SaveRecallBehaviorTypes.Preset;

			// Limit Mask State
			m_limitMaskState = new BooleanParameter();
			m_limitMaskState.Key = "PVT_LimitMaskState";
			m_limitMaskState.DisplayName = "LimitMaskState";
			// The limit mask starts shown, unlike the hold and line overlays, which start off.
			m_limitMaskState.DefaultValue = true;
			m_limitMaskState.Value = m_limitMaskState.DefaultValue;
			m_limitMaskState.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Allow To Show Limit Mask State
			m_allowToShowLimitMask = new BooleanParameter();
			m_allowToShowLimitMask.Key = "PVT_AllowToShowLimitMask";
			m_allowToShowLimitMask.DisplayName = "AllowToShowLimitMask";
			m_allowToShowLimitMask.DefaultValue = false;
			m_allowToShowLimitMask.Value = m_allowToShowLimitMask.DefaultValue;
			// Like the one-shot Y auto-scale flag, this uses Preset behavior and gets no SCPI
			// command.
			m_allowToShowLimitMask.SaveRecallType = SaveRecallBehaviorTypes.Preset;

			// Trigger Line State
			m_triggerLineState = new BooleanParameter();
			m_triggerLineState.Key = "PVT_TriggerLineState";
			m_triggerLineState.DisplayName = "TriggerLineState";
			m_triggerLineState.DefaultValue = false;
			m_triggerLineState.Value = m_triggerLineState.DefaultValue;
			m_triggerLineState.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Burst Line State
			m_burstLineState = new BooleanParameter();
			m_burstLineState.Key = "PVT_BurstLineState";
			m_burstLineState.DisplayName = "BurstLineState";
			m_burstLineState.DefaultValue = false;
			m_burstLineState.Value = m_burstLineState.DefaultValue;
			m_burstLineState.SaveRecallType = SaveRecallBehaviorTypes.Measurement;

			// Ramp Line State
			m_rampLineState = new BooleanParameter();
			m_rampLineState.Key = "PVT_RampLineState";
			m_rampLineState.DisplayName = "RampLineState";
			m_rampLineState.DefaultValue = false;
			m_rampLineState.Value = m_rampLineState.DefaultValue;
			m_rampLineState.SaveRecallType = SaveRecallBehaviorTypes.Measurement;


			// Must follow the creation of m_yScalePerDivRfEnv; both providers read its current
			// Value on every call, so the reference level's step size tracks whatever scale is set
			// at that moment.
			m_yRefLevelRfEnv.StepProvider = new RefLevelStepProvider( m_yScalePerDivRfEnv );
			m_yRefLevelRfEnv.RpgProvider = new RefLevelRpgProvider( m_yScalePerDivRfEnv );

			SetupScpiCommand( measNode );
		}

		#region Get and Set =================================================================================
		protected void SetupScpiCommand( string node )
		{
			// For a node "N" the primary paths read ":DISPlay:N:VIEW1:WINDow:...". Bracketed parts
			// are optional SCPI nodes.
			string root = ":DISPlay:" + node;

			// X
			SetScpiCommand( m_xRefLevelRfEnv, root + ":VIEW1:WINDow:TRACe:X[:SCALe]:RLEVel" );
			// X-axis aliases live under [:SENSe]:PVTime, while the Y and overlay aliases below are
			// fixed :DISPlay:PVTime paths that ignore the node argument.
			SetScpiCommandAlias( m_xRefLevelRfEnv, "[:SENSe]:PVTime:XSCale:XRValue" );
			SetScpiCommand( m_xScalePerDivRfEnv, root + ":VIEW1:WINDow:TRACe:X[:SCALe]:PDIVision" );
			SetScpiCommandAlias( m_xScalePerDivRfEnv, "[:SENSe]:PVTime:XSCale:XPDivision" );
			SetScpiCommand( m_xRefPositionRfEnv, root + ":VIEW1:WINDow:TRACe:X[:SCALe]:RPOSition" );
			SetScpiCommandAlias( m_xRefPositionRfEnv, "[:SENSe]:PVTime:XSCale:XRPosition" );
			// Auto scale and the hold states get only a primary path, no alias.
			SetScpiCommand( m_xAutoScaleRfEnv, root + ":VIEW1:WINDow:TRACe:X[:SCALe]:COUPle" );

			// Y
			SetScpiCommand( m_yRefLevelRfEnv, root + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RLEVel" );
			SetScpiCommandAlias( m_yRefLevelRfEnv, ":DISPlay:PVTime:WINDow:TRACe:Y[:SCALe]:RLEVel" );
			SetScpiCommand( m_yScalePerDivRfEnv, root + ":VIEW1:WINDow:TRACe:Y[:SCALe]:PDIVision" );
			SetScpiCommandAlias( m_yScalePerDivRfEnv, ":DISPlay:PVTime:WINDow:TRACe:Y[:SCALe]:PDIVision" );
			SetScpiCommand( m_yRefPositionRfEnv, root + ":VIEW1:WINDow:TRACe:Y[:SCALe]:RPOSition" );
			SetScpiCommandAlias( m_yRefPositionRfEnv, ":DISPlay:PVTime:WINDow:TRACe:Y[:SCALe]:RPOSition" );
			SetScpiCommand( m_yAutoScaleRfEnv, root + ":VIEW1:WINDow:TRACe:Y[:SCALe]:COUPle" );

			// Max / Min
			SetScpiCommand( m_maxHoldState, root + ":VIEW1:WINDow:TRACe:MAXHold[:STATe]" );
			SetScpiCommand( m_minHoldState, root + ":VIEW1:WINDow:TRACe:MINHold[:STATe]" );

			//Limit Mask
			SetScpiCommand( m_limitMaskState, root + ":VIEW1:WINDow:LMASk" );
			SetScpiCommandAlias( m_limitMaskState, ":DISPlay:PVTime:LIMit:MASK" );

			//Trigger Line State
			SetScpiCommand( m_triggerLineState, root + ":VIEW1:WINDow:TRIGger[:STATe]" );
			SetScpiCommandAlias( m_triggerLineState, ":DISPlay:PVTime:TRIGger[:STATe]" );

			//Burst Line State
			SetScpiCommand( m_burstLineState, root + ":VIEW1:WINDow:BLINes[:STATe]" );
			SetScpiCommandAlias( m_burstLineState, ":DISPlay:PVTime:BLINes[:STATe]" );

			//Ramp Line State
			SetScpiCommand( m_rampLineState, root + ":VIEW1:WINDow:RAMP[:STATe]" );
			SetScpiCommandAlias( m_rampLineState, ":DISPlay:PVTime:RAMP[:STATe]" );
		}

		/// <summary>
		/// Changes the value by one tenth of itself per tick, so steps grow with the value: 1.0
		/// with 2 ticks gives 1.2, and with -1 tick gives 0.9.
		/// </summary>
		[DesignerCategory( "" )]
		public class ScalePdivRpgProvider : INumericStepProvider<double>
		{
			public ScalePdivRpgProvider()
			{
			}

			public double GetNextValue( double curVal, Int32 numTicks )
			{
				// Repeated single ticks compound rather than add, since each call scales from the
				// value it is given.
				double orientation = curVal / 10;

				double adjust = numTicks * orientation;

				return curVal + adjust;
			}
		}

		[DesignerCategory( "" )]
		public class RefLevelStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
		{
			public RefLevelStepProvider( IDoubleParameter scaleDiv )
			{
				m_ScaleDiv = scaleDiv;
			}

			/// <summary>
			/// The scale parameter stored by the constructor as given; its Value is read on each
			/// call rather than copied once.
			/// </summary>
			private IDoubleParameter m_ScaleDiv = null;

			#region INumericStepProvider<double> Members

			/// <summary>
			/// Moves the reference level by exactly one scale division whatever the size of
			/// stepCount: with 10 dB/div and 10 dBm, any positive count gives 20 dBm and any
			/// negative count gives 0 dBm.
			/// </summary>
			public double GetNextValue( double curVal, Int32 stepCount )
			{
				double scalePerDiv = m_ScaleDiv.Value;

				double nextYRefLevel = 0.0;

				// A stepCount of zero falls into the else branch and moves up one division.
				if( stepCount < 0 )
				{
					nextYRefLevel = curVal - scalePerDiv;
				}

				else
				{
					nextYRefLevel = curVal + scalePerDiv;
				}

				return nextYRefLevel;
			}

			#endregion INumericStepProvider<double> Members
		}

		[DesignerCategory( "" )]
		public class RefLevelRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
		{
			public RefLevelRpgProvider( IDoubleParameter scaleDiv )
			{
				m_ScaleDiv = scaleDiv;
			}

			private IDoubleParameter m_ScaleDiv = null;

			#region INumericStepProvider<double> Members

			public double GetNextValue( double curVal, Int32 numTicks )
			{
				// Each tick moves one tenth of a division, scaled by the tick count: with 10
				// dB/div, 5 ticks add 5 dB and -3 ticks subtract 3 dB.
				double orientation = m_ScaleDiv.Value / 10;

				double adjust = numTicks * orientation;

				return curVal + adjust;
			}

			#endregion INumericStepProvider<double> Members
		}

		/// <summary>
		/// Knob ticks per full revolution, used only by the X reference level.
		/// </summary>
		private static int m_refLevelRpgRate = 24;
		#endregion =============================================================================

		/// <summary>
		/// Single impedance object shared with the Y reference level parameter.
		/// </summary>
		private IImpedanceParameter m_commonImpedance;
		private Keysight.SA.Data.ITimeParameter m_xRefLevelRfEnv;
		private Keysight.SA.Data.ITimeParameter m_xScalePerDivRfEnv;
		private EnumParameter<XRefPositionIQ> m_xRefPositionRfEnv;
		private Keysight.SA.Data.IBooleanParameter m_xAutoScaleRfEnv;
		/// <summary>
		/// Its step and knob providers depend on m_yScalePerDivRfEnv, so changes to the scale
		/// change how this value moves.
		/// </summary>
		private IAmplitudeParameter m_yRefLevelRfEnv;
		private IRelativeAmplitudeParameter m_yScalePerDivRfEnv;
		private EnumParameter<YRefPosition> m_yRefPositionRfEnv;
		private Keysight.SA.Data.IBooleanParameter m_yAutoScaleRfEnv;
		private Keysight.SA.Data.IBooleanParameter m_maxHoldState;
		private Keysight.SA.Data.IBooleanParameter m_minHoldState;
		/// <summary>
		/// Runtime-only request flag with Preset behavior and no SCPI path.
		/// </summary>
		private Keysight.SA.Data.IBooleanParameter m_doYAutoScaleRfEnv;
		private Keysight.SA.Data.IBooleanParameter m_limitMaskState;
		private Keysight.SA.Data.IBooleanParameter m_allowToShowLimitMask;
		private Keysight.SA.Data.IBooleanParameter m_triggerLineState;
		private Keysight.SA.Data.IBooleanParameter m_burstLineState;
		private Keysight.SA.Data.IBooleanParameter m_rampLineState;
	}

	/// <summary>
	/// Key constants matching the Key values set in StateFactoryDisplay, so other code can find
	/// parameters without holding the factory's fields; a key changed in one place must be changed
	/// in the other.
	/// </summary>
	[DesignerCategory( "" )]
	public class NameStringDisplay
	{
		// Common
		public const string CommonImpedance = "PVT_CommonImpedance";

		// RfEnv Horizontal
		public const string XRefLevel_RfEnv = "PVT_XRefLevel_RfEnv";
		public const string XScalePerDiv_RfEnv = "PVT_XScalePerDiv_RfEnv";
		public const string XRefPosition_RfEnv = "PVT_XRefPosition_RfEnv";
		public const string XAutoScale_RfEnv = "PVT_XAutoScale_RfEnv";
		// RfEnv Vertical
		public const string YRefLevel_RfEnv = "YRefValue";
		public const string YRefPosition_RfEnv = "YRefPosition";
		public const string YAutoScale_RfEnv = "PVT_YAutoScale_RfEnv";

		// Max Hold State
		public const string MaxHoldState = "PVT_MaxHoldState";

		// Min Hold State
		public const string MinHoldState = "PVT_MinHoldState";

		// Limit Mask State
		public const string LimitMaskState = "PVT_LimitMaskState";
		public const string AllowToShowLimitMask = "PVT_AllowToShowLimitMask";

		// RfEnv Y AutoScale do it once
		public const string DoYAutoScale_RfEnv = "PVT_DoYAutoScale_RfEnv";

		/// <summary>
		/// These view, control and graph names are not used by StateFactoryDisplay; they only share
		/// the same "PVT_" naming.
		/// </summary>
		public const string PvTViewContainer = "PVT_ViewContainer";	
		public const string PvTRfEnvelopeView = "PVT_RfEnvelopeView";
		public const string IQTraceView = "PVT_IQTraceView";
		public const string RfEnvelopeControl = "PVT_RfEnvelopeControl";
		public const string RfEnvelopeTextControl = "PVT_RfEnvelopeTextControl";
		public const string IQTraceControl = "PVT_IQTraceControl";
		public const string RfEnvelopeGraph = "PVT_RfEnvelopeGraph";
		public const string RfEnvelopeTextGraph = "PVT_RfEnvelopeTextGraph";
		public const string IQTraceGraph = "PVT_IQTraceGraph";

		// Trigger Lines State
		public const string TriggerLineState = "PVT_TriggerLineState";

		// Burst Lines State
		public const string BurstLineState = "PVT_BurstLineState";

		// Ramp Lines State
		public const string RampLineState = "PVT_RampLineState";
	}
}

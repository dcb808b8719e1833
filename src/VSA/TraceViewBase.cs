/*
 * Provides the shared base for a trace view that ties together a display trace object, a
 * measurement's parameter dictionary and the trace's data vector and state. Parameter ValueChanged
 * events are wired in InitializeLifeTimeEvents and pass through the CanValueChange gate into
 * abstract scale and format properties that derived classes implement. RefreshTraceScale writes
 * the view's current values back into the parameters while _isRefreshing is set, so the write-back
 * does not re-enter those handlers. Restore snapshots the parameters into the _rcl fields, lets
 * the measurement update, then reapplies the snapshot. Data-state readers turn summary, OBW and
 * ACP result tables into flat name, unit and value arrays. Save, register-copy and recall paths
 * move trace settings between the measurement state and file or register states using
 * Trace-prefixed keys.
 */
using System;
using System.Drawing;
using TallalorTrace;
using TallalorVsaDataLib;
using TallalorVsaDisplayLib;
using TallalorVsaStepsLib;
using TallalorVsaAssetsLib;
using BriroDor.Vsa;
using BriroDor.Vsa.Assets;
using BriroDor.InstInterfaces;
using Agilent.Vsa.Util;
using Keysight.SA.Data;
using BriroDor.Data;
using BriroDor.GpsaPhysics;
using BriroDor.MacUtilities;
using BriroDor.Framework;
using BriroDor.Vsa.Measurement;
using ComUtil = BriroDor.Vsa.COMUtility;
using VsaVectorTrace = AgtVsaDisplayLib.VsaVectorTrace;
using IDisplayTraceInfo = AgtVsaDisplayLib.IDisplayTraceInfo;
using IDispTable = AgtVsaDisplayLib.IDispTable;
using IDataVector = AgtVsaDataLib.IDataVector;

namespace BriroDor.Measurements.VSA
{
	/// <summary>
	/// Abstract base class. Derived classes supply the display-specific scale, axis and color
	/// properties declared abstract below. This class holds the shared parameter wiring, the
	/// restore sequence and the decoding of result tables.
	/// </summary>
	abstract public class TraceViewBase : VsaMeasInterfaceBase, ITraceView
	{
		public const int TRACE_INDEX = 0;
		/// <summary>
		/// Aperture choices are the powers of two from 16 (2^4) down to 0.00390625 (2^-8);
		/// ApertureNearest snaps requested values into this range.
		/// </summary>
		protected const double MAX_APERTURE = 16.0;
		protected const double MIN_APERTURE = 0.00390625;
		/// <summary>
		/// YRefLevelCalc raises top and bottom to this floor before taking logarithms, so a zero or
		/// negative bound cannot give an infinite or NaN level.
		/// </summary>
		protected const double MIN_LOG_VAL = 1.0e-38;
		protected const double MIN_LOG_REF = 1.0e-07;
		/// <summary>
		/// The smallest ratio YLogRatioCalc returns; it is also what YLogRatioCalc returns for any
		/// linear coordinate.
		/// </summary>
		protected const double MIN_LOG_RATIO = 1.000001;
		protected const string UNIT_VOLT = "V";
		protected const string UNIT_HZ = "Hz";
		protected const string FontName = "Arial";
		protected const float FontSize = 14.0F;
		protected const float FontMinSize = 10.0F;

		/// <summary>
		/// When true, RefreshTraceScale also writes the current YCoordinate back to its parameter.
		/// </summary>
		protected bool _needToRefreshYCoordinate = true;
		protected IVsaMeasurementBase _meas;
		protected Spectrogram _spectrogram = null;
		protected IDispTable _markerTable;
		protected int _drawTraceNumber = -1;
		protected SizeF _charSize = new SizeF(0.0F, 0.0F);
		protected VsaTraceStep _step;
		protected VsaMultiScanStep _multiScan;
		protected VsaObwStep _obw;
		protected VsaAcpStep _acp;
		protected VsaLimitStep _limit = null;
		protected VsaVectorTrace _custom;
		protected IDisplayTraceInfo _customInfo;
		protected bool _isSystemAnnotations = true;
		protected string _nameStringPrefix = string.Empty;

		protected IDataVector _dataVector;
		protected IDataVector _dataVectorB = null;
		protected object _control;
		/// <summary>
		/// One-based trace number. Key builds state keys such as "Trace1.YTop" from it, and Index0
		/// turns it into a zero-based index.
		/// </summary>
		protected int _index1;
		protected object _adapter = null;
		/// <summary>
		/// Set while the view pushes its own values into parameters. CanValueChange returns false
		/// during that time, so the handlers do not feed those writes back into the view.
		/// </summary>
		protected bool _isRefreshing = false;
		protected bool _isChanged = false;
		protected bool _isConnectedWithCtrl = false;
		/// <summary>
		/// CanValueChange sets this when it skips a handler inside a non-forced change group;
		/// RestoreIfValueChange uses it to replay all parameters later.
		/// </summary>
		protected bool _isValueChange = false;
		/// <summary>
		/// Guards InitializeLifeTimeEvents and DisconnectEvents, so subscriptions are added at most
		/// once and removed at most once per connection.
		/// </summary>
		private bool _eventsInitiated = false;
		protected bool _isMouseChangeActive = false;
		protected TallalorVsaDisplayLib.DsTxt_Type _eMouseDownText = 0;
		protected bool _isMouseMarker = false;
		protected bool _isDrawAfterDataPending = false;
		protected int _drawHeight = 0;
		protected int _drawWidth = 0;
		protected bool _isSmallFonts;
		/// <summary>
		/// Re-entry guard used by DataName_ValueChanged.
		/// </summary>
		protected bool _isDataNameChanging = false;
		protected int _colorSelectedMarkerArgb;
		protected int _colorInactiveMarkerArgb;
		/// <summary>
		/// The _rcl fields hold a snapshot. RestoreBeforeUpdate fills them and RestoreAfterUpdate
		/// writes them back to the parameters, carrying the settings across the measurement update
		/// that runs between the two calls.
		/// </summary>
		protected CodeOrder _rclDemodCodeOrder;
		protected YCoordinateType _rclYCoordinate;
		protected YReferencePos _rclYRefPosEnum;
		protected YUnitType _rclYUnit;
		protected double _rclYRefPosition;
		protected double _rclYRefLevel;
		protected double _rclYLogRatio;
		protected double _rclYPerDiv;
		protected bool _rclXScaleAuto;
		protected double _rclXLeft;
		protected double _rclXRight;
		protected XReferencePos _rclXRefPos;

		/// <summary>
		/// Throughout the class this flag selects between the connected path (running state, change
		/// groups, data names from the measurement) and the stand-alone path.
		/// </summary>
		protected bool _isConnectedWithMeas = false;

		private System.Collections.Generic.IList<ITraceView> _traces;

		/// <summary>
		/// The base class is constructed with the measurement's SCPI name. The optional prefix is
		/// put in front of parameter names in StateIndex and passed to TraceStateFactory.KeyTrc; it
		/// stays empty when null is given.
		/// </summary>
		public TraceViewBase( IVsaMeasurementBase meas, string nameStringPrefix = null )
			: base( meas.ScpiName )
		{
			if ( nameStringPrefix != null ) {
				_nameStringPrefix = nameStringPrefix;
			}
		}

		/// <summary>
		/// Detaches parameter and control events first, so no handler reaches the trace while it is
		/// being torn down. Then it clears the thread and marker-table references held by the
		/// custom trace and the step, hands the adapter to the ReleaseAdapter hook, and marks the
		/// view as disconnected from its control. disposeAdapter is only passed on to that hook.
		/// </summary>
		public void Exit( bool disposeAdapter = false )
		{
			DisconnectEvents();
			if ( _custom != null ) {
				_custom.IfcTraceThread = null;
				_custom.MkrTblText = null;
				_step.IfcTraceThread = null;
			}
			ReleaseAdapter( disposeAdapter );
			_adapter = null;
			_isConnectedWithCtrl = false;
		}

		/// <summary>
		/// Hook for derived classes; the base version does nothing.
		/// </summary>
		virtual protected void ReleaseAdapter( bool disposeAdapter = false )
		{ }

		protected abstract void ConnectControlEvents();
		protected abstract void DisconnectControlEvents();

		public abstract void ReleaseResources();
		public abstract void PrepareResources();
		public abstract void Clear();

		public void ResetDrawEngineCtl()
		{
			_control = null;
		}

		public abstract int DrawTraceNumber { get; set; }

		public System.Collections.Generic.IList<ITraceView> Parent
		{
			get
			{
				return _traces;
			}
			set
			{
				_traces = value;
			}
		}

		public object Control { get { return _control; } }
		public bool IsConnectedWithCtrl { get { return _isConnectedWithCtrl; } set { _isConnectedWithCtrl = value; } }
		public VsaVectorTrace Custom { get { return _custom; } }
		public IDisplayTraceInfo CustomInfo { get { return _customInfo; } }
		public IDisplayStep CustomStep { get { return _custom as IDisplayStep; } }
		/// <summary>
		/// This is a direct cast, so a non-null adapter of another type throws InvalidCastException
		/// instead of returning null.
		/// </summary>
		public TallalorTrace.ITraceThread ComControl { get { return (TallalorTrace.ITraceThread) _adapter; } }
		public IMeasStep Step { get { return _step as IMeasStep; } }
		public IMeasStep MultiScanStep { get { return _multiScan; } }
		public IMultiScanStep MultiScan { get { return _multiScan as IMultiScanStep; } }
		public IMeasStep Obw { get { return _obw; } }
		public IMeasStep Acp { get { return _acp; } }
		public IMeasStep Limit { get { return _limit as IMeasStep; } }

		/// <summary>
		/// Reads and writes input item 0 of the trace step. The setter also makes the vector the
		/// custom trace's data state and then sets IsChanged. Any exception stops the remaining
		/// steps silently, including one caused by a missing custom trace, and IsChanged is then
		/// left unset.
		/// </summary>
		public IDataVector DataVector
		{
			get
			{
				if ( Step == null )
					return null;
				return Step.get_InputItem( 0 ) as IDataVector;
			}
			set
			{
				if ( Step == null )
					return;
				try {
					Step.set_InputItem( 0, value );
					Custom.DataState = value;
					IsChanged = true;
				} catch ( Exception ) { }
			}
		}

		/// <summary>
		/// The value is stored only when a trace step exists; otherwise the assignment is ignored.
		/// </summary>
		public IDataVector DataVectorB
		{
			get { return _dataVectorB; }
			set
			{
				if ( Step == null )
					return;
				_dataVectorB = value;
			}
		}

		public void RestoreDataVector()
		{
			DataVector = _dataVector;
		}

		/// <summary>
		/// Null whenever DataVector is null or does not implement IState. Most of the header
		/// readers below start from this property.
		/// </summary>
		public IState DataState
		{
			get
			{
				return DataVector as IState;
			}
		}

		public Spectrogram Spectrogram { get { return _spectrogram; } }

		public int Index { get { return _index1; } }
		/// <summary>
		/// Zero-based form of the one-based trace number; trace 1 gives 0.
		/// </summary>
		public int Index0 { get { return _index1 - 1; } }

		/// <summary>
		/// Tests relative equality to about 4.4e-15. If d1 lies within the smallest normal double
		/// of zero, the values are equal only when d2 is also that close to zero. Otherwise d2/d1
		/// must lie inside the tolerance, so 1.0 and 1.0000000000000022 are equal, while values of
		/// opposite sign never are.
		/// </summary>
		protected static bool IsEqual( double d1, double d2 )
		{
			const double minNormal = 2.2250738585072e-308;
			if ( d1 < minNormal && d1 > -minNormal )
				return (d2 < minNormal && d2 > -minNormal);
			d2 /= d1;
			return d2 < 1.0000000000000044 && d2 > 0.9999999999999956;
		}

		/// <summary>
		/// Logs a warning for NaN or infinity but returns the value unchanged; it reports the value
		/// and does not clamp it.
		/// </summary>
		protected static double CheckValue ( double value )
		{
			if ( double.IsInfinity( value ) || double.IsNaN( value ) ) {
				TracePrint( null, System.Diagnostics.TraceLevel.Warning, 0, "CheckValue: NAN or INF" );
			}
			return value;
		}

		/// <summary>
		/// True when the unit starts with dB in any case, such as "dBm" or "DBV". A one-character
		/// unit returns false before Substring runs.
		/// </summary>
		public static bool IsDbUnit( string sUnit )
		{
			return sUnit.Length > 1 && sUnit.Substring( 0, 2 ).ToUpper() == "DB";
		}

		/// <summary>
		/// Matches Hz exactly, ignoring case, so "kHz" and "MHz" return false.
		/// </summary>
		protected static bool IsFreqUnit( string sUnit )
		{
			return sUnit.ToUpper() == UNIT_HZ.ToUpper();
		}

		private static bool IsSecUnit( string sUnit )
		{
			sUnit = sUnit.ToLower();
			return sUnit == "s" || sUnit == "sec" || sUnit == "second" || sUnit == "seconds";
		}

		private static bool IsSymUnit( string sUnit )
		{
			sUnit = sUnit.ToLower();
			return sUnit == "sym" || sUnit == "symbol" || sUnit == "symbols";
		}

		private static bool IsChipUnit( string sUnit )
		{
			sUnit = sUnit.ToLower();
			return sUnit == "chip" || sUnit == "chips";
		}

		/// <summary>
		/// Seconds, symbols and chips all count as time units; each is matched case-insensitively
		/// against a fixed list of spellings.
		/// </summary>
		protected static bool IsTimeUnit( string sUnit )
		{
			return IsSecUnit( sUnit ) || IsSymUnit( sUnit ) || IsChipUnit( sUnit );
		}


		#region Refresh Trace Scale
		/// <summary>
		/// Only LogMagLin is drawn on a logarithmic Y scale; every other coordinate is treated as
		/// linear.
		/// </summary>
		private static bool IsYLogFor( YCoordinateType yCoordinate )
		{
			return yCoordinate == YCoordinateType.LogMagLin;
		}

		abstract protected bool TriggerRefLine { get; set; }

		abstract protected double YLogRatio { get; set; }
		abstract public double YPerDiv { get; set; }
		abstract protected YUnitType YUnit { get; set; }
		abstract protected bool YRefVisible { get; set; }
		abstract protected double YRefPosition { get; set; }

		abstract protected double YPerDivCalc( double top, double bottom, bool isYLog );

		abstract protected bool IsRefreshOnChanged { get; set; }
		abstract protected bool XScaleAuto { get; set; }
		abstract protected bool XCenterFreq { get; set; }

		abstract public double XDelta { get; }
		abstract public double XLeft { get; set; }
		abstract public double XAxisLeft { get; }
		abstract public double XRight { get; set; }
		abstract public double XAxisRight { get; }
		abstract protected bool XLog { get; set; }
		abstract protected double VectorXCenter { get; set; }
		abstract protected XReferencePos XRefPosition { get; set; }

		abstract protected double YRefLevel { get; set; }
		abstract protected bool YRefTrackRange { get; set; }
 
		abstract public YCoordinateType YCoordinate {get; set;}
		abstract protected double PhaseOffset { get; set; }
		abstract protected double UnwrapRef { get; set; }
		abstract protected double Aperture { get; set; }

		abstract public void YScaleAuto();

		abstract protected bool IsXSegment { get; }

		public abstract bool IsDataMinMax { get; }
		abstract public double YTop { get; set; }
		abstract public double YBottom { get; set; }

		abstract protected void YTopBottom( double top, double bottom );

		abstract protected bool IsInGrid( int xPix, int yPix );

		public abstract int    ZPoints {get;}
		public abstract double ZFirst  {get;}
		public abstract double ZLast   { get; }

		abstract protected bool IsXScaleAuto { get; set; }

		abstract protected bool IsTraceFreq { get; }
		abstract protected bool IsTraceTime { get; }
		abstract protected bool IsXSymOk { get; }

		abstract protected CodeOrder DemodCodeOrder { get; set; }
		abstract protected FrequencyUnit DemodFreqUnit { get; set; }
		abstract protected StateShape DemodStateShape { get; set; }
		abstract protected double DemodStateSize { get; set; }
		abstract protected SymbolShape DemodSymbolShape { get; set; }
		abstract protected TableFormat DemodTblFormat { get; set; }
		abstract protected TimeUnit DemodTimeUnit { get; set; }
		abstract protected double XEyeLength { get; set; }

		abstract protected int[] SegColorsArgb { get; set; }
		abstract protected int SymColorArgb { get; set; }

		abstract protected bool IsDataValid { get; }

		abstract protected void SetTrcMinSize();

		protected double YDelta
		{
			get { return YTop - YBottom; }
		}

		// Y Train/Ref calculation ////////////////////////////////////////////////////////////////
		protected double YRefLevelCalc( double top, double bottom, bool isYLog, double refPosition )
		{
			// Gives the level at refPosition percent of the span from bottom to top, interpolated
			// linearly or in log space. Linear case: top 10, bottom -90 and position 50 give -40.
			// Log case: top 1, bottom 0.01 and position 50 give 10^(-2 + 2 × 0.5) = 0.1. In log
			// mode both bounds are first raised to MIN_LOG_VAL so that Log10 stays finite.
			if ( isYLog ) {
				if ( bottom < MIN_LOG_VAL ) {
					bottom = MIN_LOG_VAL;
				}
				if ( top < MIN_LOG_VAL ) {
					top = MIN_LOG_VAL;
				}
				return Math.Pow( 10.0, Math.Log10( bottom ) + Math.Log10( top / bottom ) * refPosition / 100.0 );
			}
			return bottom + (top - bottom) * (refPosition / 100.0);
		}

		/// <summary>
		/// On a log scale this returns top/bottom; for example, 1 and 0.01 give 100. A zero bottom
		/// yields float.MaxValue, and a ratio below MIN_LOG_RATIO is raised to that floor. A linear
		/// scale always gets MIN_LOG_RATIO, whatever the bounds.
		/// </summary>
		private double YLogRatioCalc( double top, double bottom, bool isYLog )
		{
			double ratio = float.MaxValue;
			if ( bottom != 0.0 ) {
				ratio = top / bottom;
			}
			if ( ratio < MIN_LOG_RATIO ) {
				ratio = MIN_LOG_RATIO;
			}
			if ( isYLog == false ) {
				ratio = MIN_LOG_RATIO;
			}
			return ratio;
		}

		#endregion

		// APERTURE
		protected double ApertureNearest( double pct )
		{
			// Walks down the powers of two from 16. At the first power below pct, it returns
			// whichever of that power and the one above it is closer, and a tie goes to the lower
			// power. For pct 0.3 the walk stops at 0.25 with 0.5 above; 0.05 away beats 0.2 away,
			// so the result is 0.25. For pct 0.45 the result is 0.5. Values above 16 return 16.
			// Values at or below 1/256 leave the loop and return MIN_APERTURE.
			double largest = MAX_APERTURE;
			double pick = largest;
			while ( largest >= MIN_APERTURE ) {
				if ( pct > largest ) {
					if ( (pick - pct) < (pct - largest) ) {
						largest = pick;
					}
					return largest;
				}
				pick = largest;
				largest /= 2.0;
			}
			return MIN_APERTURE;
		}

		// COORDINATES ///////////////////////////////////////////////////////////////////////////

		protected bool IsYLog
		{
			// Log versus linear always follows the view's current coordinate, through IsYLogFor.
			get { return IsYLogFor( YCoordinate ); }
		}

		/// <summary>
		/// True only for ComplexVectY and ImagVsRealXY; for these coordinates XExternal and
		/// XInternal return values unconverted.
		/// </summary>
		public bool IsVectorXY
		{
			get
			{
				YCoordinateType yCoord = YCoordinate;
				return
					yCoord == YCoordinateType.ComplexVectY   ||
					yCoord == YCoordinateType.ImagVsRealXY   ||
					false;
			}
		}

		/// <summary>
		/// Markers use XY positioning for the vector and eye-diagram coordinates. They also use it
		/// for a segmented X axis while the spectrogram is hidden.
		/// </summary>
		public bool IsMkrXY
		{
			get
			{
				YCoordinateType yCoord = YCoordinate;
				if (
					yCoord == YCoordinateType.ComplexVectY   ||
					yCoord == YCoordinateType.ImagVsRealXY   ||
					yCoord == YCoordinateType.EyeDiagramI ||
					yCoord == YCoordinateType.EyeDiagramQ ||
					yCoord == YCoordinateType.EyeDiagramI_and_Q ||
					false
				)
					return true;

				if ( IsXSegment && !Spectrogram.IsVisible )
					return true;

				return false;
			}
		}

		public bool IsMkrFreq
		{
			get { return IsFreqUnit( ZUnit ); }
		}

		protected bool IsEye
		{
			get
			{
				YCoordinateType yCoord = YCoordinate;
				if (
					yCoord == YCoordinateType.EyeDiagramI ||
					yCoord == YCoordinateType.EyeDiagramQ ||
					yCoord == YCoordinateType.EyeDiagramI_and_Q ||
					false
				)
					return true;
				return false;
			}
		}

		public string XAxisUnit
		{
			get
			{
				return _custom.XAxisUnit;
			}
		}

		public string ZAxisUnit
		{
			get
			{
				return _custom.SegUnit;
			}
		}

		/// <summary>
		/// Spacing between Z points; for example, 401 points from 0 to 400 give 1.0. Fewer than one
		/// point returns 0.
		/// </summary>
		public double ZDelta 
		{
			get
			{
				if ( ZPoints < 1 )
					return 0;
				return (ZLast - ZFirst) / (ZPoints - 1);
			}
		}

		public string ZUnit
		{
			get
			{
				return _custom.ZUnit;
			}
		}

		/// <summary>
		/// Converts an internal axis value to its displayed value as value × scale + offset,
		/// rounded by MeasUtil.UnitRound for the Z unit. If either override is NaN (the default),
		/// both values come from the custom trace, so a caller cannot override just one of them.
		/// With scale 1e6 and offset 0, 2.5 becomes 2.5e6 before rounding.
		/// </summary>
		public double ZExternal( double value, double xScale = double.NaN, double xOffset= double.NaN )
		{
			if ( double.IsNaN( xScale ) || double.IsNaN( xOffset ) )
				return MeasUtil.UnitRound( value * _custom.XAxisScale + _custom.XAxisOffset, _custom.ZUnit );
			return MeasUtil.UnitRound( value * xScale + xOffset, _custom.ZUnit );
		}

		/// <summary>
		/// Inverse of ZExternal. It uses the trace's own scale and offset and applies no unit
		/// rounding.
		/// </summary>
		public double ZInternal( double value )
		{
			return (value - _custom.XAxisOffset) / _custom.XAxisScale;
		}

		public double XExternal( double value, double xScale = double.NaN, double xOffset= double.NaN )
		{
			if ( IsVectorXY )
				return value;
			return ZExternal( value, xScale, xOffset );
		}

		public double XInternal( double value )
		{
			if ( IsVectorXY )
				return value;
			return ZInternal( value );
		}

		/// <summary>
		/// Both segment conversions delegate to the custom trace; only the external direction is
		/// rounded to the segment unit.
		/// </summary>
		public double SegExternal( double value )
		{
			return MeasUtil.UnitRound( _custom.get_SegExtValue( value ), _custom.SegUnit );
		}

		public double SegInternal( double value )
		{
			return _custom.get_SegIntValue( value );
		}

		/// <summary>
		/// A per-division step of a dB unit is plain dB, so "dBm" or "dBV" is cut to its first two
		/// characters. Other units pass through unchanged.
		/// </summary>
		protected string YPerDivUnit
		{
			get
			{
				string str = _custom.YAxisUnit;
				if ( IsDbUnit( str ) ) {
					str = str.Substring( 0, 2 );
				}
				return str;
			}
		}

		public string YAxisUnit
		{
			get
			{
				return _custom.YAxisUnit;
			}
		}
	
		private bool IsXChipOk
		{
			get
			{
				// Chip units apply only to time traces whose state has a chip-rate entry and no
				// DemodSymbolRate entry.
				if ( !IsTraceTime || DataState == null )
					return false;
			
				// For CDMA and 3G, this is generally chips, not symbols
				if ( !DataState.Exists("Demod3GChipRate") && !DataState.Exists("DemodDSSSChipRate") )
					return false;

				// For 3G and CDMA chip - only after a demod failure
				if ( DataState.Exists("DemodSymbolRate") )
					return false;

				return true;
			}
		}

		/// <summary>
		/// Channel units apply only to frequency traces whose state contains DemodOFDMSubcarType.
		/// </summary>
		private bool IsXChanOk
		{
			get
			{
				if ( !IsTraceFreq || DataState == null )
					return false;
				return DataState.Exists("DemodOFDMSubcarType");
			}
		}


		/// <summary>
		/// Both checks require the custom trace to ask for the unit and the current data to support
		/// it.
		/// </summary>
		public bool IsXUnitSymOrChip
		{
			get
			{
				return Custom.XAxisUnitSym && (IsXSymOk || IsXChipOk);
			}
		}

		public bool IsXUnitChan
		{
			get
			{
				return Custom.XAxisUnitChan && IsXChanOk;
			}
		}

		protected bool ObwVisible
		{
			get { return _custom.ObwVisible; }
			set { _custom.ObwVisible = value; }
		}

		/// <summary>
		/// Negative values map to NaN as well as zero. DataState is read without a null check, so a
		/// state must be present.
		/// </summary>
		public double CarrierFreq
		{
			get
			{
				double dfrq = DataState.get_DblItem("AnDemodCarrierFreq", 0);
				// Carrier freq of 0 is an indication of an internal failure to determine the correct carrier freq.
				return dfrq > 0 ? dfrq : double.NaN;
			}
		}

		/// <summary>
		/// Positional table of TrcYCoord values. The position is the lookup key, so the 14 entries
		/// must keep their order and count.
		/// </summary>
		public static readonly TallalorTrace.TrcYCoord[] _cordXlate = new TallalorTrace.TrcYCoord[] {
			(TallalorTrace.TrcYCoord) 16,
			(TallalorTrace.TrcYCoord) 2,
			(TallalorTrace.TrcYCoord) 0,
			(TallalorTrace.TrcYCoord) 1,
			(TallalorTrace.TrcYCoord) 6,
			(TallalorTrace.TrcYCoord) 7,
			(TallalorTrace.TrcYCoord) 8,
			(TallalorTrace.TrcYCoord) 8,
			(TallalorTrace.TrcYCoord) 13,
			(TallalorTrace.TrcYCoord) 12,
			(TallalorTrace.TrcYCoord) 14,
			(TallalorTrace.TrcYCoord) 15,
			(TallalorTrace.TrcYCoord) 3,
			(TallalorTrace.TrcYCoord) 11
		};

		/// <summary>
		/// Fifteen fixed modulation colors. InitSegColors copies entries 0-5 to slots
		/// ModType1-ModType6 and entries 6-14 to slots ModType7-ModType15.
		/// </summary>
		protected static readonly int[] ModColorsArgb = new int[] {
			ColorArgbConverter.ToArgb(255, 255, 0, 255), // 0 = magenta
			ColorArgbConverter.ToArgb(255, 255, 96, 64), // 1 = orange
			ColorArgbConverter.ToArgb(255, 0, 128, 255), // 2 = blue
			ColorArgbConverter.ToArgb(255, 0, 255, 0),   // 3 = green
			ColorArgbConverter.ToArgb(255, 255, 255, 0), // 4 = yellow
			ColorArgbConverter.ToArgb(255, 0, 255, 255), // 5 = cyan
			ColorArgbConverter.ToArgb(255, 255, 0, 0),   // 6 = red
			ColorArgbConverter.ToArgb(255, 0, 0, 255),   // 7 = dark blue
			ColorArgbConverter.ToArgb(255, 128, 0, 255), // 8 = violet
			ColorArgbConverter.ToArgb(255, 255, 128, 128), // 9 = light orange
			ColorArgbConverter.ToArgb(255, 255, 255, 255), // 10 = white
			ColorArgbConverter.ToArgb(255, 128, 128, 128), // 11 = gray
			ColorArgbConverter.ToArgb(255, 255, 255, 128), // 12 = light yellow
			ColorArgbConverter.ToArgb(255, 0, 255, 128), // 13 = light green
			ColorArgbConverter.ToArgb(255, 128, 255, 128) // 14 = pale green
		};

		/// <summary>
		/// Computes one channel of the usual HSL-to-RGB conversion. The hue is wrapped once into
		/// 0-360. The channel rises from rm1 to rm2 between 0 and 60 degrees, holds rm2 up to 180,
		/// falls back to rm1 by 240 and stays at rm1 beyond that. The result is truncated to 0-255.
		/// For example, rm1 0, rm2 0.8 and hue 30 give 0.4 × 255 = 102.
		/// </summary>
		private int ToRgb1(float rm1, float rm2, float rh)
		{
			if (rh > 360.0f)
			{
				rh -= 360.0f;
			}
			else if (rh < 0.0f)
			{
				rh += 360.0f;
			}

			if (rh < 60.0f)
			{
				rm1 += ((rm2 - rm1) * rh) / 60.0f;
			}
			else if (rh < 180.0f)
			{
				rm1 = rm2;
			}
			else if (rh < 240.0f)
			{
				rm1 += ((rm2 - rm1) * (240.0f - rh)) / 60.0f;
			}
 
			return (int) (rm1 * 255);
		}

		/// <summary>
		/// Builds an opaque color from a hue in degrees and a saturation and luminance in 0-1. Red
		/// samples the hue shifted by +120 degrees and blue the hue shifted by -120. With zero
		/// saturation all three channels equal luminance × 255, which is a gray. Luminance 0.4 with
		/// saturation 1 gives rm2 0.8 and rm1 0.
		/// </summary>
		private int ColorArgbFromHsl(float hue, float saturation, float luminance)
		{
			int r;
			int g;
			int b;

			if (saturation != 0)
			{
				float rm2 = (luminance <= 0.5f) ?
					luminance + (luminance * saturation) : (luminance + saturation) - (luminance * saturation);
				float rm1 = 2.0f * luminance - rm2;

				r = ToRgb1(rm1, rm2, hue + 120);
				g = ToRgb1(rm1, rm2, hue);
				b = ToRgb1(rm1, rm2, hue - 120);
			}
			else
			{
				r = (int) (luminance * 255f);
				g = (int) (luminance * 255f);
				b = (int) (luminance * 255f);
			}

			return ColorArgbConverter.ToArgb(255, r, g, b);
		}

		/// <summary>
		/// Lays the burst indices on a 9 × 9 grid (9 is the square root of 81) with row and column
		/// swapped, so neighbouring indices land 40 degrees apart. Index 1 maps to grid position 9,
		/// hue 40; index 9 maps to position 1, hue 4.4; index 10 maps to position 10, hue 44.4.
		/// Borders use luminance 0.4 and fills 0.7, both at full saturation.
		/// </summary>
		private int BurstColorArgb( int brstIndx, bool isBorder )
		{
			// Convert the brstIndx (0..81) to an XY so that we can
			// evenly spread across the most number of hues.

			int sqrtMaxOfdmaColors = (int) Math.Sqrt( MaxOfdmaColors );
			float hue = (((brstIndx / sqrtMaxOfdmaColors) + ((brstIndx % sqrtMaxOfdmaColors) * sqrtMaxOfdmaColors)) /
				(float) MaxOfdmaColors) * 360;
			float luminance = (float) (isBorder ? 0.4 : 0.7);
			float saturation = 1.0f;

			return ColorArgbFromHsl (hue, saturation, luminance);
		}


		#region Burst colors

		/// <summary>
		/// Builds a new array of all 81 border burst colors on every read.
		/// </summary>
		public int[] AllBurstColorsArgb {
			get {
				int[] brstColors = new int[MaxOfdmaColors];

				for ( int i = 0; i < MaxOfdmaColors; ++i )
					brstColors [i] = BurstColorArgb( i, true );

				return brstColors;
			}
		}

		#endregion

		/// <summary>
		/// Sizes the table to DataBurstBase plus MaxOfdmaColors, which is 114 entries. Existing
		/// colors are kept by index, and slots with no old color start as the symbol color. Slots
		/// 3-8 and 10-18 are then overwritten with modulation colors, 19-32 with black, and 33-113
		/// with border burst colors. Slots 0-2 and the Noise slot 9 therefore keep their old color
		/// or the symbol color.
		/// </summary>
		protected int[] InitSegColors( int[] oldColors )
		{
			// Size the array just right to hold the segment colors and all the burst colors.
			int[] segColors = new int[(int) SegColorIndexType.DataBurstBase + MaxOfdmaColors];

			int symColor = SymColorArgb;
			for ( int i = 0; i < segColors.Length; i++ )
				segColors[i] = (oldColors != null && i < oldColors.Length) ? oldColors[i] : symColor;

			for ( int i = 0; i < 6; i++ )
				segColors[(int) SegColorIndexType.ModType1 + i] = ModColorsArgb[i];

			for ( int i = 6; i < 15; i++ )
				segColors[(int) SegColorIndexType.ModType7 + i - 6] = ModColorsArgb[i];

			for ( int i = (int) SegColorIndexType.ModType15 + 1; i < (int) SegColorIndexType.DataBurstBase; i++ )
			{
				segColors[i] = System.Drawing.Color.Black.ToArgb();
			}

			for ( int i = 0; i < MaxOfdmaColors; ++i )
				segColors [i + (int) SegColorIndexType.DataBurstBase] = BurstColorArgb( i, true );

			return segColors;
		}

		/// <summary>
		/// Maps a zero-based modulation index to its slot, skipping the Noise slot. Indices 0-5
		/// read slots 3-8; index 6 onward reads from slot 10, so index 6 reads ModType7 and index
		/// 14 reads ModType15.
		/// </summary>
		public int ModTypeColorArgb(int index)
		{
			int[] colors = SegColorsArgb;
			int symColor = SymColorArgb;

			if ( index < 6 )
				symColor = colors[index + 3];
			else
				symColor = colors[index + 4];
			return symColor;
		}

		/// <summary>
		/// The setter edits the array and then assigns it back through SegColorsArgb, so the
		/// derived setter runs rather than relying on an in-place edit.
		/// </summary>
		protected int PilotColorArgb
		{
			get
			{
				return SegColorsArgb[(int) SegColorIndexType.Pilot];
			}

			set
			{
				int[] colors = SegColorsArgb;

				colors[(int) SegColorIndexType.Pilot] = value;
				SegColorsArgb = colors;
			}
		}



		///////////////////////////////////////////////////////////////////////////
		// DATA INFO /////////////////////////////////////////////////////////////
		private object RawDataInfo( string sInfoName )
		{
			// Returns the state item, or null when there is no state or the lookup throws.
			object value = null;
			if ( DataState != null ) {
				try
				{
					object val = DataState.get_Item( sInfoName );
					value = val;
				} catch { }
			}
			return value;
		}

		/// <summary>
		/// Converts each DemodErrors element to float through its string form, then to double. A
		/// missing or non-array item, or any element that cannot be parsed, makes the whole result
		/// null.
		/// </summary>
		private double[] RawDemodInfo
		{
			get
			{
				if ( DataState == null ) return null;
				try
				{
					double[] demodErrors;
					
					Array demodErrorsArray = DataState.get_Item("DemodErrors") as Array;
					demodErrors = new double[demodErrorsArray.Length];
					for ( int i = 0; i < demodErrorsArray.Length; i++) {
						float v = float.Parse(demodErrorsArray.GetValue(i).ToString());
						demodErrors[i] = v;
					}
					return demodErrors;

				} catch {
					return null;
				}
			}
		}

		/// <summary>
		/// Copies the vector into a new double array, with two values per point when the data is
		/// complex; for example, 1024 complex points give 2048 doubles. The array is pinned with
		/// fixed while its address is passed to GetDataCopy as a long, so the garbage collector
		/// cannot move it during the copy. No vector, or zero points, returns null.
		/// </summary>
		public unsafe double[] RawData
		{
			get
			{
				if ( DataVector == null )
					return null;

				int points = DataVector.Points * (DataVector.Complex ? 2 : 1);
				if ( points < 1 )
					return null;
				double[] df = new double[points];
				fixed ( double* pv = df )
				{
					DataVector.GetDataCopy( (object) (long) pv, 5, 0, points );
				}
				return df;
			}
		}

		public bool IsRawDataComplex
		{
			get
			{
				if ( DataVector == null )
					return false;
				return DataVector.Complex;
			}
		}

		public int RawDataPoints
		{
			get
			{
				if ( DataVector == null )
					return 0;
				return DataVector.Points;
			}
		}

		/// <summary>
		/// Range tracking is offered only for live measurement data whose Y unit is volts, and
		/// never for the four excluded coordinates. A missing state makes each of the data checks
		/// false.
		/// </summary>
		protected bool IsYRefTrackRangeEnable
		{
			get
			{
				YCoordinateType yCoord = YCoordinate;
				if ( 
					yCoord == YCoordinateType.ScrambleState ||
					yCoord == YCoordinateType.PointByPointSymbolSummary ||
					yCoord == YCoordinateType.EyeDiagramI_and_Q ||
					yCoord == YCoordinateType.Spectrogram ||
					false)
					return false;
				if ( IsDataLive == false || IsDataMeas == false )
					return false;
				if ( IsDataVolts == false )
					return false;
				return true;
			}
		}

		public bool IsDataLive
		{
			get
			{
				IState state = DataState;
				return state != null && state.get_BoolItem("LiveData", false);
			}
		}

		private bool IsDataMeas
		{
			get
			{
				IState state = DataState;
				return state != null && state.get_BoolItem("MeasData", false);
			}
		}

		private bool IsGateEnable
		{
			get
			{
				IState state = DataState;
				return state != null && state.get_BoolItem("GateEnable", false);
			}
		}

		private bool IsDataVolts
		{
			get
			{
				IState state = DataState;
				if ( state == null ) return false;
				string str = state.get_StrItem("YUnit", "");
				return str.ToUpper().StartsWith( UNIT_VOLT.ToUpper() );
			}
		}
		private bool IsDataFreq
		{
			get
			{
				IState state = DataState;
				if ( state == null ) return false;
				string str = state.get_StrItem("XUnit", "");
				return str.ToUpper().StartsWith( UNIT_HZ.ToUpper() );
			}
		}

		/// <summary>
		/// -1 means there is no state or averaging is off (AverageType 0). Otherwise the state's
		/// current average count is returned, which itself defaults to -1.
		/// </summary>
		private int AvgNum
		{
			get
			{
				IState state = DataState;
				if ( state == null ) return -1;
				bool isAvg = state.get_ShrtItem("AverageType", 0) != 0;
				if ( isAvg == false ) return -1;
				return state.get_LongItem("CurrentNumAverages", -1);
			}
		}

		/// <summary>
		/// Null when there is no state, and also null when Keys() returns something other than a
		/// string array.
		/// </summary>
		public string[] HeaderNames
		{
			get
			{
				IState state = DataState;
				if ( state == null ) return null;
				return state.Keys() as string[];
			}
		}

		public object HeaderValue( string key )
		{
			IState state = DataState;
			if ( state == null || state.Exists( key ) == false ) return null;
			return state.get_Item( key );
		}

		/// <summary>
		/// Picks the table layout from which keys exist, checked in this order: SummaryValue wins
		/// over everything; Obw together with AcpResults gives Obw_Acp; Obw alone gives Obw;
		/// AcpResults alone gives Acp; anything else gives Unknown.
		/// </summary>
		private TableType TableType
		{
			get
			{
				IState state = DataState;
				if ( state == null )
					return TableType.Unknown;
				if ( state.Exists( "SummaryValue" ) ) {
					return TableType.Summary;
				}
				if ( state.Exists( "Obw" ) ) {
					if ( state.Exists( "AcpResults" ) == false ) {
						return TableType.Obw;
					}
					else {
						return TableType.Obw_Acp;
					}
				}
				else if ( state.Exists( "AcpResults" ) ) {
					return TableType.Acp;
				}
				return TableType.Unknown;
			}
		}

		/// <summary>
		/// Classifies the summary by searching the upper-cased TrcTtl title; any failure while
		/// reading the title yields Unknown.
		/// </summary>
		public SummaryType SummaryType
		{
			get
			{
				IState state = DataState;
				if ( state == null || state.Exists( "TrcTtl" ) == false ) {
					return SummaryType.Unknown;
				}
				try {
					string title = state.get_Item("TrcTtl").ToString().ToUpper();
					if ( title.IndexOf( "ACP SUMMARY" ) >= 0 ) {
						return SummaryType.Acp;
					}
					if ( title.IndexOf( "OBW SUMMARY" ) >= 0 ) {
						return SummaryType.Obw;
					}
				} catch { }
				return SummaryType.Unknown;
			}
		}

		/// <summary>
		/// Converts the stored one-based Trace value to zero-based, so 2 becomes 1. A missing key,
		/// or a failed read, returns -1.
		/// </summary>
		public int SummaryTrace
		{
			get
			{
				IState state = DataState;
				if ( state == null || state.Exists( "Trace" ) == false ) {
					return -1;
				}
				try {
					short trace = (short) (state.get_ShrtItem("Trace", 0) - 1);
					return trace;
				} catch{ }
				return -1;
			}
		}

		/// <summary>
		/// Converts a power in Vrms² across an impedance to dBm as 10·log10(V² × 1000 / Z). For
		/// example, 0.05 Vrms² at 50 ohms gives 10·log10(1) = 0 dBm. NaN passes through unchanged.
		/// Math.Log10 returns -infinity for zero and NaN for negative input.
		/// </summary>
		private double ToDBm_Vrms2( double value, double dImpedance )
		{
			if ( double.IsNaN( value ) )
				return value;
			try {
				return 10.0 * Math.Log10( value * 1000.0 / dImpedance );
			} catch {
				return double.NaN;
			}
		}

		/// <summary>
		/// Converts a power ratio to dB; for example, 0.01 gives -20.
		/// </summary>
		private double ToDB_Ratio( double value )
		{
			if ( double.IsNaN( value ) )
				return value;
			try {
				return 10.0 * Math.Log10( value );
			} catch {
				return double.NaN;
			}
		}
				
		/// <summary>
		/// Falls back to 50 ohms when the state has no InputImpedance entry.
		/// </summary>
		private double Impedance
		{
			get
			{
				double dFault = 50.0;
				IState state = DataState;
				if ( state != null && state.Exists( "InputImpedance" ) ) {
					dFault = state.get_DblItem("InputImpedance", dFault);
				}
				return dFault;
			}
		}

		/// <summary>
		/// NaN when the state has no TestPass entry, so the fetch tables keep their -999
		/// placeholder. Otherwise the result is 1.0 for pass and 0.0 for fail.
		/// </summary>
		private double TestPass
		{
			get
			{
				double dFault = double.NaN;
				IState state = DataState;
				if ( state != null && state.Exists( "TestPass" ) ) {
					dFault = state.get_BoolItem("TestPass", false) ? 1.0 : 0.0;
				}
				return dFault;
			}
		}

		/// <summary>
		/// Slot positions in the array that ObwFetch returns; Count gives its length of 9.
		/// </summary>
		protected enum ObwFetchIndexType
		{
			Obw = 0,
			Pwr,
			TotalPwr,
			PwrRatio,
			ObwUpperFreq,
			ObwLowerFreq,
			CentroidFreq,
			OffsetFreq,
			ObwTestResult,
			Count
		}

		/// <summary>
		/// Writes only real values into valid slots. A NaN value or an out-of-range slot leaves the
		/// -999 placeholder in place.
		/// </summary>
		private void SetObwFetchTbl( double[] tbl, ObwFetchIndexType inxType, double value )
		{
			if ( double.IsNaN( value ) )
				return;
			int inx = (int) inxType;
			if ( tbl == null || inx < 0 || inx >= tbl.Length )
				return;
			tbl[inx] = value;
		}

		/// <summary>
		/// A new nine-slot array filled with -999, the placeholder that marks a missing result.
		/// </summary>
		private double[] ObwFetchEmpty
		{
			get
			{
				double[] retVal = new double[(int) ObwFetchIndexType.Count];
				for ( int i = 0; i < retVal.Length; i++ ) {
					retVal[i] = -999.0;
				}
				return retVal;
			}
		}

		/// <summary>
		/// Looks up each value by table name through TableValueAt. Power entries are converted to
		/// dBm at the state's impedance, and the pass/fail flag is added last. A name that is not
		/// in TableNames returns NaN, so its slot stays at -999.
		/// </summary>
		public double[] ObwFetch
		{
			get
			{
				double[] table = ObwFetchEmpty;
					double dImpedance = Impedance;
					SetObwFetchTbl(table, ObwFetchIndexType.Obw, TableValueAt("Obw"));
					SetObwFetchTbl(table, ObwFetchIndexType.Pwr, ToDBm_Vrms2(TableValueAt("Pwr"), dImpedance));
					SetObwFetchTbl(table, ObwFetchIndexType.TotalPwr, ToDBm_Vrms2(TableValueAt("TotalPwr"), dImpedance));
					SetObwFetchTbl(table, ObwFetchIndexType.PwrRatio, TableValueAt("PwrRatio"));
					SetObwFetchTbl(table, ObwFetchIndexType.ObwUpperFreq, TableValueAt("ObwUpper"));
					SetObwFetchTbl(table, ObwFetchIndexType.ObwLowerFreq, TableValueAt("ObwLower"));
					SetObwFetchTbl(table, ObwFetchIndexType.CentroidFreq, TableValueAt("Centroid"));
					SetObwFetchTbl(table, ObwFetchIndexType.OffsetFreq, TableValueAt("Offset"));
					SetObwFetchTbl(table, ObwFetchIndexType.ObwTestResult, TestPass);
				return table;
			}
		}

		/// <summary>
		/// Start index of each block in the flat ACP table. RefBw is 0 and RefPwr is 1. Then come
		/// five entries each for Offset (2-6), Bw (7-11), LowPwr (12-16) and HiPwr (17-21), 22 in
		/// all, which matches the 22 names AcpStrings builds.
		/// </summary>
		protected enum AcpIndexType {
			RefBw    =  0,
			RefPwr,
			Offset,
			Bw       =  7,
			LowPwr   = 12,
			HiPwr    = 17,
			TableCount = HiPwr + 5
		}

		protected enum AcpBandSide {
			Lower,
			Upper
		}
		/// <summary>
		/// Slot layout of AcpFetch, 29 slots in all. Total power is at 1 and reference power at 3.
		/// Per-offset groups of four start at 4 and run to 23, and the test result sits at 28.
		/// </summary>
		protected enum AcpFetchIndexType
		{
			Unused1 = 0,
			TotalPwr,
			Unused2,
			RefPwr,
			LowerInxRelPwr,
			LowerInxAbsPwr,
			UpperInxRelPwr,
			UpperInxAbsPwr,
			Unused3 = 24,
			Unused4,
			Unused5,
			Unused6,
			AcpTestResult,
			Count
		}

		/// <summary>
		/// Slot numbers in the segment color table. Count and ModType7 share the value 10, so the
		/// later modulation slots start right after the first ten. Slots 19-32 are filled with
		/// black by InitSegColors, and burst colors start at 33.
		/// </summary>
		protected enum SegColorIndexType
		{
			None = 0,
			Sym = 1,
			Pilot = 2,
			ModType1 = 3,
			ModType2 = 4,
			ModType3 = 5,
			ModType4 = 6,
			ModType5 = 7,
			ModType6 = 8,
			Noise = 9,
			Count = 10,
			ModType7 = 10,
			ModType8 = 11,
			ModType9 = 12,
			ModType10 = 13,
			ModType11 = 14,
			ModType12 = 15,
			ModType13 = 16,
			ModType14 = 17,
			ModType15 = 18,
			DataBurstBase = 33
		}

		private void SetAcpFetchTbl( double[] tbl, AcpFetchIndexType inxType, double value )
		{
			if ( double.IsNaN( value ) )
				return;
			int inx = (int) inxType;
			if ( tbl == null || inx < 0 || inx >= tbl.Length )
				return;
			tbl[inx] = value;
		}
		
		/// <summary>
		/// Offset groups are four slots apart. Offset 2 with LowerInxAbsPwr (5) writes slot 13, and
		/// offset 4 with UpperInxAbsPwr (7) writes slot 23.
		/// </summary>
		private void SetAcpInxFetchTbl( double[] tbl, AcpFetchIndexType inxBaseType, int inx, double value )
		{
			AcpFetchIndexType inxType = (AcpFetchIndexType) ((int) inxBaseType + inx * 4);
			SetAcpFetchTbl( tbl, inxType, value );
		}


		/// <summary>
		/// Every slot starts at -999 except the two unused leading slots, which start at 0.
		/// </summary>
		private double[] AcpFetchEmpty
		{
			get
			{
				double[] retVal = new double[(int) AcpFetchIndexType.Count];
				for ( int i = 0; i < retVal.Length; i++ ) {
					retVal[i] = -999.0;
				}
				retVal[(int) AcpFetchIndexType.Unused1] = 0.0;
				retVal[(int) AcpFetchIndexType.Unused2] = 0.0;
				return retVal;
			}
		}

		/// <summary>
		/// Adds the one-based number to the name, so ("HiPwr", 0) reads the entry named "HiPwr1".
		/// </summary>
		private double TableInxValueAt( string name, int inx0 )
		{
			return TableValueAt( name + (inx0 + 1).ToString() );
		}

		/// <summary>
		/// Fills total power and reference power from the same RefPwr entry, both in dBm. Then, for
		/// offsets 0-4, it fills the lower and upper relative powers in dB and the absolute powers
		/// in dBm, and finally the pass/fail flag. Lookups go by name through TableValueAt, so a
		/// name not in TableNames leaves its slot at -999.
		/// </summary>
		public double[] AcpFetch
		{
			get
			{
				double[] table = AcpFetchEmpty;
				double dImpedance = Impedance;
				SetAcpFetchTbl(table, AcpFetchIndexType.TotalPwr, ToDBm_Vrms2(TableValueAt("RefPwr"), dImpedance));
				SetAcpFetchTbl(table, AcpFetchIndexType.RefPwr, ToDBm_Vrms2(TableValueAt("RefPwr"), dImpedance));
				for ( int inx = 0; inx < 5; inx ++ ) {
					SetAcpInxFetchTbl(table, AcpFetchIndexType.LowerInxRelPwr, inx, ToDB_Ratio(TableInxValueAt("LowRatio", inx)));
					SetAcpInxFetchTbl(table, AcpFetchIndexType.LowerInxAbsPwr, inx, ToDBm_Vrms2(TableInxValueAt("LowPwr", inx), dImpedance));
					SetAcpInxFetchTbl(table, AcpFetchIndexType.UpperInxRelPwr, inx, ToDB_Ratio(TableInxValueAt("HiRatio", inx)));
					SetAcpInxFetchTbl(table, AcpFetchIndexType.UpperInxAbsPwr, inx, ToDBm_Vrms2(TableInxValueAt("HiPwr", inx), dImpedance));
				}
				SetAcpFetchTbl(table, AcpFetchIndexType.AcpTestResult, TestPass);
				return table;
			}
		}

		/// <summary>
		/// Keeps the first two base names and expands each later one five times. With appendDigit
		/// true, "Offset" becomes Offset1 through Offset5; for units, the same text is copied five
		/// times. The six ACP names therefore give 2 + 4 × 5 = 22 entries, which lines up with
		/// AcpIndexType.
		/// </summary>
		private string [] AcpStrings( string[] baseNames, bool appendDigit )
		{
			System.Collections.ArrayList names = new System.Collections.ArrayList( 22 );
			names.Add( baseNames[0] );
			names.Add( baseNames[1] );
			for ( int i = 2; i < baseNames.Length; i++ ) {
				for ( int j = 1; j <= 5; j++ ) {
					names.Add( baseNames[i] + (appendDigit ? j.ToString() : "") );
				}
			}
			return names.ToArray( typeof( string ) ) as string[];
		}

		/// <summary>
		/// Summary names come from the comma-separated SummaryValueNames item. OBW tables use the
		/// five ObwNames, combined tables add the 22 ACP names after them, and an unknown layout
		/// returns null.
		/// </summary>
		public string[] TableNames
		{
			get
			{
				IState state = DataState;
				switch ( TableType )
				{
				case TableType.Summary:
					return state.get_StrItem("SummaryValueNames", "").Split(new char[]{','});
				case TableType.Obw:
					return ObwNames;
				case TableType.Obw_Acp:
					System.Collections.ArrayList names = new System.Collections.ArrayList( ObwNames );
					names.AddRange( AcpStrings( AcpNames, true ) );
					return names.ToArray( typeof( string ) ) as string[];
				case TableType.Acp:
					return AcpStrings( AcpNames, true );
				}
				return null;
			}
		}

		/// <summary>
		/// For an unknown layout this returns a one-element array holding an empty string, not
		/// null.
		/// </summary>
		public string[] TableUnits
		{
			get
			{
				// Summary table units are in the state cache; others are determined by the
				// number of entries in the names table.
				IState state = DataState;
				switch ( TableType )
				{
				case TableType.Summary:
					return state.get_StrItem("SummaryValueUnits", "").Split(new char[]{','});
				case TableType.Obw:
					return ObwUnits;
				case TableType.Obw_Acp:
					System.Collections.ArrayList names = new System.Collections.ArrayList( ObwUnits );
					names.AddRange( AcpStrings( AcpUnits, false ) );
					return names.ToArray( typeof( string ) ) as string[];
				case TableType.Acp:
					return AcpStrings( AcpUnits, false );
				}
				return new string [] {""};
			}
		}

		/// <summary>
		/// Case-insensitive search on the trimmed name, returning the first match or -1; name must
		/// not be null.
		/// </summary>
		public int TableIndex( string name )
		{
			name = name.ToUpper().Trim();
			string [] names = TableNames;
			if ( names != null ) {
				for ( int i = 0; i < names.Length; i ++ ) {
					if ( names[i].ToUpper() == name )
						return i;
				}
			}
			return -1;
		}


		/// <summary>
		/// Indices out of range, or a null unit list, give an empty string.
		/// </summary>
		public string TableUnitAt( int index0 )
		{
			string[] units = TableUnits;
			if ( units == null || index0 < 0 || index0 >= units.Length)
				return "";
			return units[index0];
		}

		/// <summary>
		/// ACP results are rows of four values starting at inx: band number, lower edge, upper
		/// edge, power. The center is the mean of the two edges, so 1010e6 and 1030e6 give 1020e6.
		/// Any read or cast failure returns 0.
		/// </summary>
		private double AcpCenter( System.Array table, int inx )
		{
			try {
				double lo = (double) table.GetValue(inx + 1);
				double hi = (double) table.GetValue(inx + 2);
				return (lo + hi) / 2.0;
			} catch {
				return 0;
			}
		}

		/// <summary>
		/// The band width is the upper edge minus the lower edge; any failure returns 0.
		/// </summary>
		private double AcpBw( System.Array table, int inx )
		{
			try {
				double lo = (double) table.GetValue(inx + 1);
				double hi = (double) table.GetValue(inx + 2);
				return hi - lo;
			} catch {
				return 0;
			}
		}

		/// <summary>
		/// The power is the fourth value of the row; any failure returns 0.
		/// </summary>
		private double AcpPower( System.Array table, int inx )
		{
			try {
				return (double) table.GetValue(inx + 3);
			} catch {
				return 0;
			}
		}

		/// <summary>
		/// Scans the rows in order and returns the start index of the wanted band, or -1. Band 0 is
		/// the reference, and its row sets the center used to decide sides: a row counts as upper
		/// when its center is at or above that center. Before the band-0 row is reached, the
		/// comparison center is 0. With rows [0, 990e6, 1010e6, p], [1, 1010e6, 1030e6, p] and [1,
		/// 970e6, 990e6, p], band 1 upper returns 4 and band 1 lower returns 8. Any exception, such
		/// as a null table, yields -1.
		/// </summary>
		private int AcpFindBand( System.Array table, int iBand, AcpBandSide bandSide )
		{
			try {
				int numBands = table.Length / 4;
				double dCenter = 0.0;
				for ( int i = 0; i < numBands; ++i ) {
					int inx = i * 4;
					int iBandIndex = (int) System.Math.Round((double) table.GetValue(inx + 0));
					if (   iBandIndex == 0 ) { 
						dCenter = AcpCenter( table, inx );
						if ( iBand == 0 ) {
							return inx;
						}
					}
					if ( iBandIndex == iBand && 
						(AcpCenter( table, inx ) >= dCenter) == (bandSide == AcpBandSide.Upper) ) {
						return inx;
					}
				}
			} catch { }
			return -1;
		}

		/// <summary>
		/// For bands other than 0, tries the upper side first and falls back to the lower side;
		/// band 0 returns the first search's result directly.
		/// </summary>
		private int AcpFindBand( System.Array table, int iBand )
		{
			int inx = AcpFindBand( table, iBand, AcpBandSide.Upper );
			if ( inx >= 0 || iBand == 0 )
				return inx;
			return AcpFindBand( table, iBand, AcpBandSide.Lower );
		}

		/// <summary>
		/// Maps a flat ACP index onto a band lookup by block. HiPwr and LowPwr indices read the
		/// upper-side or lower-side power, Bw reads the width, and Offset reads the distance
		/// between the band's center and the reference center. Indices 0 and 1 read the reference
		/// width and power. The band number is one plus the position within the block, so index 19
		/// is HiPwr band 3 and index 3 is Offset band 2. Any failure or missing band gives NaN.
		/// </summary>
		private double AcpTableValueAt( int index0 )
		{
			try
			{
				IState state = DataState;
				if ( state == null ) return double.NaN;
				Array table = state.get_ItemArrayRef("AcpResults") as Array;
				if ( table == null && index0 >= (int) AcpIndexType.TableCount )
					return double.NaN;

				if ( index0 >= (int) AcpIndexType.HiPwr ) {
					int inx = AcpFindBand( table, 1 + index0 - (int) AcpIndexType.HiPwr, AcpBandSide.Upper );
					if ( inx < 0 )
						return double.NaN;
					return AcpPower( table, inx );
				}
				else if ( index0 >= (int) AcpIndexType.LowPwr ) {
					int inx = AcpFindBand( table, 1 + index0 - (int) AcpIndexType.LowPwr, AcpBandSide.Lower );
					if ( inx < 0 )
						return double.NaN;
					return AcpPower( table, inx );
				}
				else if ( index0 >= (int) AcpIndexType.Bw ) {
					int inx = AcpFindBand( table, 1 + index0 - (int) AcpIndexType.Bw );
					if ( inx < 0 )
						return double.NaN;
					return AcpBw( table, inx );
				}
				else if ( index0 >= (int) AcpIndexType.Offset ) {
					int iRef = AcpFindBand( table, 0 );
					if ( iRef < 0 )
						return double.NaN;
					double dRefCenter = AcpCenter( table, iRef );
					int iBand = AcpFindBand( table, 1 + index0 - (int) AcpIndexType.Offset );
					if ( iBand < 0 )
						return double.NaN;
					return System.Math.Abs( AcpCenter( table, iBand ) - dRefCenter );
				}
				else if ( index0 == (int) AcpIndexType.RefPwr ) {
					int inx = AcpFindBand( table, 0 );
					if ( inx >= 0 ) {
						return AcpPower( table, inx );
					}
				}
				else if ( index0 == (int) AcpIndexType.RefBw ) {
					int inx = AcpFindBand( table, 0 );
					if ( inx >= 0 ) {
						return AcpBw( table, inx );
					}
				}
			}
			catch {}
			return double.NaN;
		}

		/// <summary>
		/// Resolves the name to an index through TableNames; an unknown name returns NaN.
		/// </summary>
		public double TableValueAt( string name )
		{
			int inx = TableIndex( name );
			if ( inx < 0 )
				return double.NaN;
			return TableValueAt( inx );
		}

		/// <summary>
		/// Reads one entry of the current table layout. The state's DefaultSetOnGet flag is turned
		/// off for the lookups and the caller's setting is restored afterwards. For summary
		/// entries, SummaryValueIdxs maps the position to the stored index when it is present and
		/// long enough; otherwise index + 1 is used. OBW entries read ObwKeys. Combined tables pass
		/// positions past the five OBW keys to the ACP decoder, so position 6 becomes ACP index 1,
		/// the reference power. DataState must not be null.
		/// </summary>
		public double TableValueAt( int index0 )
		{
			if ( index0 < 0 )
				return double.NaN;

			IState state = DataState;
			double value = double.NaN;

			bool setOnGet = state.DefaultSetOnGet;
			state.DefaultSetOnGet = false;

			switch ( TableType )
			{
			case TableType.Summary:
				{
					int actualIndex = index0 + 1;
					try {
						Array summaryIdxs = state.get_ItemArrayRef("SummaryValueIdxs") as Array;
						if ( summaryIdxs != null && index0 < summaryIdxs.Length ) {
							actualIndex = int.Parse( summaryIdxs.GetValue(index0).ToString() );
						}
					} catch { }
					string iString = MeasUtil.KeyIndex( "SummaryValue", actualIndex );
					value = state.get_DblItem(iString, double.NaN);

					break;
				}
			case TableType.Obw:
				if ( index0 < ObwKeys.Length ) {
					value = state.get_DblItem(ObwKeys[index0], double.NaN);
				}
				break;
			case TableType.Obw_Acp:
				if ( index0 < ObwKeys.Length ) {
					value = state.get_DblItem(ObwKeys[index0], double.NaN);
				} else {
					value = AcpTableValueAt( index0 - ObwKeys.Length );
				}
				break;
			case TableType.Acp:
				value = AcpTableValueAt( index0 );
				break;
			}
			state.DefaultSetOnGet = setOnGet;
			return value;
		}

		/// <summary>
		/// Routes entries the same way as TableValueAt but returns text. Summary entries give the
		/// stored item as it is, and other layouts give the number's ToString. A missing item or an
		/// unknown layout gives an empty string.
		/// </summary>
		public string TableValueStrAt( int index0 )
		{
			if ( index0 < 0 )
				return "";

			IState state = DataState;
			Object value = null;

			bool setOnGet = state.DefaultSetOnGet;
			state.DefaultSetOnGet = false;

			switch ( TableType )
			{
			case TableType.Summary:
				{
					int actualIndex = index0 + 1;
					try {
						Array summaryIdxs = state.get_ItemArrayRef("SummaryValueIdxs") as Array;
						if ( summaryIdxs != null && index0 < summaryIdxs.Length ) {
							actualIndex = int.Parse( summaryIdxs.GetValue(index0).ToString() );
						}
					} catch { }
					string iString = MeasUtil.KeyIndex( "SummaryValue", actualIndex );
					if ( state.Exists(  iString ) ) {
						value = state.get_Item(iString);
					}
					break;
				}
			case TableType.Obw:
				if ( index0 < ObwKeys.Length ) {
					value = state.get_DblItem(ObwKeys[index0], double.NaN);
				}
				break;
			case TableType.Obw_Acp:
				if ( index0 < ObwKeys.Length ) {
					value = state.get_DblItem(ObwKeys[index0], double.NaN);
				} else {
					value = AcpTableValueAt( index0 - ObwKeys.Length );
				}
				break;
			case TableType.Acp:
				value = AcpTableValueAt( index0 );
				break;
			}

			state.DefaultSetOnGet = setOnGet;

			if ( value == null )
				return "";
			return value.ToString();
		}

		/// <summary>
		/// Returns one value per table name; with no names it returns a single NaN instead of an
		/// empty array.
		/// </summary>
		public double[] TableValues
		{
			get
			{
				string[] names = TableNames;
				if ( names == null ) return new double [] {double.NaN};

				double[] values = new double [names.Length];
				for ( int i = 0; i < names.Length; i++ ) {
					values [i] = TableValueAt( i );
				}
				return values;
			}
		}

		/// <summary>
		/// Returns one string per table name; with no names it returns a single empty string.
		/// </summary>
		public string[] TableValuesStr
		{
			get
			{
				string[] names = TableNames;
				if ( names == null ) return new string [] {""};

				string[] values = new string [names.Length];
				for ( int i = 0; i < names.Length; i++ ) {
					values [i] = TableValueStrAt( i );
				}
				return values;
			}
		}

		/// <summary>
		/// State keys for the OBW values. They have the same order and count as ObwNames and
		/// ObwUnits, and TableValueAt relies on that alignment.
		/// </summary>
		protected static string[] ObwKeys = new string[] {
			"Obw",
			"ObwUpperF",
			"ObwLowerF",
			"ObwCentroid",
			"ObwOffset"
		};

		protected static readonly string[] ObwNames = new string[] {
			"Obw",
			"ObwUpper",
			"ObwLower",
			"Centroid",
			"Offset"
		};

		protected static readonly string[] ObwUnits = new string[] {
			UNIT_HZ,
			UNIT_HZ,
			UNIT_HZ,
			UNIT_HZ,
			UNIT_HZ
		};

		protected static readonly string[] AcpNames = new string[] {
			"RefBw",
			"RefPwr",
			"Offset",
			"Bw",
			"LowPwr",
			"HiPwr"
		};

		/// <summary>
		/// One unit per AcpNames entry; AcpStrings expands these without adding digits.
		/// </summary>
		protected static readonly string[] AcpUnits = new string[] {
			UNIT_HZ,
			"Vrms^2",
			UNIT_HZ,
			UNIT_HZ,
			"Vrms^2",
			"Vrms^2"
		};
				
		#region Trace Save and Recall

		protected static readonly string DebugKey = "TraceView";

		/// <summary>
		/// Writes the view's current scale and format settings into the state under KeyTrc keys.
		/// With an empty trace string the keys take the "T_" form, such as "T_YTop". YRefTrackRange
		/// is written only when isScaleOnly is false.
		/// </summary>
		private void SaveTo(IState state, string sTrc, bool isScaleOnly)
		{
			state.set_Item(KeyTrc(  "XScaleAuto", sTrc), XScaleAuto);
			state.set_Item(KeyTrc(  "XLog", sTrc), XLog);
			state.set_Item(KeyTrc(  "XLeft", sTrc), XLeft);
			state.set_Item(KeyTrc(  "XRight", sTrc), XRight);
			state.set_Item(KeyTrc(  "PhsOffset", sTrc), PhaseOffset);
			state.set_Item(KeyTrc(  "UnwrapRef", sTrc), UnwrapRef);
			state.set_Item(KeyTrc(  "YRefPos", sTrc), YRefPosition);
			state.set_Item(KeyTrc(  "YRefVisible", sTrc), YRefVisible);
			state.set_Item(KeyTrc(  "YTop", sTrc), YTop);
			state.set_Item(KeyTrc(  "YBottom", sTrc), YBottom);
			state.set_Item(KeyTrc(  "VectXCtr", sTrc), VectorXCenter);
			// YRefTrackRange: we can never re-do this on Recall, due to the other data-lookback
			// operations that come along with the recall (units, etc). If we want to restore it,
			// we'll have to save the values so that we can later recompute -- as is with the
			// XRange display scale, which is also recomputed on recall.
			if ( !isScaleOnly ) {
				state.set_Item(KeyTrc(  "YRefTrackRange", sTrc), YRefTrackRange);
			}
			state.set_Item(KeyTrc(  "YCoordinate", sTrc), YCoordinate);
			state.set_Item(KeyTrc(  "YUnit", sTrc), YUnit);
			state.set_Item(KeyTrc(  "Aperture", sTrc), Aperture);
			state.set_Item(KeyTrc(  "TrigRefLineVis", sTrc), TriggerRefLine);
			state.set_Item(KeyTrc(  "XEyeLength", sTrc), XEyeLength);
			state.set_Item(KeyTrc(  "DemodTblFormat", sTrc), DemodTblFormat);
			state.set_Item(KeyTrc(  "DemodSymbolShape", sTrc), DemodSymbolShape);
			state.set_Item(KeyTrc(  "DemodStateShape", sTrc), DemodStateShape);
			state.set_Item(KeyTrc(  "DemodStateSize", sTrc), DemodStateSize);
			state.set_Item(KeyTrc(  "DemodTimeUnit", sTrc), DemodTimeUnit);
			state.set_Item(KeyTrc(  "DemodFreqUnit", sTrc), DemodFreqUnit);
			state.set_Item(KeyTrc(  "DemodCodeOrder", sTrc), DemodCodeOrder);
		}

		/// <summary>
		/// Copies every key that starts with the prefix and is longer than it into the measurement
		/// state under this trace's key. For trace 2, prefix "T_" and key "T_YTop" become
		/// "Trace2.YTop". isChg is set when at least one key is copied and is never cleared here.
		/// </summary>
		private void RecallKeysFrom( string prefix, IState state, string[] keys, ref bool isChg )
		{
			int inx = prefix.Length;
			foreach ( string src in keys ) {
				if ( src.StartsWith( prefix ) && src.Length > inx ) {
					string dst = src.Substring( inx );
					_meas.Measurement.State.set_Item(Key(dst), state.get_Item(src));
					TracePrint( System.Diagnostics.TraceLevel.Verbose, "RecallFrom {0} = {1}", dst, state.get_Item(src) );
					isChg = true;
				}
			}
		}
		private void RecallReference()
		{
			// The general idea behind this routine is that we are probably recalling old
			// recall files that have YScaleAuto = true, meaning that they were saved when
			// the YRefPos parameter was unimplemented. Therefore the YRefLevel value may have been changed
			// during YScaleAuto actions to display the recalled data, but we did not save that recalled
			// YRefPos value in the file. Therefore we cannot be certain what the intended state of YRefPos
			// is in this recalled file.
			//
			// So we use the YTop and YBottom to recompute the record we did not save.
			double top = _meas.Measurement.State.get_DblItem(Key( "YTop" ), 0);
			double bottom = _meas.Measurement.State.get_DblItem(Key( "YBottom" ), 0);
			double refPos = _meas.Measurement.State.get_DblItem(Key( "YRefPos" ), 0);
			YCoordinateType coord = (YCoordinateType) _meas.Measurement.State.get_ShrtItem(Key( "YCoordinate" ), -1);
			// When both recalled bounds are 0, there is no recalled scale to work from, so nothing
			// is recomputed.
			if ( (top == 0 && bottom == 0) )
				return;
			// The recalled coordinate, not the current one, decides log versus linear. A log scale
			// gets a log ratio and a linear scale gets a per-division value.
			bool isYLog = IsYLogFor( coord );
			double newRefLvl = YRefLevelCalc(top, bottom, isYLog, refPos);
			(StateIndex(NameStringTrace.YRefPos) as IDoubleParameter).Value = refPos;
			(StateIndex(NameStringTrace.YRefLevel) as IDoubleParameter).Value = newRefLvl;
			if ( isYLog ) {
				(StateIndex(NameStringTrace.YLogRatio) as IDoubleParameter).Value = YLogRatioCalc(top, bottom, isYLog);
			}
			else {
				(StateIndex(NameStringTrace.YPerDiv) as IDoubleParameter).Value = YPerDivCalc(top, bottom, isYLog);
			}
		}

		/// <summary>
		/// Runs only for a VsaMeasurementBase and inside a single change group. New "T_" keys are
		/// copied first and old "Trace." keys second, so an old key overwrites a new one with the
		/// same suffix. Spectrogram settings follow, and the reference level is rebuilt only if
		/// something was recalled. Returns false when the state has no string keys.
		/// </summary>
		private bool RecallFrom(IState state)
		{
			string[] keys = state.Keys() as string[];
			if ( keys == null )
				return false;

			bool isChange = false;

			if ( _meas is VsaMeasurementBase ) {
				VsaMeasurementBase measBase = _meas as VsaMeasurementBase;
				using ( measBase.NewChangeGroup( true ) ) {
					RecallKeysFrom( KeyTrc( "", "" ), state, keys, ref isChange );
					RecallKeysFrom( KeyTrcOld( "", "" ), state, keys, ref isChange );
					if ( Spectrogram.RecallFrom( state ) )
						isChange = true;
					// Recall the reference level based on our current top and bottom values
					if ( isChange )
						RecallReference();
				}
			}
			return isChange;
		}

		/// <summary>
		/// Prepares a copied state for export. It drops the step's internal keys, and drops
		/// S_TimeSec unless the spectrogram is visible. It then adds the scale-only view settings
		/// under "T_" keys and the spectrogram settings, which RecallFrom reads back later.
		/// </summary>
		private void RemoveInternalKeys( VsaState state )
		{
			string[] keys = _step.InternalKeys as string[];
			if ( keys != null ) {
				foreach ( string key in keys ) {
					state.Remove( key );
				}
			}
			if ( !Spectrogram.IsVisible )
				state.Remove( "S_TimeSec" );
			SaveTo( state, "", true );
			Spectrogram.SaveTo(state, "");
		}

		/// <summary>
		/// Throws ArgumentException before doing anything else when the format is unknown or the
		/// trace has no data. A running measurement is stopped for the write and restarted in
		/// finally. The state is copied into a new object, stripped, and converted to external
		/// keys. With the spectrogram hidden the data is copied too, including alternate points;
		/// with the spectrogram visible the live vector is written. A failed write deletes the
		/// partial file and rethrows.
		/// </summary>
		public void SaveFile( string fileName, string format = "", bool doSaveHeader = true )
		{
			FileDataAccess access = _meas.FileData.AccessFile( fileName, format, VsaFileCanDo.Write );
			if ( access == null ) {
				throw new System.ArgumentException( "Unknown file format." );
			}
			if ( !IsDataValid ) {
				throw new System.ArgumentException( "The trace does not contain any data." );
			}
			bool isMeasUnified = false;
			if ( _meas is VsaMeasurementBase )
				isMeasUnified = true;
			bool isRunning = false;
			if ( isMeasUnified )
				isRunning = _meas.Measurement.IsRunning;
			if ( isRunning ) {
				_meas.Measurement.Stop();
			}
			TallalorVsaAssetsLib.IFileData driver = access.Driver;
			driver.AppVersion = MySystem.VsaAppVersion;
			try {
				// An exception from setting Header is ignored, and the file is written without
				// that setting.
				driver.Header = doSaveHeader;
			} catch { }

			IDataVector dataSave = DataVector;
			TallalorVsaDataLib.VsaState state;
			using ( new ComUtil.Context() ) {
				state = new TallalorVsaDataLib.VsaStateClass();
				DataState.CopyTo( state );
				RemoveInternalKeys( state );
				StateUtil.ToExternalKeys( state );
			}

			if ( !Spectrogram.IsVisible ) {
				TallalorVsaDataLib.VsaDataVector dataVector;
				using ( new ComUtil.Context() ) {
					dataVector = new TallalorVsaDataLib.VsaDataVectorClass();
					dataSave.CopyTo( dataVector );
					if ( dataSave.AltPoints > 0 )
						dataSave.AltCopyTo( dataVector );	// CopyTo does not copy alt points
					dataSave = dataVector;
				}
			}
			try {
				driver.Write( fileName, dataSave, state );
			}
			catch {
				System.IO.File.Delete(fileName);
				throw;
			}
			finally {
				access.ReleaseDriver( ref driver );
				if ( isRunning ) {
					_meas.Measurement.Run( false );
				}
			}
		}

		/// <summary>
		/// Creates a data vector object through its registered COM ProgID. Returns null when the
		/// type is not registered or creation fails.
		/// </summary>
		private TallalorVsaDataLib.VsaDataVector NewDataVector
		{
			get
			{
				Type type;
				using ( new ComUtil.Context() ) {
					type = Type.GetTypeFromProgID( "TallalorVsa.DataVector" );
					if ( type == null )
						return null;
					try {
						object obj = Activator.CreateInstance( type );
						TallalorVsaDataLib.VsaDataVector head = obj as TallalorVsaDataLib.VsaDataVector;
						return head;
					} catch { };
					return null;
				}
			}
		}

		/// <summary>
		/// Makes an exportable copy of a data vector. With a visible spectrogram, all scans are
		/// copied: space for every scan is allocated first, and if that allocation throws, it is
		/// retried with a single scan, so a large history can shrink to one scan. Each scan is
		/// pushed and filled in order, and the last one is made current. Otherwise a plain copy is
		/// made. The state is then copied and stripped as in RemoveInternalKeys.
		/// </summary>
		private TallalorVsaDataLib.VsaDataVector StripInternalKeys( TallalorVsaDataLib.IDataVector src )
		{
			TallalorVsaDataLib.IMultiVector srcMulti = src as TallalorVsaDataLib.IMultiVector;
			TallalorVsaDataLib.IState srcState = src as TallalorVsaDataLib.IState;
			TallalorVsaDataLib.VsaDataVector dst = NewDataVector;
			TallalorVsaDataLib.IMultiVector dstMulti = dst as TallalorVsaDataLib.IMultiVector;
			TallalorVsaDataLib.IState dstState = dst as TallalorVsaDataLib.IState;


			int numScans = srcMulti.Scans;
			if ( Spectrogram.IsVisible && numScans > 0 ) {
				bool isMemoryException = false;

				do {
					if ( isMemoryException ) {
						numScans = 1;
					}
					isMemoryException = false;
					dstMulti.AllocScans = numScans;	// Allocate all the space we need first - so that we don't run out of extend room due to dataSave.CopyFrom
					try {
						dst.DataAllocate (src.DataType, src.Points, src.Complex);
					} catch {
						isMemoryException = true;
					}
				} while ( numScans > 1 & isMemoryException );
				for ( int i = 0; i < numScans; i++ ) {
					dstMulti.PushScan();
					dst.DataCopy = srcMulti.get_DataAtScan( i );
				}
				dstMulti.Scan = numScans - 1;
			} else
				src.CopyTo( dst );

			srcState.CopyTo( dstState as TallalorVsaDataLib.VsaState );	//Caution: TallalorVsaState.dll is required to be registered !!
			RemoveInternalKeys( dstState as TallalorVsaDataLib.VsaState );
			return dst;
		}

		/// <summary>
		/// Uses the same stop, copy and restart pattern as SaveFile, but changes the run state only
		/// when connected. The register receives the stripped copy, not the live vector. iReg
		/// indexes DataRegisters directly.
		/// </summary>
		public void CopyToDataRegister( int iReg )
		{
			if ( !IsDataValid )
			{
				throw new System.ArgumentException( "The trace does not contain any data." );
			}
			bool isRunning = false;
			if ( _isConnectedWithMeas ) {
				isRunning = _meas.Measurement.IsRunning;
				if ( isRunning ) {
					_meas.Measurement.Stop();
				}
			}
			try {
				_meas.DataRegisters[iReg].Data = (AgtVsaDataLib.VsaDataVector)StripInternalKeys( DataVector );
			} finally {
				if ( _isConnectedWithMeas && isRunning ) {
					_meas.Measurement.Run( false );
				}
			}
		}
		#endregion

		#region Trace Data

		/// <summary>
		/// The guard flag stops a data-name change that raises another ValueChanged from looping
		/// back. Exceptions from the assignment are swallowed.
		/// </summary>
		private void DataName_ValueChanged( object sender, System.EventArgs e )
		{
			if ( _isDataNameChanging )
				return;
			_isDataNameChanging = true;
			try {
				DataName = (sender as IStringParameter).Value;
			} catch( System.Exception ex ) {
				ex.ToString();
			} finally {
				_isDataNameChanging = false;
			}
		}

		/// <summary>
		/// Each ValueChanged handler from here on follows one pattern: check CanValueChange, then
		/// copy the parameter's value into the matching view property. The restore methods also
		/// call them directly, with null event args, to replay parameter values.
		/// </summary>
		private void TrigRefVisible_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			TriggerRefLine = (sender as IBooleanParameter).Value;
		}

		private void VectXCtr_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			VectorXCenter = (double) (sender as IDoubleParameter).Value;
		}

		private void XCenterFreq_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			IEnumParameter param = sender as IEnumParameter;
			// Only CenterSpan turns center-frequency annotation on; every other annotation type
			// turns it off.
			XCenterFreq = (FreqAnnotationType)param.Value == FreqAnnotationType.CenterSpan;
		}

		private void XLeft_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			XLeft = (sender as IDoubleParameter).Value;
		}

		private void XLog_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			XLog = (sender as IBooleanParameter).Value;
		}

		private void XRefPos_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			XRefPosition = (XReferencePos) (sender as IEnumParameter).Value;
		}

		private void XRight_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			XRight = (sender as IDoubleParameter).Value;
		}

		private void XScaleAuto_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			XScaleAuto = (sender as IBooleanParameter).Value;
		}

		private void YCoordinate_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			YCoordinate = (YCoordinateType) (sender as IEnumParameter).Value;
		}

		private void PhsOffset_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			PhaseOffset = (sender as IDoubleParameter).Value;
		}

		private void UnwrapRef_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			UnwrapRef = (sender as IDoubleParameter).Value;
		}

		private void Aperture_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			Aperture = (sender as IDoubleParameter).Value;
		}

		private void YLogRatio_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			YLogRatio = (sender as IDoubleParameter).Value;
		}

		private void YPerDiv_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			YPerDiv = (sender as IDoubleParameter).Value;
		}

		private void YRefLevel_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			YRefLevel = (sender as IDoubleParameter).Value;
		}

		private void YRefPos_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			YRefPosition = (sender as IDoubleParameter).Value;
		}

		private void YRefTrackRange_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;	
			YRefTrackRange = (sender as IBooleanParameter).Value;
		}

		private void YRefVisible_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			YRefVisible = (sender as IBooleanParameter).Value;
		}

		private void YUnit_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			YUnit = (YUnitType) (sender as IEnumParameter).Value;
		}

		private void DemodCodeOrder_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			DemodCodeOrder = (CodeOrder) (sender as IEnumParameter).Value;
		}

		private void DemodFreqUnit_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			DemodFreqUnit = (FrequencyUnit) (sender as IEnumParameter).Value;
		}

		private void DemodStateShape_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			DemodStateShape = (StateShape) (sender as IEnumParameter).Value;
		}

		private void DemodStateSize_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			DemodStateSize = (sender as IDoubleParameter).Value;
		}

		private void DemodSymbolShape_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			DemodSymbolShape = (SymbolShape) (sender as IEnumParameter).Value;
		}
		private void DemodTblFormat_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			DemodTblFormat = (TableFormat) (sender as IEnumParameter).Value;
		}

		private void DemodTimeUnit_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			DemodTimeUnit = (TimeUnit) (sender as IEnumParameter).Value;
		}

		private void XEyeLength_ValueChanged( object sender, System.EventArgs e )
		{
			if ( !CanValueChange )
				return;
			XEyeLength = (sender as IDoubleParameter).Value;
		}

		/// <summary>
		/// Graticule and annotation changes skip CanValueChange, so they apply even during a
		/// refresh or a change group. The annotation handler then calls the ResizeFonts hook.
		/// </summary>
		private void GraticuleState_ValueChanged( object sender, System.EventArgs e )
		{
			IsGraticule = (sender as IBooleanParameter).Value;
		}

		private void SystemAnnotations_ValueChanged( object sender, System.EventArgs e )
		{
			_isSystemAnnotations = (sender as IBooleanParameter).Value;
			ResizeFonts();
		}

		public virtual void UpdateTraceViewStatesOnConnected()
		{ }

		/// <summary>
		/// Gate for the parameter handlers. A refresh always blocks changes. When connected,
		/// booting also blocks them. A non-forced change group blocks them too, while setting
		/// _isValueChange so that RestoreIfValueChange can replay the parameters later.
		/// </summary>
		private bool CanValueChange
		{
			get
			{
				if ( _isConnectedWithMeas ) {
					if ( _isRefreshing ) {
						return false;
					}
					if ( _meas.IsBooting ) {
						return false;
					}
					if ( _meas.IsChangeGroup && _meas.IsForceChange == false ) {
						_isValueChange = true;
						return false;
					}
				} else {
					if ( _isRefreshing ) {
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Packs the channels as 0x00BBGGRR with red in the low byte. Red (255, 0, 0) gives 0xFF
		/// and blue (0, 0, 255) gives 0xFF0000.
		/// </summary>
		private uint UintFromRGB ( byte r, byte g, byte b )
		{
			return (r) | (uint) ((g) << 8) | (uint) ((b) << 16);
		}

		protected uint UintFromColor ( System.Drawing.Color color )
		{
			return UintFromRGB (color.R, color.G, color.B);
		}
		
		protected TallalorVsaDisplayLib.DsTxt_Type FilterTextType ( TallalorVsaDisplayLib.DsTxt_Type eText )
		{
			return eText;
		}


		/// <summary>
		/// Posts the state's TrcLedReason text as an advisory. When there is no reason, it posts a
		/// fallback message naming the one-based trace number.
		/// </summary>
		public void DisplayIndicatorReason()
		{
			IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
			string tblVal = (string) RawDataInfo("TrcLedReason");
			if (tblVal == null) {
				ms.PostAdvisoryMsg (string.Format ("No trace indicator present on trace {0}", _index1));
				return;
			}
			ms.PostAdvisoryMsg (tblVal);
		}

		#endregion

		#region State Cache
		public int ColorSelectedMarkerArgb 
		{ 
			get { return _colorSelectedMarkerArgb; }
		}

		public int ColorInactiveMarkerArgb 
		{ 
			get { return _colorInactiveMarkerArgb; }
		}
		
		public virtual void DebugPrint( string indent )
		{ }
		/// <summary>
		/// Measurement-state key for this trace; trace 1 with "YTop" gives "Trace1.YTop".
		/// </summary>
		private string Key( string value )
		{
			return "Trace" + _index1 + "." + value;
		}

		/// <summary>
		/// Keys written into saved states. An empty trace string gives "T_" + value; otherwise the
		/// key is "Trace" + trace + "." + value.
		/// </summary>
		private string KeyTrc( string value, string sTrc )
		{
			return (sTrc.Length == 0) ? "T_" + value : "Trace" + sTrc + "." + value;
		}

		/// <summary>
		/// Older key layout, always "Trace" + trace + "." + value. With empty strings it yields the
		/// prefix "Trace.", which RecallFrom also accepts.
		/// </summary>
		private string KeyTrcOld( string value, string sTrc )
		{
			return "Trace" + sTrc + "." + value;
		}

		private string KeyTrc( string value )
		{
			return TraceStateFactory.KeyTrc(value, _index1, _nameStringPrefix );
		}
		/// <summary>
		/// Looks up a parameter by the factory key that includes this view's prefix. StateIndex
		/// instead passes the prefixed name and the trace number to MeasUtil.StateIndex1.
		/// </summary>
		private IParameter State( string value )
		{
			return _meas.DataDictionary[KeyTrc( value )] as IParameter;
		}
		public IParameter StateIndex( string value )
		{
			return MeasUtil.StateIndex1( _meas.DataDictionary, _nameStringPrefix + value, _index1 );
		}
		#endregion

		#region Connect/Disconnect/Update
		/// <summary>
		/// Init events before traces are connected to a measurement
		/// </summary>
		protected void InitializeEvents()
		{
			// On a repeated call the lifetime subscriptions are skipped, but ConnectControlEvents
			// is called again.
			InitializeLifeTimeEvents();
			ConnectControlEvents();
		}

		/// <summary>
		/// Init only life time events before trace is connected with measurement
		/// </summary>
		public void InitializeLifeTimeEvents()
		{
			if ( _eventsInitiated )
				return;
			_eventsInitiated = true;
			// DataName is looked up through State, the factory key; every other trace parameter
			// here goes through StateIndex.
			State(NameStringTrace.DataName).ValueChanged += DataName_ValueChanged;
	
			StateIndex(NameStringTrace.YCoordinate).ValueChanged += YCoordinate_ValueChanged;
			StateIndex(NameStringTrace.PhsOffset).ValueChanged += PhsOffset_ValueChanged;
			StateIndex(NameStringTrace.UnwrapRef).ValueChanged += UnwrapRef_ValueChanged;
			StateIndex(NameStringTrace.Aperture).ValueChanged += Aperture_ValueChanged;
			StateIndex(NameStringTrace.YRefPos).ValueChanged += YRefPos_ValueChanged;
			StateIndex(NameStringTrace.YRefLevel).ValueChanged += YRefLevel_ValueChanged;
			StateIndex(NameStringTrace.YPerDiv).ValueChanged += YPerDiv_ValueChanged;
			StateIndex(NameStringTrace.YLogRatio).ValueChanged += YLogRatio_ValueChanged;
			StateIndex(NameStringTrace.YUnit).ValueChanged += YUnit_ValueChanged;
			StateIndex(NameStringTrace.YRefVisible).ValueChanged += YRefVisible_ValueChanged;
			StateIndex(NameStringTrace.VectXCtr).ValueChanged += VectXCtr_ValueChanged;
			StateIndex(NameStringTrace.YRefTrackRange).ValueChanged += YRefTrackRange_ValueChanged;
			StateIndex(NameStringTrace.DemodCodeOrder).ValueChanged += DemodCodeOrder_ValueChanged;
			StateIndex(NameStringTrace.DemodFreqUnit).ValueChanged += DemodFreqUnit_ValueChanged;
			StateIndex(NameStringTrace.DemodStateShape).ValueChanged += DemodStateShape_ValueChanged;
			StateIndex(NameStringTrace.DemodStateSize).ValueChanged += DemodStateSize_ValueChanged;
			StateIndex(NameStringTrace.DemodSymbolShape).ValueChanged += DemodSymbolShape_ValueChanged;
			StateIndex(NameStringTrace.DemodTblFormat).ValueChanged += DemodTblFormat_ValueChanged;
			StateIndex(NameStringTrace.DemodTimeUnit).ValueChanged += DemodTimeUnit_ValueChanged;
			StateIndex(NameStringTrace.XEyeLength).ValueChanged += XEyeLength_ValueChanged;
			StateIndex(NameStringTrace.XScaleAuto).ValueChanged += XScaleAuto_ValueChanged;
			StateIndex(NameStringTrace.XLeft).ValueChanged += XLeft_ValueChanged;
			StateIndex(NameStringTrace.XRight).ValueChanged += XRight_ValueChanged;

			StateIndex(NameStringTrace.XLog).ValueChanged += XLog_ValueChanged;
			StateIndex(NameStringTrace.XRefPos).ValueChanged += XRefPos_ValueChanged;

			// XLeft and XRight also listen to DataTouched, so their handlers run on that event as
			// well as on a changed value.
			StateIndex(NameStringTrace.XLeft).DataTouched += XLeft_ValueChanged;
			StateIndex(NameStringTrace.XRight).DataTouched += XRight_ValueChanged;

			(_meas.DataDictionary[NameStringMeas.XCenterFreq] as IParameter).ValueChanged += XCenterFreq_ValueChanged;

			StateIndex(NameStringTrace.TrigRefLineVis).ValueChanged += TrigRefVisible_ValueChanged;

			(_meas.DataDictionary["GraticuleState"] as IBooleanParameter).ValueChanged += GraticuleState_ValueChanged;
			(_meas.DataDictionary["SystemAnnotations"] as IBooleanParameter).ValueChanged += SystemAnnotations_ValueChanged;
		}


		// DISCONNECT ---------------------------------------------------
		virtual protected void DisconnectEvents()
		{
			// Mirrors InitializeLifeTimeEvents and also disconnects the control events, which
			// InitializeLifeTimeEvents does not connect. The flag is cleared first, so a later
			// InitializeLifeTimeEvents subscribes again.
			if ( !_eventsInitiated )
				return;

			_eventsInitiated = false;
			State(NameStringTrace.DataName).ValueChanged -= DataName_ValueChanged;
	
			StateIndex(NameStringTrace.YCoordinate).ValueChanged -= YCoordinate_ValueChanged;
			StateIndex(NameStringTrace.PhsOffset).ValueChanged -= PhsOffset_ValueChanged;
			StateIndex(NameStringTrace.UnwrapRef).ValueChanged -= UnwrapRef_ValueChanged;
			StateIndex(NameStringTrace.Aperture).ValueChanged -= Aperture_ValueChanged;
			StateIndex(NameStringTrace.YRefPos).ValueChanged -= YRefPos_ValueChanged;
			StateIndex(NameStringTrace.YRefLevel).ValueChanged -= YRefLevel_ValueChanged;
			StateIndex(NameStringTrace.YPerDiv).ValueChanged -= YPerDiv_ValueChanged;
			StateIndex(NameStringTrace.YLogRatio).ValueChanged -= YLogRatio_ValueChanged;
			StateIndex(NameStringTrace.YUnit).ValueChanged -= YUnit_ValueChanged;
			StateIndex(NameStringTrace.YRefVisible).ValueChanged -= YRefVisible_ValueChanged;
			StateIndex(NameStringTrace.VectXCtr).ValueChanged -= VectXCtr_ValueChanged;
			StateIndex(NameStringTrace.YRefTrackRange).ValueChanged -= YRefTrackRange_ValueChanged;
			StateIndex(NameStringTrace.DemodCodeOrder).ValueChanged -= DemodCodeOrder_ValueChanged;
			StateIndex(NameStringTrace.DemodFreqUnit).ValueChanged -= DemodFreqUnit_ValueChanged;
			StateIndex(NameStringTrace.DemodStateShape).ValueChanged -= DemodStateShape_ValueChanged;
			StateIndex(NameStringTrace.DemodStateSize).ValueChanged -= DemodStateSize_ValueChanged;
			StateIndex(NameStringTrace.DemodSymbolShape).ValueChanged -= DemodSymbolShape_ValueChanged;
			StateIndex(NameStringTrace.DemodTblFormat).ValueChanged -= DemodTblFormat_ValueChanged;
			StateIndex(NameStringTrace.DemodTimeUnit).ValueChanged -= DemodTimeUnit_ValueChanged;
			StateIndex(NameStringTrace.XEyeLength).ValueChanged -= XEyeLength_ValueChanged;
			StateIndex(NameStringTrace.XScaleAuto).ValueChanged -= XScaleAuto_ValueChanged;
			StateIndex(NameStringTrace.XLeft).ValueChanged -= XLeft_ValueChanged;
			StateIndex(NameStringTrace.XRight).ValueChanged -= XRight_ValueChanged;
			StateIndex(NameStringTrace.XLog).ValueChanged -= XLog_ValueChanged;
			StateIndex(NameStringTrace.XRefPos).ValueChanged -= XRefPos_ValueChanged;

			StateIndex(NameStringTrace.XLeft).DataTouched -= XLeft_ValueChanged;
			StateIndex(NameStringTrace.XRight).DataTouched -= XRight_ValueChanged;

			(_meas.DataDictionary[NameStringMeas.XCenterFreq] as IParameter).ValueChanged -= XCenterFreq_ValueChanged;

			DisconnectControlEvents();

			StateIndex(NameStringTrace.TrigRefLineVis).ValueChanged -= TrigRefVisible_ValueChanged;

			(_meas.DataDictionary["GraticuleState"] as IBooleanParameter).ValueChanged -= GraticuleState_ValueChanged;
			(_meas.DataDictionary["SystemAnnotations"] as IBooleanParameter).ValueChanged -= SystemAnnotations_ValueChanged;
		}

		public bool IsChanged
		{
			get { return _isChanged; }
			set { _isChanged = value; }
		}

		#endregion

		public bool IsValueChange
		{
			get { return _isValueChange; }
		}

		/// <summary>
		/// Replays the parameters only if a handler was blocked by a change group since the last
		/// restore.
		/// </summary>
		public void RestoreIfValueChange()
		{
			if ( _isValueChange == false )
				return;
			Restore();
		}

		/// <summary>
		/// The order matters. Parameters are snapshotted and replayed, the measurement updates, and
		/// then the snapshot is written back and the scale refreshed. Whatever the update does to
		/// the parameters, the snapshot values are restored afterwards.
		/// </summary>
		public void Restore()
		{
			RestoreBeforeUpdate();
			if ( _meas.Measurement != null ) {
				_meas.Measurement.UpdateMeas();
			}
			RestoreAfterUpdate();
		}

		/// <summary>
		/// Clears the deferred flag and the display tracking, then snapshots the parameters into
		/// the _rcl fields. The stored coordinate decides whether the log ratio or the per-division
		/// value is saved. The handlers are then replayed to push the parameter values into the
		/// view.
		/// </summary>
		public void RestoreBeforeUpdate()
		{
			_isValueChange = false;
			Custom.DispTrackClear();
			//
			_rclYCoordinate = (YCoordinateType) (StateIndex(NameStringTrace.YCoordinate) as IEnumParameter).Value;
			_rclYRefPosition = (StateIndex(NameStringTrace.YRefPos) as IDoubleParameter).Value;
			_rclYRefPosEnum = (YReferencePos) (StateIndex(NameStringTrace.YRefPosEnum) as IEnumParameter).Value;
			_rclYRefLevel = (StateIndex(NameStringTrace.YRefLevel) as IDoubleParameter).Value;
			if ( IsYLogFor(_rclYCoordinate) ) {
				_rclYLogRatio = (StateIndex(NameStringTrace.YLogRatio) as IDoubleParameter).Value;
			}
			else {
				_rclYPerDiv = (StateIndex(NameStringTrace.YPerDiv) as IDoubleParameter).Value;
			}
			_rclYUnit = (YUnitType) (StateIndex(NameStringTrace.YUnit) as IEnumParameter).Value;
			_rclXScaleAuto = (StateIndex(NameStringTrace.XScaleAuto) as IBooleanParameter).Value;
			_rclXLeft = (StateIndex(NameStringTrace.XLeft) as IDoubleParameter).Value;
			_rclXRight = (StateIndex(NameStringTrace.XRight) as IDoubleParameter).Value;
			_rclXRefPos = (XReferencePos)(StateIndex(NameStringTrace.XRefPos) as IEnumParameter).Value;
			_rclDemodCodeOrder = (CodeOrder) (StateIndex(NameStringTrace.DemodCodeOrder) as IEnumParameter).Value;

			// During a user preset while connected, the trace name is reset to the default instead
			// of replaying the data-name and Y-scale handlers.
			if ( _meas.IsPresetting && _meas.PresetType == Keysight.SA.Data.SaveRecallType.User && _isConnectedWithMeas ) {
				// The normal restore will change the name, but some tests use this level of
				// restore to reset the trace on presets without actually calling preset, and  
				// this causes name corruptions when the preset is called in some tests
				// enough to break test implementions, so we'll go with it.
				Name = DefaultDataName;
			}
			else {
				DataName_ValueChanged( State(NameStringTrace.DataName), null );
	
				// YRefLevel is replayed both before and after the scale step. That way the
				// parameter's level is the last one applied, whatever the per-division or
				// log-ratio setter did.
				YCoordinate_ValueChanged( StateIndex(NameStringTrace.YCoordinate), null );
				YRefPos_ValueChanged( StateIndex(NameStringTrace.YRefPos), null );
				YRefLevel_ValueChanged( StateIndex(NameStringTrace.YRefLevel), null );
				if ( IsYLog )
					YLogRatio_ValueChanged( StateIndex(NameStringTrace.YLogRatio), null );
				else
					YPerDiv_ValueChanged( StateIndex(NameStringTrace.YPerDiv), null );
				YRefLevel_ValueChanged( StateIndex(NameStringTrace.YRefLevel), null );
			}
			YUnit_ValueChanged( StateIndex(NameStringTrace.YUnit), null );

			PhsOffset_ValueChanged( StateIndex(NameStringTrace.PhsOffset), null );
			UnwrapRef_ValueChanged( StateIndex(NameStringTrace.UnwrapRef), null );
			Aperture_ValueChanged( StateIndex(NameStringTrace.Aperture), null );

			YRefTrackRange_ValueChanged( StateIndex(NameStringTrace.YRefTrackRange), null );

			XScaleAuto_ValueChanged( StateIndex(NameStringTrace.XScaleAuto), null );
			// Explicit X limits are replayed only when auto scale is off.
			if ( !(bool) StateIndex(NameStringTrace.XScaleAuto).Value ) {
				XLeft_ValueChanged( StateIndex(NameStringTrace.XLeft), null );
				XRight_ValueChanged( StateIndex(NameStringTrace.XRight), null );
			}
			XLog_ValueChanged( StateIndex(NameStringTrace.XLog), null );
			XRefPos_ValueChanged( StateIndex(NameStringTrace.XRefPos), null );

			XEyeLength_ValueChanged( StateIndex(NameStringTrace.XEyeLength), null );
			DemodTblFormat_ValueChanged( StateIndex(NameStringTrace.DemodTblFormat), null );
			DemodSymbolShape_ValueChanged( StateIndex(NameStringTrace.DemodSymbolShape), null );
			DemodStateShape_ValueChanged( StateIndex(NameStringTrace.DemodStateShape), null );
			DemodStateSize_ValueChanged( StateIndex(NameStringTrace.DemodStateSize), null );
			DemodTimeUnit_ValueChanged( StateIndex(NameStringTrace.DemodTimeUnit), null );
			DemodFreqUnit_ValueChanged( StateIndex(NameStringTrace.DemodFreqUnit), null );
			DemodCodeOrder_ValueChanged( StateIndex(NameStringTrace.DemodCodeOrder), null );
			XCenterFreq_ValueChanged( _meas.DataDictionary[NameStringMeas.XCenterFreq], null );

			Spectrogram.Restore();
		}

		/// <summary>
		/// Splits 0-100 percent into thirds: below 33.33 is Bottom, above 66.67 is Top, and
		/// anything between is Center. So 10 gives Bottom and 50 gives Center.
		/// </summary>
		private YReferencePos YRefPosToEnum( double value )
		{
			const double int13 = 100.0/3.0;
			const double int23 = 2.0 * 100.0/3.0;
			if ( value < int13 )
				return YReferencePos.Bottom;
			if ( value > int23 )
				return YReferencePos.Top;
			return YReferencePos.Center;
		}

		/// <summary>
		/// Skipped while presetting. Otherwise it writes the snapshot back, deriving YRefPosEnum
		/// from the saved position, and replays the handlers so the view matches the parameters.
		/// RefreshTraceScale runs in every case.
		/// </summary>
		public void RestoreAfterUpdate()
		{
			if ( !_meas.IsPresetting )
			{
				// Some restores occur prior to connecting the trace (and measurement!) to a measurement
				// and therefore we don't need (and thus should not have) any host state cache or other
				// measurement dependent behavior here.

				(StateIndex(NameStringTrace.YCoordinate) as IEnumParameter).Value = _rclYCoordinate;
				(StateIndex(NameStringTrace.YRefPos) as IDoubleParameter).Value = _rclYRefPosition;
				(StateIndex(NameStringTrace.YRefPosEnum) as IEnumParameter).Value = YRefPosToEnum(_rclYRefPosition);
				(StateIndex(NameStringTrace.YRefLevel) as IDoubleParameter).Value = _rclYRefLevel;
				if ( IsYLogFor(_rclYCoordinate) ) {
					(StateIndex(NameStringTrace.YLogRatio) as IDoubleParameter).Value = _rclYLogRatio;
				}
				else {
					(StateIndex(NameStringTrace.YPerDiv) as IDoubleParameter).Value = _rclYPerDiv;
				}
				(StateIndex(NameStringTrace.YUnit) as IEnumParameter).Value = _rclYUnit;
				// XLeft and XRight need to be set first so that the unit conversion is done correctly
				(StateIndex(NameStringTrace.XLeft) as IDoubleParameter).Value = _rclXLeft;
				(StateIndex(NameStringTrace.XRight) as IDoubleParameter).Value = _rclXRight;
				(StateIndex(NameStringTrace.XRefPos) as IEnumParameter).Value = _rclXRefPos;
				(StateIndex(NameStringTrace.XScaleAuto) as IBooleanParameter).Value = _rclXScaleAuto;
				(StateIndex(NameStringTrace.DemodCodeOrder) as IEnumParameter).Value = _rclDemodCodeOrder;

				YCoordinate_ValueChanged( StateIndex(NameStringTrace.YCoordinate), null );
				YRefPos_ValueChanged( StateIndex(NameStringTrace.YRefPos), null );
				YRefLevel_ValueChanged( StateIndex(NameStringTrace.YRefLevel), null );
				if ( IsYLog )
					YLogRatio_ValueChanged( StateIndex(NameStringTrace.YLogRatio), null );
				else
					YPerDiv_ValueChanged( StateIndex(NameStringTrace.YPerDiv), null );
				YUnit_ValueChanged( StateIndex(NameStringTrace.YUnit), null );

				XScaleAuto_ValueChanged( StateIndex(NameStringTrace.XScaleAuto), null );
				if ( !(bool) StateIndex(NameStringTrace.XScaleAuto).Value ) {
					XLeft_ValueChanged( StateIndex(NameStringTrace.XLeft), null );
					XRight_ValueChanged( StateIndex(NameStringTrace.XRight), null );
				}
				XRefPos_ValueChanged( StateIndex(NameStringTrace.XRefPos), null );

				DemodCodeOrder_ValueChanged( StateIndex(NameStringTrace.DemodCodeOrder), null );
			}
			RefreshTraceScale();
		}

		/// <summary>
		/// This methods should be called after data is restored and after any changes.
		/// This methods compute and set Top, Bottom, PerDiv and LogRatio values.
		/// </summary>
		virtual public void RefreshTraceScale()
		{
			// Does nothing when there are no traces, or during a restore or recall.
			if ( _meas.Traces == null )
				return;
			if ( _meas.Traces.IsRestoring || _meas.IsRecalling )
				return;

			// Holds the data lock and sets _isRefreshing while the view's values are written to
			// the parameters, so the handlers do not write them back. The previous flag value is
			// restored at the end, which keeps nested refreshes working.
			lock ( DataObject.SyncRoot ) {
				bool isRefreshing = _isRefreshing;
				_isRefreshing = true;
				YCoordinateType coord = YCoordinate;
				if ( _needToRefreshYCoordinate )
					(StateIndex(NameStringTrace.YCoordinate) as IEnumParameter).Value = coord;
				(StateIndex(NameStringTrace.YRefLevel) as IDoubleParameter).Value = YRefLevel;
				if ( IsYLog )
					(StateIndex(NameStringTrace.YLogRatio) as IDoubleParameter).Value = YLogRatio;
				else
					(StateIndex(NameStringTrace.YPerDiv) as IDoubleParameter).Value = YPerDiv;
				double refPos = YRefPosition;
				(StateIndex(NameStringTrace.YRefPos) as IDoubleParameter).Value = refPos;
				(StateIndex(NameStringTrace.YRefPosEnum) as IEnumParameter).Value = YRefPosToEnum(refPos);
				(StateIndex(NameStringTrace.YUnit) as IEnumParameter).Value = YUnit;
				(StateIndex(NameStringTrace.YRefTrackRange) as IBooleanParameter).Value = YRefTrackRange;
				bool curScale = XScaleAuto;
				IBooleanParameter scaleAuto = StateIndex(NameStringTrace.XScaleAuto) as IBooleanParameter;
				XReferencePos curPos = (XReferencePos)(StateIndex(NameStringTrace.XRefPos) as IEnumParameter).Value;
				double curLeft = (StateIndex(NameStringTrace.XLeft) as IDoubleParameter).Value;
				double curRight = (StateIndex(NameStringTrace.XRight) as IDoubleParameter).Value;
				// The X parameters are rewritten only when auto scale, reference position, left or
				// right differ from the view.
				bool isEqalue = curScale == scaleAuto.Value
					&& curPos == XRefPosition
					&& MathUtil.IsDoubleEqual(curLeft, XLeft)
					&& MathUtil.IsDoubleEqual(curRight, XRight);

				// Auto scale is switched off while left and right are written. It is switched back
				// on only when the view's auto scale is on, so the parameter ends up matching the
				// view's setting.
				if ( !isEqalue ) {
					if ( scaleAuto.Value )
						scaleAuto.Value = false;
					(StateIndex(NameStringTrace.XRefPos) as IEnumParameter).Value = XRefPosition;
					(StateIndex(NameStringTrace.XLeft) as IDoubleParameter).Value = XLeft;
					(StateIndex(NameStringTrace.XRight) as IDoubleParameter).Value = XRight;
					if ( curScale )
						scaleAuto.Value = true;
				}
				TracePrint( System.Diagnostics.TraceLevel.Info, "RefreshTraceScale XScaleAuto Update is not needed : {0}",  isEqalue );
				UpdateUnits();
				_isRefreshing = isRefreshing;
			}
		}
		
		/// <summary>
		/// Updates each display suffix only when it has changed. Y level and vector center use the
		/// Y axis unit, per-division uses YPerDivUnit, and the X reference, unwrap reference and
		/// width use the Z unit. Setting the format string to a temporary value and back forces a
		/// redisplay. Per-division and width instead choose two decimals for dB or unitless values
		/// and the A4 format otherwise. Markers of this trace are updated last.
		/// </summary>
		private void UpdateUnits()
		{
			string unit = ConvertUnits( YAxisUnit );
			IDoubleParameter p;
			p = StateIndex(NameStringTrace.YRefLevel) as IDoubleParameter;
			if ( p.FormattedValueSuffix != unit ) {
				p.FormattedValueSuffix = unit;
				// Refresh display in MFWK
				string fmt = p.FormatString;
				p.FormatString = "{0:F1}";
				p.FormatString = fmt;
			}
			p = StateIndex(NameStringTrace.VectXCtr) as IDoubleParameter;
			if ( p.FormattedValueSuffix != unit ) {
				p.FormattedValueSuffix = unit;
				// Refresh display in MFWK
				string fmt = p.FormatString;
				p.FormatString = "{0:F1}";
				p.FormatString = fmt;
			}
			unit = ConvertUnits( YPerDivUnit );
			p = StateIndex(NameStringTrace.YPerDiv) as IDoubleParameter;
			if ( p.FormattedValueSuffix != unit ) {
				p.FormattedValueSuffix = unit;
				p.FormatString = "{0:F1}";
				if ( unit == "" || IsDbUnit( unit ) ) {
					p.FormatString = "{0:F2}";
				}
				else {
					p.FormatString = "{0:A4}";
				}
			}
			unit = ConvertUnits( ZUnit );
			p = StateIndex(NameStringTrace.XRefValue) as IDoubleParameter;
			if ( p.FormattedValueSuffix != unit ) {
				p.FormattedValueSuffix = unit;
				// Refresh display in MFWK
				string fmt = p.FormatString;
				p.FormatString = "{0:F1}";
				p.FormatString = fmt;
			}

			p = StateIndex(NameStringTrace.UnwrapRef) as IDoubleParameter;
			if ( p.FormattedValueSuffix != unit ) {
				p.FormattedValueSuffix = unit;
				// Refresh display in MFWK
				string fmt = p.FormatString;
				p.FormatString = "{0:F1}";
				p.FormatString = fmt;
			}
			p = StateIndex(NameStringTrace.XWidth) as IDoubleParameter;
			if ( p.FormattedValueSuffix != unit ) {
				p.FormattedValueSuffix = unit;
				p.FormatString = "{0:F1}";
				if ( unit == "" || IsDbUnit( unit ) ) {
					p.FormatString = "{0:F2}";
				}
				else {
					p.FormatString = "{0:A4}";
				}
			}
			_meas.Markers.UpdateUnits( _index1 );
		}

		/// <summary>
		/// This method should be called after XLeft and XRight trace parameters are set.
		/// </summary>
		protected void XAxisUnitsChanged()
		{
			// Scale parameters and units are refreshed before the markers of this trace are
			// repositioned.
			RefreshTraceScale();
			_meas.Markers.UpdateMarkerPosition( _index1 );
		}

		/// <summary>
		/// Replaces "^2" with a superscript two and "rtHz" with a root sign, so "V^2/rtHz" becomes
		/// "V²/√Hz".
		/// </summary>
		private string ConvertUnits( string units )
		{
			string cvrsqr = units.Replace( "^2", "²" );
			return cvrsqr.Replace( "rtHz", "√Hz" );
		}

		public string DataNameNoData
		{
			get { return "No Data"; }
		}

		private string[] RawDataNamesMeas
		{
			// When connected, drops every name that contains a space followed by Trc, ignoring
			// case, such as "Spectrum1 Trc2". Names in stand-alone mode are returned unfiltered.
			get
			{
				string[] names;
				if ( _isConnectedWithMeas )
					names = _meas.Measurement.DataNames;
				else
					names = _meas.DataNames;
				if ( names == null )
					return null;

				if ( _isConnectedWithMeas ) {
					System.Collections.ArrayList arr = new System.Collections.ArrayList( names.Length );
					System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex( @"\w* Trc\w?", System.Text.RegularExpressions.RegexOptions.IgnoreCase );

					for ( int i = 0; i < names.Length; i++ ) {
						if ( regEx.IsMatch( names[i] ) == false )
							arr.Add( names[i] );
					}
					return arr.ToArray( typeof( string )) as string[];
				}
				else
					return names;
			}
		}

		public string[] DataNamesMeasCh( string find )
		{
			// For backwards compatibility for now; new code that wants to strip the name pass running true
			return DataNamesMeasCh( find, false );
		}

		public string[] DataNamesMeasCh( string find, bool isStripFind )
		{
			// Filters the measurement's data names by a pattern. A leading ~ switches to
			// exclusion, & separates prefixes, and text after | in the last piece becomes the
			// option; a last piece with no | is replaced by an empty prefix. The option is then
			// forced to "1", so only names ending in 1 survive. With isStripFind, the matched
			// prefix and that digit are removed. An empty prefix matches every name. For example,
			// "1" applied to Spectrum1, Time1 and Spectrum2 gives Spectrum1 and Time1, sorted.
			// Returns null when nothing is left.
			string[] names = RawDataNamesMeas;
			string option = find;
			bool isTestOnly = false;
			if ( find.StartsWith( "~" ) ) {
				isTestOnly = true;
				find = find.Remove( 0, 1 );
			}
			string[] finds = find.Split( "&".ToCharArray() );
			if ( finds == null || finds.Length == 0 )
				finds = new string[] { "" };
			string lastFind = finds[finds.Length - 1];
			int indx = lastFind.IndexOf( "|" );
			if ( indx >= 0 ) {
				option = lastFind.Substring( indx + 1 );
				finds[finds.Length - 1] = lastFind.Substring( 0, indx );
			}
			else {
				finds[finds.Length - 1] = "";
			}
			int[] lens = new int[finds.Length];
			for ( int i = 0; i < finds.Length; i++ )
				lens[i] = finds[i].Length;

			bool appendTrace = false;
			if ( appendTrace == false) {
				option = "1";	// trace 1 is appened to name on non-first traces, channeled traces append channel number
			}
			if ( names == null || names.Length == 0 ) {
				return null;
			}

			System.Collections.ArrayList arr = new System.Collections.ArrayList( names.Length );
			for ( int i = 0; i < names.Length; i++ ) {
				string name = names[i];
				string opt = name.Substring( name.Length - 1 );
				bool passed = isTestOnly;
				int j = 0;
				for ( ; j < finds.Length; j++ ) {
					if ( isTestOnly ) {
						passed &= !name.StartsWith( finds[j] );
						if ( passed == false )
							break;
					}
					else {
						passed |= name.StartsWith( finds[j] );
						if ( passed == true )
							break;
					}
				}
				if ( passed == true ) {
					if ( option == "" && !Char.IsDigit( opt, 0 ) ) {
						if ( isStripFind && !isTestOnly ) {
							name = name.Substring( lens[j] - 1 );
						}
					} else if ( opt == option ) {
						if ( isStripFind ) {
							if ( !isTestOnly )
								name = name.Substring( lens[j] );
							name = name.Substring( 0, name.Length - 1 );
						}
					} else {
						name = "";
					}
					if ( name != "" ) {
						arr.Add( name );
					}
				}
			}
			if ( arr.Count <= 0 )
				return null;
			arr.Sort();
			return arr.ToArray( typeof( string ) ) as string[];
		}

		public string[] DataNamesMeas
		{
			get
			{
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				// maxChCount is 1, so the loop runs once with channel 0. It passes "1" when
				// Hardware.APP_CHANNELS is above 0 and an empty filter otherwise.
				int maxChCount = 1;

				for ( int ch = 0; ch < maxChCount; ch++ ) {
					string chCh = ch >= Hardware.APP_CHANNELS ? "" : (ch + 1).ToString().Trim();
					string[] names = DataNamesMeasCh( chCh );
					if ( names != null )
						arr.AddRange( names );
				}
				if ( arr.Count <= 0 )
					return null;
				return arr.ToArray( typeof( string ) ) as string[];
			}
		}

		public string[] DataNamesReg
		{
			get
			{
				// Names of the non-empty registers, in register order; null when there are none.
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				for ( int i = 0; i < _meas.DataRegisters.Count; i++) {
					if ( !_meas.DataRegisters[i].IsEmpty )
						arr.Add(_meas.DataRegisters[i].Name );
				}
				if ( arr.Count <= 0 )
					return null;
				return arr.ToArray( typeof( string )) as string[];
			}
		}

		public string[] DataNamesMarker
		{
			get
			{
				// Collects the OBW and ACP step names of every trace in the measurement and sorts
				// them; null when there are none.
				string[] names;
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				for ( int i = 0; i < _meas.Traces.Length; i++ ) {
					names = _meas.Measurement.DataStepNames( _meas.Traces[i].Obw );
					if ( names != null )
						arr.AddRange( names );
					names = _meas.Measurement.DataStepNames( _meas.Traces[i].Acp );
					if ( names != null )
						arr.AddRange( names );
				}
				arr.Sort();
				if ( arr.Count <= 0 )
					return null;
				return arr.ToArray( typeof( string )) as string[];
			}
		}

		public string[] DataNamesMarkerACP
		{
			get
			{
				string[] names;
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				for ( int i = 0; i < _meas.Traces.Length; i++ ) {
					names = _meas.Measurement.DataStepNames( _meas.Traces[i].Acp );
					if ( names != null )
						arr.AddRange( names );
				}
				arr.Sort();
				if ( arr.Count <= 0 )
					return null;
				return arr.ToArray( typeof( string )) as string[];
			}
		}

		public string[] DataNamesMarkerOBW
		{
			get
			{
				string[] names;
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
				for ( int i = 0; i < _meas.Traces.Length; i++ ) {
					names = _meas.Measurement.DataStepNames( _meas.Traces[i].Obw );
					if ( names != null )
						arr.AddRange( names );
				}
				arr.Sort();
				if ( arr.Count <= 0 )
					return null;
				return arr.ToArray( typeof( string )) as string[];
			}
		}

		public string[] DataNames
		{
			get
			{
				// The list always starts with "No Data", so it is never empty. Then come the
				// measurement names, the marker step names when connected, and the register names.
				string[] names;
				System.Collections.ArrayList arr = new System.Collections.ArrayList();
			
				arr.Add( DataNameNoData );

				names = DataNamesMeas;
				if ( names != null )
					arr.AddRange( names );
				if ( _isConnectedWithMeas ) {
					names = DataNamesMarker;
					if ( names != null )
						arr.AddRange( names );
				}

				names = DataNamesReg;
				if ( names != null )
					arr.AddRange( names );
			
				if ( arr.Count <= 0 )
					return null;
			
				return arr.ToArray( typeof( string )) as string[];			
			}
		}

		public string DataName
		{
			get { return Name; }
			set
			{
				// Converts the value to the external name first. A name the measurement already
				// shows that is not a register is ignored. When connected, the measurement
				// switches data and restarts, and if it refuses, the setter stops here unless the
				// name is No Data. In stand-alone mode the name is set locally. A non-empty
				// register also recalls its saved trace settings, pausing a running measurement
				// meanwhile. Finally the trace is marked changed and the trace list is refreshed.
				if ( _meas.Traces == null )
					return;
				value = MeasUtil.DataNameToExternalName( value );
				int regIndex = _meas.DataRegisters.IndexName( value );						// Test if the value is the name of a register
				bool isNoData = Measurement.DataNameNoData( value );						// Test if the value is "No Data"
				if ( _isConnectedWithMeas && _meas.Measurement.IsTraceDataName( this, value ) && regIndex < 0 ) {
					return;
				}
				// The trace list's changed flag is cleared before switching. It is raised again
				// through RefreshChanged at the end, after this trace is marked changed.
				_meas.Traces.IsChanged = false;
				if ( _isConnectedWithMeas ) {
					if ( _meas.Measurement.SetTraceDataNameAndRestart( this, value, isNoData ) == false && isNoData == false ) {
						return;
					}
				}
				else {
					_meas.SetTraceDataName( this, value );
					Name = value;
				}

				if ( regIndex >= 0 && !_meas.DataRegisters[regIndex].IsEmpty ) {
					if ( _isConnectedWithMeas ) {
						bool wasRunning = _meas.Measurement.IsRunning;
						if ( wasRunning ) {
							_meas.Measurement.Stop();
						}
						RecallFrom(_meas.DataRegisters[regIndex].State);
						if ( wasRunning ) {
							_meas.Measurement.Run( false );
						}
					} else {
						RecallFrom(_meas.DataRegisters[regIndex].State);
					}
				}
				IsChanged = true;
				_meas.Traces.RefreshChanged();
			}
		}

		public string Name
		{
			get
			{
				// The setter always updates the custom trace's name, then copies it into the
				// DataName parameter unless a refresh is running. That write happens under the
				// data lock with _isRefreshing set. A nested Name assignment reached through the
				// parameter's handlers therefore only updates the custom name and returns.
				return _custom.Name;
			}
			set 
			{
				_custom.Name = value;
				if ( _isRefreshing )
					return;
				IStringParameter param = _meas.DataDictionary[ TraceStateFactory.KeyTrc( NameStringTrace.DataName, _index1, "" ) ] as IStringParameter;
				if ( param != null && param.Value != value ) {
					lock ( DataObject.SyncRoot ) {
						bool isRefreshing = _isRefreshing;
						_isRefreshing = true;
						try {
							param.Value = value;
						}
						finally {
							_isRefreshing = isRefreshing;
						}
					}
				}
			}
		}

		public bool IsNoData
		{
			get
			{
				// An empty name and the No Data label both count as no data.
				string name = DataName;
				return name.Length == 0 || name == DataNameNoData;
			}
		}

		public string DefaultDataName 
		{
			get
			{
				// Null when not connected, and empty when there is no measurement. Otherwise it
				// takes this trace's DefDataName from the state, turns underscores into spaces,
				// and then converts the result to the external name.
				if ( !_isConnectedWithMeas )
					return null;
				if ( _meas == null || _meas.Measurement == null )
					return "";
				return MeasUtil.DataNameToExternalName(
					_meas.Measurement.State.get_StrItem(Key("DefDataName"), "").Replace('_', ' '));
			}
		}

		protected abstract bool IsGraticule { get; set; }
		protected abstract double[] YData { get; }
		abstract public double[] Data( CalcDataPartType dataPart, bool isScaleLimit );

		virtual protected void ResizeFonts()
		{ }

		public bool IsVisible
		{
			get { return true; }
		}

		/// <summary>
		/// Five offset bands per side, which matches the five-way expansion in AcpStrings and the
		/// five-pass loop in AcpFetch.
		/// </summary>
		protected const int AcpCount = 5;

		/// <summary>
		/// Values per ACP result row: band number, lower edge, upper edge and power, as read by
		/// AcpCenter, AcpBw and AcpPower.
		/// </summary>
		protected const int AcpResultCount = 4;

		#region Segment Colors

		/// <summary>
		/// 81 burst colors, which BurstColorArgb lays out as a 9 × 9 hue grid; InitSegColors
		/// reserves this many slots starting at DataBurstBase.
		/// </summary>
		protected const int MaxOfdmaColors = 81;

		#endregion
	}
}

/*
 * Builds and wires the marker settings of the code domain power measurement. These are twelve-slot
 * parameter arrays for marker X, X index, absolute X, Y, type, trace, reference, on/off state and
 * symbol position, plus single parameters and immediate actions such as peak search and despread.
 * The constructor stores the measurement and its SCPI extender, creates the parameter objects, and
 * then runs Initialize. Initialize works in two passes: a block of generic defaults, then a block
 * whose keys, sizes, save/recall types and SCPI strings overwrite the earlier ones. Most
 * per-marker values raise the measurement's MarkerValueChanged handler. The peak-search and
 * despread actions call back with a marker number, and the all-off action calls back with none, so
 * the behavior itself lives in the measurement.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Data;


namespace BriroDor.Measurements.CodeDomainCdma2k
{
	/// <summary>
	/// An empty designer category keeps the Visual Studio designer from treating this class as a
	/// designable component.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class MarkerStateFactory : StateFactoryBase
	{
		#region Constants
		/// <summary>
		/// Sizes each per-marker array and sets the upper bound of the selected-marker and
		/// reference ranges. It is also spliced between angle brackets in most SCPI paths. The
		/// continuous peak, peak-search and despread paths spell out 12 literally, so changing this
		/// value would not reach them.
		/// </summary>
		public const int MARKER_NUM = 12;
		#endregion

		#region Constructors
		/// <summary>
		/// Order matters. _scpiExtender must be set before Initialize registers SCPI strings, and
		/// both Create methods must run first because Initialize dereferences every field they
		/// assign.
		/// </summary>
		public MarkerStateFactory(CdpCdma2kMeasurement theMeas)
			: base("MarkerStateFactory")
		{

			_theMeas = theMeas;
			_scpiExtender = theMeas.ScpiExtender;

			CreateDataObjects();
			CreateImmediateActions();
			Initialize();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Allocates bare parameter objects that carry no keys, sizes or handlers until Initialize
		/// runs. The _markerType and _markerTrace objects created here are replaced by typed enum
		/// arrays inside Initialize, and _markerAOff is created here rather than with the other
		/// actions.
		/// </summary>
		private void CreateDataObjects()
		{
			_selectedMarker = new IntParameter();

			_markerType = new EnumParameterArray();
			_markerTrace = new EnumParameterArray();
			_markerRefArray = new IntParameterArray();
			_markerYArray = new DoubleParameterArray();
			_markerAOff = new ImmediateAction();
			_markerXArray = new DoubleParameterArray();

			_markerStateArray = new BooleanParameterArray();
			_markerXIndexArray = new DoubleParameterArray();

			_markerCoupling = new BooleanParameter();
			_markerInSymbol = new DoubleParameterArray();


			_markerAbsXArray = new RelativeAmplitudeParameterArray();
			_isMarkerFctnOnArray = new BooleanParameterArray();

			_isAnyMarkerOn = new BooleanParameter();

			_fakeCenterFreq = new DoubleParameter();
			_fakeSpan = new DoubleParameter();
			_fakeMarkerTraceArray = new IntParameterArray();

			_continuousPeakSearch = new BooleanParameterArray();
		}

		/// <summary>
		/// Allocates the peak-search and despread actions; their callbacks stay null until the end
		/// of Initialize binds them to measurement methods.
		/// </summary>
		private void CreateImmediateActions()
		{
			_markerMax = new ImmediateAction();
			_markerNextLower = new ImmediateAction();
			_markerNextHigher = new ImmediateAction();
			_markerNextLeft = new ImmediateAction(); //for MEW wide IF data only
			_markerNextRight = new ImmediateAction(); //for MEW wide IF data only
			_markerMin = new ImmediateAction();
			_markerPkToPk = new ImmediateAction();

			_markerDespread = new ImmediateAction();
		}

		/// <summary>
		/// Where a property is set in both passes, the later value wins. For example, _markerXArray
		/// ends with size 12 and Session save/recall, not size 0 and Measurement.
		/// </summary>
		private void Initialize()
		{
			// A null path only clears the SCPI binding for now; the real command and query for
			// this array are registered further down, after it is resized.
			_scpiExtender.SetArrayScpiCommand(_markerXArray, null);
            _scpiExtender.SetArrayScpiQuery(_markerXArray, null);
			_markerXArray.CustomerVisible = true;
			_markerXArray.DefaultValue = 0;
			_markerXArray.DisabledErrorMessage = "";
			_markerXArray.Key = "MarkerXPosition";
			_markerXArray.MaximumValue = 0;
			_markerXArray.MinimumValue = 0;
			_markerXArray.SaveRecallType = SaveRecallTypes.Measurement;
			// Size 0 is temporary; elements are only indexed after the later resize to MARKER_NUM.
			_markerXArray.Size = 0;

			_scpiExtender.SetArrayScpiCommand(_markerStateArray, null);
            _scpiExtender.SetArrayScpiQuery(_markerStateArray, null);
			_markerStateArray.CustomerVisible = true;
			_markerStateArray.DefaultValue = false;
			_markerStateArray.DisabledErrorMessage = "";
			_markerStateArray.Key = "MarkerState";
			_markerStateArray.SaveRecallType = SaveRecallTypes.Measurement;
			_markerStateArray.Size = 0;

			_markerCoupling.AllowReentrantCalls = true;
			_markerCoupling.CustomerVisible = true;
			_markerCoupling.DisabledErrorMessage = "";
			_markerCoupling.DisplayName = "";
			_markerCoupling.FormatProvider = null;
			_markerCoupling.FormattedValue = "Off";
			_markerCoupling.Key = "CoupleMarkers";
			_markerCoupling.SaveRecallType = SaveRecallTypes.Measurement;
			// This null binding is overwritten later in this method by the COUPle path.
			_scpiExtender.SetScpiCommand(_markerCoupling, null);
			_scpiExtender.SetScpiQuery(_markerCoupling, null);
			_markerCoupling.Value = false;
			_markerCoupling.WrapAround = true;

			_markerXIndexArray.Key = "MarkerXValue";
			_scpiExtender.SetArrayScpiCommand(_markerXIndexArray, null);
            _scpiExtender.SetArrayScpiQuery(_markerXIndexArray, null);
			_markerXIndexArray.CustomerVisible = true;
			_markerXIndexArray.DefaultValue = 0;
			_markerXIndexArray.DisabledErrorMessage = "";
			_markerXIndexArray.SaveRecallType = SaveRecallTypes.Session;
			_markerXIndexArray.Size = 0;

			_isAnyMarkerOn.CustomerVisible = true;
			_isAnyMarkerOn.DisabledErrorMessage = "";
			_isAnyMarkerOn.DisplayName = "";
			_isAnyMarkerOn.FormatProvider = null;
			_isAnyMarkerOn.FormattedValue = "Off";
			_isAnyMarkerOn.Key = NameStrings.IsAnyMarkerOn;
			_isAnyMarkerOn.SaveRecallType = SaveRecallTypes.Session;
			_scpiExtender.SetScpiCommand(_isAnyMarkerOn, null);
			_scpiExtender.SetScpiQuery(_isAnyMarkerOn, null);
			// Starts false, and this class attaches no ValueChanged handler to it.
			_isAnyMarkerOn.Value = false; 
			_isAnyMarkerOn.WrapAround = true; 

			_isMarkerFctnOnArray.Key = NameStrings.IsMarkerFctnOn;
			_scpiExtender.SetArrayScpiCommand(_isMarkerFctnOnArray, null);
            _scpiExtender.SetArrayScpiQuery(_isMarkerFctnOnArray, null);
			_isMarkerFctnOnArray.CustomerVisible = true;
			_isMarkerFctnOnArray.DefaultValue = false;
			_isMarkerFctnOnArray.DisabledErrorMessage = "";
			_isMarkerFctnOnArray.SaveRecallType = SaveRecallTypes.Session;
			_isMarkerFctnOnArray.Size = 0;
			
			_markerAbsXArray.Key = NameStrings.MarkerAbsXPosition;
			_scpiExtender.SetArrayScpiCommand(_markerAbsXArray, null);
            _scpiExtender.SetArrayScpiQuery(_markerAbsXArray, null);
			_markerAbsXArray.CustomerVisible = true;
			_markerAbsXArray.DefaultValue = 0;
			_markerAbsXArray.DisabledErrorMessage = "";
			_markerAbsXArray.SaveRecallType = SaveRecallTypes.Session;
			_markerAbsXArray.Size = 0;
			
			// Later pinned by equal min, max and default values; "{0:E5}" shows it in scientific
			// notation with five decimals.
			_fakeCenterFreq.Key = NameStrings.FakeCenterFreq;
			_fakeCenterFreq.CustomerVisible = true;
			_fakeCenterFreq.DisabledErrorMessage = "";
			_fakeCenterFreq.DisplayName = "";
			_fakeCenterFreq.DynamicMax = null;
			_fakeCenterFreq.DynamicMin = null;
			_fakeCenterFreq.EntryQuantizer = null;
			_fakeCenterFreq.FormatString = "{0:E5}";
			_fakeCenterFreq.FormattedValue = "0.00000E+00";
			_fakeCenterFreq.NanAllowed = false;
			_fakeCenterFreq.SaveRecallType = SaveRecallTypes.Session;
			_scpiExtender.SetScpiCommand(_fakeCenterFreq, null);
			_scpiExtender.SetScpiQuery(_fakeCenterFreq, null);

			_fakeSpan.Key = NameStrings.FakeSpan;
			_fakeSpan.CustomerVisible = true;
			_fakeSpan.DisabledErrorMessage = "";
			_fakeSpan.DisplayName = "";
			_fakeSpan.DynamicMax = null;
			_fakeSpan.DynamicMin = null;
			_fakeSpan.EntryQuantizer = null;
			_fakeSpan.FormatString = "{0:E5}";
			_fakeSpan.FormattedValue = "0.00000E+00";
			_fakeSpan.NanAllowed = false;
			_fakeSpan.SaveRecallType = SaveRecallTypes.Session;
			_scpiExtender.SetScpiCommand(_fakeSpan, null);
			_scpiExtender.SetScpiQuery(_fakeSpan, null);

			_fakeMarkerTraceArray.Key = NameStrings.FakeMarkerTrace;
			_scpiExtender.SetArrayScpiCommand(_fakeMarkerTraceArray, null);
            _scpiExtender.SetArrayScpiQuery(_fakeMarkerTraceArray, null);
			_fakeMarkerTraceArray.CustomerVisible = true;
			_fakeMarkerTraceArray.DefaultValue = 0;
			_fakeMarkerTraceArray.DisabledErrorMessage = "";
			// Full int range; this array never gets a SCPI path beyond the null one set here.
			_fakeMarkerTraceArray.MaximumValue = int.MaxValue;
			_fakeMarkerTraceArray.MinimumValue = int.MinValue;
			_fakeMarkerTraceArray.SaveRecallType = SaveRecallTypes.Session;
			_fakeMarkerTraceArray.Size = 0;

			#region New Integration Code
			//Create the MarkerXArray
			_markerXArray.Key = "MarkerXPosition";
			// Each element gets its index as key ("0" to "11") and a one-based display name, so
			// element 0 shows as "Marker1" and element 11 as "Marker12".
			_markerXArray.Size = MARKER_NUM;
			_markerXArray.SaveRecallType = SaveRecallTypes.Session;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerXArray[iIndex].Key = iIndex.ToString();
				_markerXArray[iIndex].DisplayName = "Marker" + (iIndex + 1).ToString();
				// With a NaN default, an unplaced marker's X reads as NaN rather than zero; the
				// full double range means the array itself applies no bounds.
				_markerXArray[iIndex].NanAllowed = true;
				_markerXArray[iIndex].DefaultValue = Double.NaN;
				_markerXArray[iIndex].MinValue = double.MinValue;
				_markerXArray[iIndex].MaxValue = double.MaxValue;

				_markerXArray[iIndex].AllowReentrantCalls = true;
				_markerXArray[iIndex].FormatString = "{0:F5}";
				_markerXArray[iIndex].StepProvider = new CdpMarkerXStepProvider();
				_markerXArray[iIndex].RpgProvider = new CdpMarkerXRpgProvider();
				// Every element shares the measurement's single handler, so the handler can tell
				// which object changed only through the sender argument.
				_markerXArray[iIndex].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
			}

			// With MARKER_NUM at 12 this yields "CALCulate:CDPower:MARKer<12>:X", and the same
			// string backs both the command and the query.
			_scpiExtender.SetArrayScpiCommand(_markerXArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":X", false);
			_scpiExtender.SetArrayScpiQuery(_markerXArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":X", false);


			// Create the MarkerAbsXArray
			_markerAbsXArray.Key = NameStrings.MarkerAbsXPosition;
			// Mirrors the X array's NaN defaults and unbounded range but gets no SCPI path and no
			// change handler, so it is read and written only from code.
			_markerAbsXArray.Size = MARKER_NUM;
			_markerAbsXArray.SaveRecallType = SaveRecallTypes.Session;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerAbsXArray[iIndex].Key = iIndex.ToString();
				_markerAbsXArray[iIndex].NanAllowed = true;
				_markerAbsXArray[iIndex].DefaultValue = Double.NaN;
				_markerAbsXArray[iIndex].MinValue = double.MinValue;
				_markerAbsXArray[iIndex].MaxValue = double.MaxValue;
				_markerAbsXArray[iIndex].AllowReentrantCalls = true;
			}

			// Create the MarkerXIndexArray
			_markerXIndexArray.Key = "MarkerXValue";
			_markerXIndexArray.Size = MARKER_NUM;
			_markerXIndexArray.SaveRecallType = SaveRecallTypes.Session;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerXIndexArray[iIndex].NanAllowed = true;
				_markerXIndexArray[iIndex].DefaultValue = Double.NaN;
				_markerXIndexArray[iIndex].MinValue = double.MinValue;
				_markerXIndexArray[iIndex].MaxValue = double.MaxValue;
				_markerXIndexArray[iIndex].AllowReentrantCalls = true;
				_markerXIndexArray[iIndex].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
			}

			// The X index shares the X range and handler and is exposed one node deeper, as
			// ":X:POSition".
			_scpiExtender.SetArrayScpiCommand(_markerXIndexArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":X" + ":POSition", false);
            _scpiExtender.SetArrayScpiQuery(_markerXIndexArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":X" + ":POSition", false);

			// Create the MarkerYArray
			_markerYArray.Key = "MarkerYValue";
			_markerYArray.Size = MARKER_NUM;
			// Y is MacroOnly for save/recall.
			_markerYArray.SaveRecallType = SaveRecallTypes.MacroOnly;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerYArray[iIndex].NanAllowed = true;
				_markerYArray[iIndex].FormatString = "{0:F5}";
				_markerYArray[iIndex].DefaultValue = double.NaN;
				_markerYArray[iIndex].MaxValue = double.MaxValue;
				_markerYArray[iIndex].MinValue = double.MinValue;
				_markerYArray[iIndex].AllowReentrantCalls = true;
				_markerYArray[iIndex].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
			}

			// Y gets a query but no command, so remote clients can read a marker's Y but not set
			// it.
			_scpiExtender.SetArrayScpiQuery(_markerYArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":Y", false);

			// Adds a second SCPI name for the Y values under ":FUNCtion:RESult".
			_scpiExtender.SetArrayScpiAlias(_markerYArray, ":CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":FUNCtion" + ":RESult", false, true, false);

			//Create the MarkerMode Array
			_markerType = EnumParameterArray<MarkerType>.EasyCreateEnumParameterArray(MarkerType.None, true);
			// The size and element settings below apply to the typed array just created, whose
			// default is MarkerType.None.
			_markerType.Key = "MarkerTypeEnum";
			_markerType.Size = MARKER_NUM;

			_scpiExtender.SetArrayScpiCommand(_markerType, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":MODE", false);
			_scpiExtender.SetArrayScpiQuery(_markerType, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":MODE", false);
			_markerType.SaveRecallType = SaveRecallTypes.Session;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerType[iIndex].Key = iIndex.ToString();
				_markerType[iIndex].DefaultValue = MarkerType.None;
				// Both default and current value are None, so every marker starts with no type.
				_markerType[iIndex].Value = MarkerType.None;
				_markerType[iIndex].AllowReentrantCalls = true;
				_markerType[iIndex].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
			}

			//Create the MarkerTrace Array
			_markerTrace = 
				EnumParameterArray<MarkerTrace>.EasyCreateEnumParameterArray(MarkerTrace.CodeDomainPower, true);
			_markerTrace.Key = "MarkerTraceEnum";
			_markerTrace.Size = MARKER_NUM;
			// The trace default is CodeDomainPower at both array and element level; the fake trace
			// default below is derived from this value.
			_markerTrace.DefaultValue = MarkerTrace.CodeDomainPower;

			_scpiExtender.SetArrayScpiCommand(_markerTrace, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":TRACe", false);
			_scpiExtender.SetArrayScpiQuery(_markerTrace, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":TRACe", false);

			_markerTrace.SaveRecallType = SaveRecallTypes.Session;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerTrace[iIndex].Key = iIndex.ToString();
				_markerTrace[iIndex].DefaultValue = MarkerTrace.CodeDomainPower;
				_markerTrace[iIndex].AllowReentrantCalls = true;
				_markerTrace[iIndex].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
			}

			//Create the MarkerReference Array
			_markerRefArray.Key = "ReferenceTo";
			_markerRefArray.Size = MARKER_NUM;
			// The range 1 to MARKER_NUM is one-based, matching marker numbers rather than array
			// indexes.
			_markerRefArray.MaximumValue = MARKER_NUM;
			_markerRefArray.MinimumValue = 1; //must be Marker1 or great, but cannot equal the index 

			_scpiExtender.SetArrayScpiCommand(_markerRefArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":REFerence", false);
			_scpiExtender.SetArrayScpiQuery(_markerRefArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":REFerence", false);

			_markerRefArray.SaveRecallType = SaveRecallTypes.Session;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerRefArray[iIndex].Key = iIndex.ToString();
				_markerRefArray[iIndex].AllowReentrantCalls = true;
				_markerRefArray[iIndex].StepProvider = new LinearSequenceProvider(1.0);
				_markerRefArray[iIndex].RpgProvider = new LinearSequenceProvider(1.0);
				_markerRefArray[iIndex].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
				//default the delta to the marker after it
				if (iIndex != (MARKER_NUM - 1))
				{
					// Index i is Marker i+1, so its reference defaults to the next marker, i+2;
					// for example, index 0 (Marker1) defaults to 2 and index 10 (Marker11) to 12.
					_markerRefArray[iIndex].DefaultValue = iIndex + 2;
				}
				else //default to 1 if its marker12
				{
					// Index 11 (Marker12) has no successor and wraps to 1, which keeps every
					// default within 1 to 12 and never equal to the marker itself.
					_markerRefArray[iIndex].DefaultValue = 1;
				}
			}

			_markerStateArray.Key = "MarkerState";
			_markerStateArray.Size = MARKER_NUM;

			_scpiExtender.SetArrayScpiCommand(_markerStateArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":STATe", false);
			_scpiExtender.SetArrayScpiQuery(_markerStateArray, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":STATe", false);

			_markerStateArray.SaveRecallType = SaveRecallTypes.Session;
			for (int iIndex = 0; iIndex < MARKER_NUM; iIndex++)
			{
				_markerStateArray[iIndex].Key = iIndex.ToString();
				_markerStateArray[iIndex].DefaultValue = false;
				// Default and current value are both false, so all twelve markers start off.
				_markerStateArray[iIndex].Value = false;
				_markerStateArray[iIndex].AllowReentrantCalls = true;
				_markerStateArray[iIndex].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
			}

			// Create selected marker
			_selectedMarker.Key = "SelectedMarker";
			// The selected marker is a number from 1 to 12, while the arrays above are indexed 0
			// to 11; marker n sits at index n - 1, as the display names show.
			_selectedMarker.MaxValue = MARKER_NUM;
			_selectedMarker.MinValue = 1;
			_selectedMarker.DefaultValue = 1;
			_selectedMarker.Value = 1;
			_selectedMarker.SaveRecallType = SaveRecallTypes.Session;
			_selectedMarker.ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);

			// Create couple markers
			_markerCoupling.Key = "CoupleMarkers";
			_markerCoupling.DefaultValue = false;
			_markerCoupling.SaveRecallType = SaveRecallTypes.Session;
			_markerCoupling.ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);
			// The path carries an empty "<>" suffix, unlike the per-marker arrays, because
			// coupling is one boolean; "[:STATe]" is an optional SCPI node.
			_scpiExtender.SetScpiCommand(_markerCoupling, ":CALCulate:CDPower:MARKer<>" + ":COUPle" + "[:STATe]");
			_scpiExtender.SetScpiQuery(_markerCoupling, ":CALCulate:CDPower:MARKer<>" + ":COUPle" + "[:STATe]");

			_isMarkerFctnOnArray.Key = NameStrings.IsMarkerFctnOn;
			// Twelve flags with Session save/recall, and no SCPI path or handler beyond the null
			// binding set earlier.
			_isMarkerFctnOnArray.Size = MARKER_NUM;
			_isMarkerFctnOnArray.DefaultValue = false;
			_isMarkerFctnOnArray.SaveRecallType = SaveRecallTypes.Session;

			_isAnyMarkerOn.Key = NameStrings.IsAnyMarkerOn;
			_isAnyMarkerOn.DefaultValue = false;
			_isAnyMarkerOn.SaveRecallType = SaveRecallTypes.Session;

			_fakeCenterFreq.Key = NameStrings.FakeCenterFreq;
			// Min, max and default are all 25.0, so 25 is the only value this parameter can hold.
			_fakeCenterFreq.DefaultValue = 25.0;
			_fakeCenterFreq.MaxValue = 25.0;
			_fakeCenterFreq.MinValue = 25.0;
			_fakeCenterFreq.SaveRecallType = SaveRecallTypes.MacroOnly;

			_fakeSpan.Key = NameStrings.FakeSpan;
			// Likewise pinned at 50; with a center of 25 this spans 0 to 50.
			_fakeSpan.DefaultValue = 50.0;
			_fakeSpan.MaxValue = 50.0;
			_fakeSpan.MinValue = 50.0;
			_fakeSpan.SaveRecallType = SaveRecallTypes.MacroOnly;

			_fakeMarkerTraceArray.Key = NameStrings.FakeMarkerTrace;
			_fakeMarkerTraceArray.Size = MARKER_NUM;
			// The default is the integer value of the real trace default plus one, so it stays one
			// past CodeDomainPower whatever number that enum member has.
			_fakeMarkerTraceArray.DefaultValue = (int)(MarkerTrace)_markerTrace.DefaultValue + 1;	// +1 to skip CodeDomainPower
			_fakeMarkerTraceArray.SaveRecallType = SaveRecallTypes.MacroOnly;

			// marker symbol
			_markerInSymbol.Key = NameStrings.MarkerInSymbol;
			// Symbol position per marker, shown as "Marker #1" to "Marker #12" with two decimals
			// and a "symbols" suffix.
			_markerInSymbol.Size = MARKER_NUM;
			int index;
			for (int i = 0; i < MARKER_NUM; i++)
			{
				index = i + 1;
				_markerInSymbol[i].DisplayName = "Marker #" + index.ToString();
				_markerInSymbol[i].FormatString = "{0:F2}";
				_markerInSymbol[i].FormattedValueSuffix = "symbols";
				_markerInSymbol[i].NanAllowed = true;
				// Unlike X, the default is 0.0 even though NaN is still accepted.
				_markerInSymbol[i].DefaultValue = 0.0;
				_markerInSymbol[i].MaxValue = Double.MaxValue;
				_markerInSymbol[i].MinValue = Double.MinValue;
				// The step and knob providers move the value by a constant 1.0.
				_markerInSymbol[i].StepProvider = new ConstantStepProvider(1.0);
				_markerInSymbol[i].RpgProvider = new ConstantStepProvider(1.0);
				_markerInSymbol[i].ValueChanged += new EventHandler(_theMeas.MarkerValueChanged);

			}

			_scpiExtender.SetArrayScpiCommand(_markerInSymbol, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":SYMBol", false);
			_scpiExtender.SetArrayScpiQuery(_markerInSymbol, "CALCulate:CDPower:MARKer<" + MARKER_NUM.ToString()
				+ ">" + ":SYMBol", false);

			// action on marker
			_markerAOff.CallbackDelegate = new Action(_theMeas.MarkerAOff);
			_scpiExtender.SetImmediateActionCommand(_markerAOff, ":CALCulate:CDPower:MARKer<>" + ":AOFF");

			// peak search
			_markerMax.CallbackDelegate = null;
			_markerMax.CustomerVisible = true;
			_markerMax.DisabledErrorMessage = "";
			// IsArray is set on each peak action and on despread, all of which are later bound to
			// callbacks taking a marker number.
			_markerMax.IsArray = true;
			_markerMax.MethodParameters = null;
			_markerMax.ScpiParameters = null;

			_markerNextLower.CallbackDelegate = null;
			_markerNextLower.CustomerVisible = true;
			_markerNextLower.DisabledErrorMessage = "";
			_markerNextLower.IsArray = true;
			_markerNextLower.MethodParameters = null;
			_markerNextLower.ScpiParameters = null;

			_markerNextHigher.CallbackDelegate = null;
			_markerNextHigher.CustomerVisible = true;
			_markerNextHigher.DisabledErrorMessage = "";
			_markerNextHigher.IsArray = true;
			_markerNextHigher.MethodParameters = null;
			_markerNextHigher.ScpiParameters = null;

			_markerNextLeft.CallbackDelegate = null;
			_markerNextLeft.CustomerVisible = true;
			_markerNextLeft.DisabledErrorMessage = "";
			_markerNextLeft.IsArray = true;
			_markerNextLeft.MethodParameters = null;
			_markerNextLeft.ScpiParameters = null;

			_markerNextRight.CallbackDelegate = null;
			_markerNextRight.CustomerVisible = true;
			_markerNextRight.DisabledErrorMessage = "";
			_markerNextRight.IsArray = true;
			_markerNextRight.MethodParameters = null;
			_markerNextRight.ScpiParameters = null;

			_markerMin.CallbackDelegate = null;
			_markerMin.CustomerVisible = true;
			_markerMin.DisabledErrorMessage = "";
			_markerMin.IsArray = true;
			_markerMin.MethodParameters = null;
			_markerMin.ScpiParameters = null;

			_markerPkToPk.CallbackDelegate = null;
			_markerPkToPk.CustomerVisible = true;
			_markerPkToPk.DisabledErrorMessage = "";
			_markerPkToPk.IsArray = true;
			_markerPkToPk.MethodParameters = null;
			_markerPkToPk.ScpiParameters = null;

			// continuous peak search
			_scpiExtender.SetArrayScpiCommand(_continuousPeakSearch, ":CALCulate:CDPower:MARKer<12>" + ":CPEak"
				+ "[:STATe]", false);
			_scpiExtender.SetArrayScpiQuery(_continuousPeakSearch, ":CALCulate:CDPower:MARKer<12>" + ":CPEak"
				+ "[:STATe]", false);
			_continuousPeakSearch.CustomerVisible = true;
			_continuousPeakSearch.DefaultValue = false;
			_continuousPeakSearch.DisabledErrorMessage = "";
			_continuousPeakSearch.Key = NameStrings.ContinuousPeakSearch;
			_continuousPeakSearch.SaveRecallType = SaveRecallTypes.Measurement;
			_continuousPeakSearch.Size = MARKER_NUM;

			// Callbacks are bound only here, after the generic block above set them to null;
			// moving these lines above that block would leave the actions without callbacks.
			_markerMax.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerMax);
			_scpiExtender.SetImmediateActionCommand(_markerMax, ":CALCulate:CDPower:MARKer<12>" + ":MAXimum");

			_markerNextLower.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextLower);
			// Next-lower is registered under two paths, ":MAXimum:LOWer" and ":MAXimum:NEXT", and
			// both run MarkerNextLower.
			_scpiExtender.SetImmediateActionCommand(_markerNextLower, ":CALCulate:CDPower:MARKer<12>" + ":MAXimum"
				+ ":LOWer");
			_scpiExtender.SetImmediateActionCommand(_markerNextLower, ":CALCulate:CDPower:MARKer<12>" + ":MAXimum"
				+ ":NEXT");

			_markerNextHigher.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextHigher);
			_scpiExtender.SetImmediateActionCommand(_markerNextHigher, ":CALCulate:CDPower:MARKer<12>" + ":MAXimum"
				+ ":HIGHer");

			_markerNextLeft.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextLeft);
			_scpiExtender.SetImmediateActionCommand(_markerNextLeft, ":CALCulate:CDPower:MARKer<12>" + ":MAXimum"
				+ ":LEFT");

			_markerNextRight.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerNextRight);
			_scpiExtender.SetImmediateActionCommand(_markerNextRight, ":CALCulate:CDPower:MARKer<12>" + ":MAXimum"
				+ ":RIGHt");

			_markerMin.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerMin);
			_scpiExtender.SetImmediateActionCommand(_markerMin, ":CALCulate:CDPower:MARKer<12>" + ":MINimum");

			_markerPkToPk.CallbackDelegate = new PeakSearchDelegate(_theMeas.MarkerPkToPk);
			_scpiExtender.SetImmediateActionCommand(_markerPkToPk, ":CALCulate:CDPower:MARKer<12>" + ":PTPeak");

			// Despread follows the same pattern: generic settings with a null callback, then the
			// real callback bound right after.
			_markerDespread.CallbackDelegate = null;
			_markerDespread.CustomerVisible = true;
			_markerDespread.DisabledErrorMessage = "";
			_markerDespread.IsArray = true;
			_markerDespread.MethodParameters = null;
			_markerDespread.ScpiParameters = null;

			_markerDespread.CallbackDelegate = new MarkerDespreadDelegate(_theMeas.MarkerDespread);
			// Because "[:SET]" is an optional node, the despread command is accepted with or
			// without it.
			_scpiExtender.SetImmediateActionCommand(_markerDespread, ":CALCulate:CDPower:MARKer<12>"
				+ "[:SET]" + ":DESPread");

			#endregion

		}
		#endregion

		#region Private Members

		/// <summary>
		/// Owns every callback and change handler wired here and supplies the SCPI extender.
		/// </summary>
		private CdpCdma2kMeasurement _theMeas;

		private IIntParameter _selectedMarker;

		/// <summary>
		/// Holds the typed MarkerType array built in Initialize, not the plain one from
		/// CreateDataObjects.
		/// </summary>
		private IEnumParameterArray _markerType;
		/// <summary>
		/// Holds the typed MarkerTrace array built in Initialize.
		/// </summary>
		private IEnumParameterArray _markerTrace;
		/// <summary>
		/// One-based reference marker per marker, defaulting to the next marker and wrapping from
		/// 12 to 1.
		/// </summary>
		private IIntParameterArray _markerRefArray;
		private IDoubleParameterArray _markerYArray;
		private ImmediateAction _markerAOff;
		private IDoubleParameterArray _markerXArray;
		private IBooleanParameterArray _markerStateArray;

		/// <summary>
		/// Per-marker X index, exposed over SCPI as ":X:POSition".
		/// </summary>
		private IDoubleParameterArray _markerXIndexArray;

		private IBooleanParameter _markerCoupling;
		private IDoubleParameterArray _markerInSymbol;

		/// <summary>
		/// Per-marker absolute X, reachable only from code.
		/// </summary>
		private IDoubleParameterArray _markerAbsXArray;
		private IBooleanParameterArray _isMarkerFctnOnArray;

		private IBooleanParameter _isAnyMarkerOn;

		/// <summary>
		/// Pinned at 25 by equal min, max and default.
		/// </summary>
		private IDoubleParameter _fakeCenterFreq;
		/// <summary>
		/// Pinned at 50 by equal min, max and default.
		/// </summary>
		private IDoubleParameter _fakeSpan;
		/// <summary>
		/// Integer trace per marker, defaulting to one past the CodeDomainPower value.
		/// </summary>
		private IIntParameterArray _fakeMarkerTraceArray;


		// line for peak search
		private ImmediateAction _markerMax;
		private ImmediateAction _markerNextLower;
		private ImmediateAction _markerNextHigher;
		private ImmediateAction _markerNextLeft; //service use only, for MEW wide IF data
		private ImmediateAction _markerNextRight; //service use only, for MEW wide IF data
		private ImmediateAction _markerMin;
		private ImmediateAction _markerPkToPk;

		private IBooleanParameterArray _continuousPeakSearch;

		private ImmediateAction _markerDespread;

		/// <summary>
		/// Matches the measurement's MarkerDespread, which receives a marker number.
		/// </summary>
		internal delegate void MarkerDespreadDelegate(int markerNum);

		/// <summary>
		/// Shared by all seven peak-search actions; each bound method receives a marker number.
		/// </summary>
		internal delegate void PeakSearchDelegate(int markerNum);

		#endregion
	}

}

/*
 * Creates and configures the parameter objects and immediate actions that hold per-marker settings
 * for the measurement passed to the constructor, and registers their SCPI command, query and alias
 * paths. The constructor first creates every object, then Initialize sets each one's key, size,
 * limits, defaults, formatting and save/recall category. Initialize also registers the SCPI paths
 * through the measurement's SCPI extender. Per-marker arrays hold MARKER_NUM elements addressed by
 * zero-based offsets, while the selected-marker and reference ranges run from 1 to MARKER_NUM.
 * Initialize configures many objects twice, first with a size of 0 and null paths and later with
 * final sizes and paths; the later assignment wins. Immediate actions forward to methods on the
 * measurement, and the per-marker ones do so through delegates that take a marker number.
 */
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.Cdp1xEvdo
{
	/// <summary>
	/// Summary description for MarkerStateFactory.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class RLMarkerStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Sets the size of every per-marker array, the upper limit of the selected-marker and
		/// reference ranges, and the suffix count in SCPI paths built by concatenation. The
		/// continuous-peak, peak-search and despread paths write "&lt;12&gt;" literally, so
		/// changing this constant does not update them.
		/// </summary>
		public const Int32 MARKER_NUM = 12;
		/// <summary>
		/// Set once in the constructor. It supplies the SCPI extender and the methods that every
		/// immediate action calls back into.
		/// </summary>
		CdpRL1xEvdoMeasurement m_theMeas;
		/// <summary>
		/// Lets a measurement method that takes a marker number be stored as an action's
		/// CallbackDelegate. MarkerDespreadDelegate below has the same Int32-to-void shape and
		/// differs only in name.
		/// </summary>
		internal delegate void PeakSearchDelegate(Int32 markerNum);
		internal delegate void MarkerDespreadDelegate(Int32 markerNum);

		#region Declarations
		/// <summary>
		/// Selected marker, kept one-based: Initialize limits it to 1..MARKER_NUM with default 1.
		/// The array offsets, by contrast, run from 0 to 11.
		/// </summary>
		IIntParameter m_selectedMarker;
		/// <summary>
		/// Initialize replaces this instance with an enum array whose elements all start at
		/// MarkerType.OffArr. The object made in CreateDataObjects is therefore not the one that
		/// ends up configured.
		/// </summary>
		IEnumParameterArray m_markerType;
        /// <summary>
        /// Also replaced in Initialize, by an enum array whose elements default to
        /// RLMarkerTrace.CodeDomainPower.
        /// </summary>
        IEnumParameterArray m_markerTrace;
		/// <summary>
		/// Holds one reference marker number per marker, limited to 1..MARKER_NUM. Each marker
		/// defaults to the next marker, and the last one wraps to 1.
		/// </summary>
		IIntParameterArray m_markerRefArray;
		/// <summary>
		/// Per-marker Y readings that start as NaN. Initialize registers a query and one alias for
		/// them, but no command path.
		/// </summary>
		IDoubleParameterArray m_markerYArray;
		/// <summary>
		/// Both actions call the measurement's MarkerAOff, which takes no marker number. They
		/// differ only in the SCPI path each answers to.
		/// </summary>
		ImmediateAction m_markerAOff;
		ImmediateAction m_markerAOffAlias;
		/// <summary>
		/// Per-marker X positions that default to NaN and change in steps of 0.5 by both step and
		/// knob.
		/// </summary>
		IDoubleParameterArray m_markerXArray;
		IBooleanParameterArray m_markerStateArray;
		IDoubleParameterArray m_markerXIndexArray;
		/// <summary>
		/// One flag shared by all markers rather than one per marker. Its SCPI path therefore uses
		/// "&lt;&gt;" with no count.
		/// </summary>
		IBooleanParameter m_markerCoupling;
		/// <summary>
		/// Marker positions in symbols, shown with two decimals and a "symbols" suffix. Unlike the
		/// other per-marker doubles, they default to 0.0 rather than NaN.
		/// </summary>
		IDoubleParameterArray m_markerInSymbol;
		/// <summary>
		/// Created as a RelativeAmplitudeParameterArray, but configured only through the
		/// double-array interface. Its only SCPI registrations pass null paths.
		/// </summary>
		IDoubleParameterArray m_markerAbsXArray;
		/// <summary>
		/// These per-marker and any-marker flags get null SCPI paths only, and both are saved as
		/// InternalLabview.
		/// </summary>
		IBooleanParameterArray m_isMarkerFctnOnArray;
		IBooleanParameter m_isAnyMarkerOn;

		// fake data objects used to compute marker coupling:
		IDoubleParameter m_fakeCenterFreq;
		/// <summary>
		/// Initialize pins this and the center value above to a single value each, with min, max
		/// and default equal (25 for center, 50 for span). No entry can move them.
		/// </summary>
		IDoubleParameter m_fakeSpan;
		/// <summary>
		/// Its default is one more than the integer value of the trace array's default. That is
		/// computed in Initialize and depends on m_markerTrace already having its default.
		/// </summary>
		IIntParameterArray m_fakeMarkerTraceArray;

		/// <summary>
		/// Peak-search actions marked IsArray. They are created with null callbacks and wired to
		/// PeakSearchDelegate wrappers near the end of Initialize.
		/// </summary>
		ImmediateAction m_markerMax;
		ImmediateAction m_markerNextLower;
		ImmediateAction m_markerNextHigher;
		ImmediateAction m_markerNextLeft;
		ImmediateAction m_markerNextRight;
		ImmediateAction m_markerMin;
		ImmediateAction m_markerPkToPk;
		/// <summary>
		/// One continuous-peak flag per marker. Among this class's per-marker arrays, it is the one
		/// whose save/recall type stays InstrumentModeState after Initialize.
		/// </summary>
		IBooleanParameterArray m_continuousPeakSearch;

		/// <summary>
		/// Each alias action is wired to the same measurement method as the primary action with the
		/// matching name.
		/// </summary>
		ImmediateAction m_markerMaxAlias;
		ImmediateAction m_markerNextLowerAlias;
		ImmediateAction m_markerNextHigherAlias;
		ImmediateAction m_markerNextLeftAlias;
		ImmediateAction m_markerNextRightAlias;
		ImmediateAction m_markerMinAlias;
		ImmediateAction m_markerPkToPkAlias;

		/// <summary>
		/// Despread action pair. Both end up calling the measurement's MarkerDespread with a marker
		/// number.
		/// </summary>
		ImmediateAction m_markerDespread;
		ImmediateAction m_markerDespreadAlias;
		#endregion



		#region Constructors
		/// <summary>
		/// Constructor.  This is the dynamically created Constructor.
		/// </summary>
		/// <param name="theMeas">A reference to the CdpRL1xEvdoMeasurement
		/// this is a factory for. </param>
		public RLMarkerStateFactory(CdpRL1xEvdoMeasurement theMeas) :
			base("MarkerStateFactory")
		{
			// Stored before Initialize runs, because Initialize builds its callback delegates from
			// this object's methods.
			m_theMeas = theMeas;

			// Must be set before Initialize, because every SCPI registration there goes through
			// this extender.
			_scpiExtender = theMeas.ScpiExtender;
			// The order matters: objects, then actions, then Initialize. Initialize reads and
			// configures every field, so it would find null fields if it ran before either create
			// step.
			CreateDataObjects();
			CreateImmediateActions();
			Initialize();
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Creates all the data objects for this factory.
		/// </summary>
		private void CreateDataObjects()
		{
			// Creates bare instances; all settings are applied in Initialize. m_markerType and
			// m_markerTrace are created here but replaced there.
			m_selectedMarker = new IntParameter();
			m_markerType = new EnumParameterArray();
			m_markerTrace = new EnumParameterArray();
			m_markerRefArray = new IntParameterArray();
			m_markerYArray = new DoubleParameterArray();
			m_markerAOff = new ImmediateAction();
			m_markerAOffAlias = new ImmediateAction();
			m_markerXArray = new DoubleParameterArray();
			m_markerStateArray = new BooleanParameterArray();
			m_markerXIndexArray = new DoubleParameterArray();
			m_markerCoupling = new BooleanParameter();
			m_markerInSymbol = new DoubleParameterArray();
			// The declared field type is IDoubleParameterArray, but the object created is the
			// relative-amplitude array type.
			m_markerAbsXArray = new RelativeAmplitudeParameterArray();
			// initialize the TRue/False/Invalid data array
			m_isMarkerFctnOnArray = new BooleanParameterArray();
			m_isAnyMarkerOn = new BooleanParameter();

			// fake data objects used to compute marker coupling:
			m_fakeCenterFreq = new DoubleParameter();
			m_fakeSpan = new DoubleParameter();
			m_fakeMarkerTraceArray = new IntParameterArray();
			// The continuous-peak array is created here with the data objects. It gets its size,
			// key and SCPI paths only in the last blocks of Initialize.
			m_continuousPeakSearch = new BooleanParameterArray();

		}

		/// <summary>
		/// Creates the 16 peak-search and despread action objects, primaries and aliases, with no
		/// settings. The all-off pair is created in CreateDataObjects instead.
		/// </summary>
		private void CreateImmediateActions()
		{
			m_markerMax = new ImmediateAction();
			m_markerNextLower = new ImmediateAction();
			m_markerNextHigher = new ImmediateAction();
			m_markerNextLeft = new ImmediateAction();
			m_markerNextRight = new ImmediateAction();
			m_markerMin = new ImmediateAction();
			m_markerPkToPk = new ImmediateAction();

			m_markerMaxAlias = new ImmediateAction();
			m_markerNextLowerAlias = new ImmediateAction();
			m_markerNextHigherAlias = new ImmediateAction();
			m_markerNextLeftAlias = new ImmediateAction();
			m_markerNextRightAlias = new ImmediateAction();
			m_markerMinAlias = new ImmediateAction();
			m_markerPkToPkAlias = new ImmediateAction();


			m_markerDespread = new ImmediateAction();

			m_markerDespreadAlias = new ImmediateAction();
		}
		/// <summary>
		/// Initializes all the data objects.
		/// </summary>
		private void Initialize()
		{
#region markerX (DoubleParameterArray m_markerXArray)
			// First pass for the X array, with size 0, null paths and array limits of 0..0. The
			// WrapIn block below sets Key and SaveRecallType again, sizes it to MARKER_NUM, gives
			// each element its own limits and registers real paths; the save type ends as
			// InternalLabview.
			_scpiExtender.SetArrayScpiCommand(m_markerXArray, null);// Obsolete
			_scpiExtender.SetArrayScpiQuery(m_markerXArray, null); // Obsolete
			m_markerXArray.CustomerVisible = true;
			m_markerXArray.DefaultValue = 0.0;
			m_markerXArray.DisabledErrorMessage = "";
			m_markerXArray.Key = RLNameStringMarker.MarkerXPosition;
			m_markerXArray.MaximumValue = 0.0;
			m_markerXArray.MinimumValue = 0.0;
			m_markerXArray.SaveRecallType = SaveRecallType.InstrumentModeState;
			m_markerXArray.Size = 0;
#endregion

#region markerState (BooleanParameterArray m_markerStateArray)

			// First pass for the state array. The block further down sets the size to MARKER_NUM,
			// registers the STATe paths and changes the save type to InternalLabview.
			_scpiExtender.SetArrayScpiCommand(m_markerStateArray, null); // Obsolete
			_scpiExtender.SetArrayScpiQuery(m_markerStateArray, null); // Obsolete
			m_markerStateArray.CustomerVisible = true;
			m_markerStateArray.DefaultValue = false;
			m_markerStateArray.DisabledErrorMessage = "";
			m_markerStateArray.Key = RLNameStringMarker.MarkerState;
			m_markerStateArray.SaveRecallType = SaveRecallType.InstrumentModeState;
			m_markerStateArray.Size = 0;
#endregion

#region markerCoupling (BooleanParameter m_markerCoupling)
			// First pass for the coupling flag. Its null paths and InstrumentModeState save type
			// are replaced later in Initialize by the COUPle paths and InternalLabview.
			m_markerCoupling.AllowReentrantCalls = true;
			m_markerCoupling.CustomerVisible = true;
			m_markerCoupling.DisabledErrorMessage = "";
			m_markerCoupling.DisplayName = "";
			m_markerCoupling.FormatProvider = null;
			// The "Off" text matches the false value assigned just below, so the displayed text
			// and the value agree from the start.
			m_markerCoupling.FormattedValue = "Off";
			m_markerCoupling.Key = RLNameStringMarker.MarkerCoupling;
			m_markerCoupling.SaveRecallType = SaveRecallType.InstrumentModeState;
			_scpiExtender.SetScpiCommand(m_markerCoupling, null);
			_scpiExtender.SetScpiQuery(m_markerCoupling, null);
			// If another object needs this, this one needs a different name.
			m_markerCoupling.Value = false;
			m_markerCoupling.WrapAround = true;
#endregion

#region  marker X position's independent variable  3/3/2008
			// First pass for the X index array. A later block repeats Key and SaveRecallType,
			// resizes it to MARKER_NUM and registers the X:POSition paths.
			m_markerXIndexArray.Key = RLNameStringMarker.MarkerXIndex;
			_scpiExtender.SetArrayScpiCommand(m_markerXIndexArray, null); // Obsolete
			_scpiExtender.SetArrayScpiQuery(m_markerXIndexArray, null); // Obsolete
			m_markerXIndexArray.CustomerVisible = true;
			m_markerXIndexArray.DefaultValue = 0.0;
			m_markerXIndexArray.DisabledErrorMessage = "";
			m_markerXIndexArray.SaveRecallType = SaveRecallType.InternalLabview;
			m_markerXIndexArray.Size = 0;
#endregion

#region New Pragama Macro For LabView Landing Spot: 2/20/2008
			// Within this class, the any-marker flag receives only null SCPI paths. It has a
			// default of false and no per-marker elements.
			m_isAnyMarkerOn.CustomerVisible = true;
			m_isAnyMarkerOn.DisabledErrorMessage = "";
			m_isAnyMarkerOn.DisplayName = "";
			m_isAnyMarkerOn.FormatProvider = null;
			m_isAnyMarkerOn.FormattedValue = "Off";
			m_isAnyMarkerOn.Key = RLNameStringMarker.IsAnyMarkerOn;
			m_isAnyMarkerOn.SaveRecallType = SaveRecallType.InternalLabview;
			_scpiExtender.SetScpiCommand(m_isAnyMarkerOn, null);
			_scpiExtender.SetScpiQuery(m_isAnyMarkerOn, null);
			// If another object needs this, this one needs a different name.
			m_isAnyMarkerOn.Value = false;
			m_isAnyMarkerOn.WrapAround = true;
			// The per-marker function flags start at size 0. A later block resizes them to
			// MARKER_NUM, and no real SCPI path is registered for them here.
			m_isMarkerFctnOnArray.Key = RLNameStringMarker.IsMarkerFctnOn;
			_scpiExtender.SetArrayScpiCommand(m_isMarkerFctnOnArray, null); // Obsolete
			_scpiExtender.SetArrayScpiQuery(m_isMarkerFctnOnArray, null); // Obsolete
			m_isMarkerFctnOnArray.CustomerVisible = true;
			m_isMarkerFctnOnArray.DefaultValue = false;
			m_isMarkerFctnOnArray.DisabledErrorMessage = "";
			m_isMarkerFctnOnArray.SaveRecallType = SaveRecallType.InternalLabview;
			m_isMarkerFctnOnArray.Size = 0;
#endregion

#region New Pragama Macro For LabView Landing Spot: 3/3/2008!
			// First pass for absolute X. The later block sizes it and sets per-element defaults,
			// but registers no non-null SCPI path.
			m_markerAbsXArray.Key = RLNameStringMarker.MarkerAbsXPosition;
			_scpiExtender.SetArrayScpiCommand(m_markerAbsXArray, null); // Obsolete
			_scpiExtender.SetArrayScpiQuery(m_markerAbsXArray, null); // Obsolete
			m_markerAbsXArray.CustomerVisible = true;
			m_markerAbsXArray.DefaultValue = 0.0;
			m_markerAbsXArray.DisabledErrorMessage = "";
			m_markerAbsXArray.SaveRecallType = SaveRecallType.InternalLabview;
			m_markerAbsXArray.Size = 0;
#endregion

#region New pragama macros: !2/6/2008
			// The E5 format of zero is "0.00000E+00", which matches the FormattedValue set here.
			// Initialize later pins the value and switches the save type to InternalStateFile.
			m_fakeCenterFreq.Key = RLNameStringMarker.FakeCenterFreq;
			m_fakeCenterFreq.CustomerVisible = true;
			m_fakeCenterFreq.DisabledErrorMessage = "";
			m_fakeCenterFreq.DisplayName = "";
			m_fakeCenterFreq.DynamicMax = null;
			m_fakeCenterFreq.DynamicMin = null;
			m_fakeCenterFreq.EntryQuantizer =  null;
			m_fakeCenterFreq.FormatString = "{0:E5}";
			m_fakeCenterFreq.FormattedValue = "0.00000E+00";
			m_fakeCenterFreq.NanAllowed = false;
			m_fakeCenterFreq.SaveRecallType = SaveRecallType.InternalLabview;
			_scpiExtender.SetScpiCommand(m_fakeCenterFreq, null);
			_scpiExtender.SetScpiQuery(m_fakeCenterFreq, null);

			// Same setup as the center value, with null SCPI paths. The later block pins it to 50.
			m_fakeSpan.Key = RLNameStringMarker.FakeSpan;
			m_fakeSpan.CustomerVisible = true;
			m_fakeSpan.DisabledErrorMessage = "";
			m_fakeSpan.DisplayName = "";
			m_fakeSpan.DynamicMax = null;
			m_fakeSpan.DynamicMin = null;
			m_fakeSpan.EntryQuantizer = null;
			m_fakeSpan.FormatString = "{0:E5}";
			m_fakeSpan.FormattedValue = "0.00000E+00";
			m_fakeSpan.NanAllowed = false;
			m_fakeSpan.SaveRecallType = SaveRecallType.InternalLabview;
			_scpiExtender.SetScpiCommand(m_fakeSpan, null);
			_scpiExtender.SetScpiQuery(m_fakeSpan, null);

			// At the array level the full Int32 range is allowed. The default is derived later
			// from the trace array.
			m_fakeMarkerTraceArray.Key = RLNameStringMarker.FakeMarkerTrace;
			_scpiExtender.SetArrayScpiCommand(m_fakeMarkerTraceArray, null); // Obsolete
			_scpiExtender.SetArrayScpiQuery(m_fakeMarkerTraceArray, null); // Obsolete
			m_fakeMarkerTraceArray.CustomerVisible = true;
			m_fakeMarkerTraceArray.DefaultValue = 0;
			m_fakeMarkerTraceArray.DisabledErrorMessage = "";
			m_fakeMarkerTraceArray.MaximumValue = Int32.MaxValue;
			m_fakeMarkerTraceArray.MinimumValue = Int32.MinValue;
			m_fakeMarkerTraceArray.SaveRecallType = SaveRecallType.InternalLabview;
			m_fakeMarkerTraceArray.Size = 0;
#endregion



#region WrapIn

			// Final setup of the X array. It gets MARKER_NUM elements, and each element is keyed
			// by its zero-based offset and named by its one-based marker number.
			m_markerXArray.Key = RLNameStringMarker.MarkerXPosition;
			m_markerXArray.Size = MARKER_NUM;
			m_markerXArray.SaveRecallType = SaveRecallType.InternalLabview;

            for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				// For example, offset 0 gets key "0" and display name "Marker1", and offset 11
				// gets key "11" and "Marker12".
				m_markerXArray[markerNumberOffset].Key = markerNumberOffset.ToString();
				m_markerXArray[markerNumberOffset].DisplayName = "Marker" + (markerNumberOffset + 1).ToString();
				// NanAllowed has to be true for the NaN default to be an accepted value. A marker
				// with no X position then reads NaN instead of 0.
				m_markerXArray[markerNumberOffset].NanAllowed = true;
				m_markerXArray[markerNumberOffset].DefaultValue = Double.NaN;
				m_markerXArray[markerNumberOffset].MinValue = Double.MinValue;
				m_markerXArray[markerNumberOffset].MaxValue = Double.MaxValue;
				m_markerXArray[markerNumberOffset].AllowReentrantCalls = true;
				m_markerXArray[markerNumberOffset].FormatString = "{0:A5}";
				// A step or knob turn moves the X value by 0.5.
				m_markerXArray[markerNumberOffset].StepProvider = new ConstantStepProvider(0.5);
				m_markerXArray[markerNumberOffset].RpgProvider = new ConstantStepProvider(0.5);
			} 
			// 3/6/2008: I didn't change the following messy string to ":CALCulate:TCDPower:MARKer<12>:X >"  to avoid risk.
			_scpiExtender.SetArrayScpiCommand(m_markerXArray, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:X");
			_scpiExtender.SetArrayScpiQuery(m_markerXArray, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:X");

			// Each alias path is registered twice, once with only the first of the three flags set
			// and once with only the second. Every array alias below follows the same pattern.
			_scpiExtender.SetArrayScpiAlias(m_markerXArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:X", true, false, false);
			_scpiExtender.SetArrayScpiAlias(m_markerXArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:X", false, true, false);
#endregion

#region WrapIn  New pragma macros: 3/3/2008
			// Absolute X gets MARKER_NUM elements keyed by offset and defaulting to NaN. Unlike X,
			// it gets no display name, format or step provider.
			m_markerAbsXArray.Key = RLNameStringMarker.MarkerAbsXPosition;
			m_markerAbsXArray.Size = MARKER_NUM;
			m_markerAbsXArray.SaveRecallType = SaveRecallType.InternalLabview;

			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				m_markerAbsXArray[markerNumberOffset].Key = markerNumberOffset.ToString();
				m_markerAbsXArray[markerNumberOffset].NanAllowed = true;

				m_markerAbsXArray[markerNumberOffset].DefaultValue = Double.NaN;

				m_markerAbsXArray[markerNumberOffset].MinValue = Double.MinValue; 
				m_markerAbsXArray[markerNumberOffset].MaxValue = Double.MaxValue; 
				m_markerAbsXArray[markerNumberOffset].AllowReentrantCalls = true;
			} 
#endregion
#region WrapIn  New pragma macros: 3/3/2008
			// Unlike X, the index array's elements receive no per-element Key or display name. Its
			// SCPI paths add ":POSition" to the X path.
			m_markerXIndexArray.Key = RLNameStringMarker.MarkerXIndex;
			m_markerXIndexArray.Size = MARKER_NUM;
			m_markerXIndexArray.SaveRecallType = SaveRecallType.InternalLabview;

			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				m_markerXIndexArray[markerNumberOffset].NanAllowed = true;
				m_markerXIndexArray[markerNumberOffset].DefaultValue = Double.NaN;
				m_markerXIndexArray[markerNumberOffset].MinValue = Double.MinValue;
				m_markerXIndexArray[markerNumberOffset].MaxValue = Double.MaxValue;
				m_markerXIndexArray[markerNumberOffset].AllowReentrantCalls = true;
			} 
			// 3/6/2008: I didn't change the following messy string to ":CALCulate:TCDPower:MARKer<12>:X >"  to avoid risk.
			_scpiExtender.SetArrayScpiCommand(m_markerXIndexArray, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition");
			_scpiExtender.SetArrayScpiQuery(m_markerXIndexArray,   "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition");

			_scpiExtender.SetArrayScpiAlias(m_markerXIndexArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition", true, false, false); //2/26/2008: should not reset marker X's reset ok .
			_scpiExtender.SetArrayScpiAlias(m_markerXIndexArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:X:POSition", false, true, false);
#endregion

#region WrapIn  New pragma for LabVIEW 2/20/2008
			// Y is saved as InternalStateFile, while most marker arrays here are saved as
			// InternalLabview.
			m_markerYArray.Key = RLNameStringMarker.MarkerYPosition;
			m_markerYArray.Size = MARKER_NUM;
			m_markerYArray.SaveRecallType = SaveRecallType.InternalStateFile;

			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				m_markerYArray[markerNumberOffset].NanAllowed = true;
				m_markerYArray[markerNumberOffset].FormatString = "{0:A5}";
				m_markerYArray[markerNumberOffset].DefaultValue = Double.NaN;
				m_markerYArray[markerNumberOffset].MaxValue = Double.MaxValue;
				m_markerYArray[markerNumberOffset].MinValue = Double.MinValue;
				m_markerYArray[markerNumberOffset].AllowReentrantCalls = true;
			}
			// This command gets the y position of the absolute power.
			_scpiExtender.SetArrayScpiQuery(m_markerYArray, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:Y");
			// The alias is registered only with the second flag set. No command path is registered
			// for Y anywhere in Initialize.
			_scpiExtender.SetArrayScpiAlias(m_markerYArray, ":CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:Y", false, true, false);
#endregion

#region New pragma for LabVIEW 2/20/2008
			// From here on, the key, size and SCPI paths apply to the new enum-typed instance, not
			// to the one made in CreateDataObjects.
			m_markerType = EnumParameterArray<MarkerType>.EasyCreateEnumParameterArray(MarkerType.OffArr, true);
			m_markerType.Key = RLNameStringMarker.MarkerType;
			m_markerType.Size = MARKER_NUM;
			_scpiExtender.SetArrayScpiCommand(m_markerType, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:MODE");
			_scpiExtender.SetArrayScpiQuery(m_markerType, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:MODE");
			_scpiExtender.SetArrayScpiAlias(m_markerType, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:MODE", true, false, false);
			_scpiExtender.SetArrayScpiAlias(m_markerType, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:MODE", false, true, false);

			m_markerType.SaveRecallType = SaveRecallType.InternalLabview;
			// Each element's default and current value are both set to OffArr, so every marker
			// starts in that mode.
			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				m_markerType[markerNumberOffset].Key = markerNumberOffset.ToString();

				m_markerType[markerNumberOffset].DefaultValue = MarkerType.OffArr;
				m_markerType[markerNumberOffset].Value = MarkerType.OffArr;
				m_markerType[markerNumberOffset].AllowReentrantCalls = true;
			}

#endregion

#region New pragama for LabView type: 
			// Remove Multi Marker Item:  "Noise(Multi), PowerMinusSym (Multi), Power And Symbol (Multi), PowerAndMaxSym (Multi)
			m_markerTrace = EnumParameterArray<RLMarkerTrace>.EasyCreateEnumParameterArray(RLMarkerTrace.CodeDomainPower, true);
			// m_markerTrace now refers to the enum array created on the line above. The default is
			// set at the array level here and again on each element in the loop.
			m_markerTrace.Key = RLNameStringMarker.MarkerTrace;
			m_markerTrace.Size = MARKER_NUM;
			m_markerTrace.DefaultValue = RLMarkerTrace.CodeDomainPower;
			_scpiExtender.SetArrayScpiCommand(m_markerTrace, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:TRACe");
			_scpiExtender.SetArrayScpiQuery(m_markerTrace, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:TRACe"); 
			_scpiExtender.SetArrayScpiAlias(m_markerTrace, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:TRACe", true, false, false);
			_scpiExtender.SetArrayScpiAlias(m_markerTrace, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:TRACe", false, true, false);
			m_markerTrace.SaveRecallType = SaveRecallType.InternalLabview;
			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				m_markerTrace[markerNumberOffset].Key = markerNumberOffset.ToString();
				m_markerTrace[markerNumberOffset].DefaultValue = RLMarkerTrace.CodeDomainPower;
				m_markerTrace[markerNumberOffset].AllowReentrantCalls = true;
			}

			// References are one-based marker numbers, from 1 to MARKER_NUM. Step and knob both
			// move through them one at a time.
			m_markerRefArray.Key = RLNameStringMarker.MarkerRefTrace;
			m_markerRefArray.Size = MARKER_NUM;
			m_markerRefArray.MaximumValue =  MARKER_NUM;
			m_markerRefArray.MinimumValue = 1;
			_scpiExtender.SetArrayScpiCommand(m_markerRefArray, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:REFerence");
			_scpiExtender.SetArrayScpiQuery(m_markerRefArray, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:REFerence");

			_scpiExtender.SetArrayScpiAlias(m_markerRefArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:REFerence", true, false, false);
			_scpiExtender.SetArrayScpiAlias(m_markerRefArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:REFerence", false, true, false);

			m_markerRefArray.SaveRecallType = SaveRecallType.InternalLabview;
			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				m_markerRefArray[markerNumberOffset].Key = markerNumberOffset.ToString();
				m_markerRefArray[markerNumberOffset].AllowReentrantCalls = true;
				m_markerRefArray[markerNumberOffset].StepProvider = new LinearSequenceProvider(1.0);
				m_markerRefArray[markerNumberOffset].RpgProvider = new LinearSequenceProvider(1.0);
				// Each marker defaults to the next marker's number and the last one wraps to the
				// first. For example, offset 0 (marker 1) defaults to 2, offset 10 defaults to 12,
				// and offset 11 (marker 12) defaults to 1, so no marker defaults to itself.
				if (markerNumberOffset != (MARKER_NUM - 1))
					m_markerRefArray[markerNumberOffset].DefaultValue = markerNumberOffset + 2;
				else
					m_markerRefArray[markerNumberOffset].DefaultValue = 1;
			}
			
			// Final setup of the state array. It registers the STATe paths and sets every
			// element's default and current value to false, so all markers start off.
			m_markerStateArray.Key = RLNameStringMarker.MarkerState;
			m_markerStateArray.Size = MARKER_NUM;
			_scpiExtender.SetArrayScpiCommand(m_markerStateArray, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:STATe");
			_scpiExtender.SetArrayScpiQuery(m_markerStateArray,   "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:STATe");

			_scpiExtender.SetArrayScpiAlias(m_markerStateArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:STATe", true, false, false); 
			_scpiExtender.SetArrayScpiAlias(m_markerStateArray, "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:STATe", false, true, false);

			m_markerStateArray.SaveRecallType = SaveRecallType.InternalLabview;
			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				m_markerStateArray[markerNumberOffset].Key = markerNumberOffset.ToString();
				m_markerStateArray[markerNumberOffset].DefaultValue = false;
				m_markerStateArray[markerNumberOffset].Value = false;
				m_markerStateArray[markerNumberOffset].AllowReentrantCalls = true;
			}
#endregion

#region New pragama for LabView type:2/6/2008
			// The selected marker is a single one-based value from 1 to MARKER_NUM. To index a
			// per-marker array it has to be reduced by 1; for example, marker 12 is offset 11.
			m_selectedMarker.Key = RLNameStringMarker.SelectedMarker;
			m_selectedMarker.MaxValue = MARKER_NUM;
			m_selectedMarker.MinValue = 1;
			m_selectedMarker.DefaultValue = (Int32)1;
			m_selectedMarker.Value = (Int32)1;
			m_selectedMarker.SaveRecallType = SaveRecallType.InternalLabview; 

			// The coupling flag is a single parameter. Its path uses "<>" with no count, and
			// SetScpiAlias takes two flags here instead of the three used for arrays.
			m_markerCoupling.Key = RLNameStringMarker.MarkerCoupling;
			m_markerCoupling.DefaultValue = false;
			m_markerCoupling.SaveRecallType = SaveRecallType.InternalLabview;
			_scpiExtender.SetScpiCommand(m_markerCoupling, ":CALCulate:TCDPower:MARKer<>:COUPle[:STATe]");
			_scpiExtender.SetScpiQuery(m_markerCoupling, ":CALCulate:TCDPower:MARKer<>:COUPle[:STATe]");

			_scpiExtender.SetScpiAlias(m_markerCoupling, ":CALCulate:CDPower:MS:MARKer<>:COUPle[:STATe]", true, false);
			_scpiExtender.SetScpiAlias(m_markerCoupling, ":CALCulate:CDPower:MS:MARKer<>:COUPle[:STATe]", false, true);

			// 2/20/2008
			m_isMarkerFctnOnArray.Key = RLNameStringMarker.IsMarkerFctnOn;
			// The first pass left this array at size 0. It now gets one flag per marker, each
			// defaulting to false.
			m_isMarkerFctnOnArray.Size = MARKER_NUM;
			m_isMarkerFctnOnArray.DefaultValue = false;
			m_isMarkerFctnOnArray.SaveRecallType = SaveRecallType.InternalLabview;

			m_isAnyMarkerOn.Key = RLNameStringMarker.IsAnyMarkerOn;
			m_isAnyMarkerOn.DefaultValue = false;  // It doesn't make sense to set this to be "true" by default.
			m_isAnyMarkerOn.SaveRecallType = SaveRecallType.InternalLabview;

			// Default, maximum and minimum are all 25.0, so 25 is the only value this parameter
			// accepts. The span below is pinned to 50 the same way.
			m_fakeCenterFreq.Key = RLNameStringMarker.FakeCenterFreq;
			m_fakeCenterFreq.DefaultValue = 25.0;
			m_fakeCenterFreq.MaxValue = 25.0;
			m_fakeCenterFreq.MinValue = 25.0;
			m_fakeCenterFreq.SaveRecallType = SaveRecallType.InternalStateFile;

			m_fakeSpan.Key = RLNameStringMarker.FakeSpan;
			m_fakeSpan.DefaultValue = 50.0;
			m_fakeSpan.MaxValue = 50.0;
			m_fakeSpan.MinValue = 50.0;
			m_fakeSpan.SaveRecallType = SaveRecallType.InternalStateFile;

			m_fakeMarkerTraceArray.Key = RLNameStringMarker.FakeMarkerTrace;
			m_fakeMarkerTraceArray.Size = MARKER_NUM;
            // 4/23/2008: RL is designed so that the first three value has to be the first three as in RLMarkerTrace.
			m_fakeMarkerTraceArray.DefaultValue = (Int32) (RLMarkerTrace)m_markerTrace.DefaultValue + 1;

			m_fakeMarkerTraceArray.SaveRecallType = SaveRecallType.InternalStateFile;
#endregion

#region Wrapin Pragma: 3/3/2008:   no defaults, 1:1 corespondence .
			// The symbol array gets no per-element Key and no SaveRecallType in this class, and
			// its paths end in ":SYMBol".
			m_markerInSymbol.Key = RLNameStringMarker.MarkerInSymbol;
			m_markerInSymbol.Size = MARKER_NUM;
			for (Int32 markerNumberOffset = 0; markerNumberOffset < MARKER_NUM; markerNumberOffset++)
			{
				// iFunc is the one-based marker number, so offset 0 is shown as "Marker #1".
				Int32 iFunc;
				iFunc = markerNumberOffset + 1;

				m_markerInSymbol[markerNumberOffset].DisplayName	= "Marker #" + iFunc.ToString();
				// Values show two decimals followed by the suffix; for example, 3.456 displays as
				// "3.46" with "symbols" after it.
				m_markerInSymbol[markerNumberOffset].FormatString = "{0:F2}";
				m_markerInSymbol[markerNumberOffset].FormattedValueSuffix = "symbols";
				m_markerInSymbol[markerNumberOffset].NanAllowed = true;
				m_markerInSymbol[markerNumberOffset].DefaultValue = 0.0;
				m_markerInSymbol[markerNumberOffset].MaxValue = Double.MaxValue;
				m_markerInSymbol[markerNumberOffset].MinValue = Double.MinValue;
				m_markerInSymbol[markerNumberOffset].StepProvider = new ConstantStepProvider(1.0);
				m_markerInSymbol[markerNumberOffset].RpgProvider = new ConstantStepProvider(1.0);
			}

			// 3/6/2008: I didn't change the following messy string to ":CALCulate:TCDPower:MARKer<12>:SYMB >"  to avoid risk.
			_scpiExtender.SetArrayScpiCommand(m_markerInSymbol, "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol");
			_scpiExtender.SetArrayScpiQuery(m_markerInSymbol,   "CALCulate:TCDPower:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol");

			_scpiExtender.SetArrayScpiAlias(m_markerInSymbol,    "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol", true, false, false); //2/26/2008: should not reset marker X's reset ok .
			_scpiExtender.SetArrayScpiAlias(m_markerInSymbol,    "CALCulate:CDPower:MS:MARKer<" + MARKER_NUM.ToString() + ">:SYMBol", false, true, false);
#endregion

#region New pragmas:  Immediate Actions 2/6/2008
			// Both the primary and the alias are wrapped in a plain Action around MarkerAOff.
			// Their paths use "<>" because the action is not addressed to one marker.
			m_markerAOff.CallbackDelegate = new Action(m_theMeas.MarkerAOff);
			m_markerAOffAlias.CallbackDelegate = new Action(m_theMeas.MarkerAOff);
			_scpiExtender.SetImmediateActionCommand(m_markerAOff, ":CALCulate:TCDPower:MARKer<>:AOFF");
			_scpiExtender.SetImmediateActionCommand(m_markerAOffAlias, ":CALCulate:CDPower:MS:MARKer<>:AOFF");

			// Since ImmediateActions are not estimated, the labview code would take zero time to execute unless specifeied here..
			m_markerMax.CallbackDelegate = null;
			// First pass for the peak-search actions: null callback, null parameters, and IsArray
			// set so each action is addressed per marker. The real callbacks are assigned in the
			// last WrapIn block.
			m_markerMax.CustomerVisible = true;
			m_markerMax.DisabledErrorMessage = "";
			m_markerMax.IsArray = true;
			m_markerMax.MethodParameters = null;
			m_markerMax.ScpiParameters = null;

			m_markerMaxAlias.CallbackDelegate = null;
			m_markerMaxAlias.CustomerVisible = true;
			m_markerMaxAlias.DisabledErrorMessage = "";
			m_markerMaxAlias.IsArray = true;
			m_markerMaxAlias.MethodParameters = null;
			m_markerMaxAlias.ScpiParameters = null;

			// Same first-pass settings as the maximum pair, applied to next-lower and its alias.
			m_markerNextLower.CallbackDelegate = null;
			m_markerNextLower.CustomerVisible = true;
			m_markerNextLower.DisabledErrorMessage = "";
			m_markerNextLower.IsArray = true;
			m_markerNextLower.MethodParameters = null;             
			m_markerNextLower.ScpiParameters = null;

			m_markerNextLowerAlias.CallbackDelegate = null;
			m_markerNextLowerAlias.CustomerVisible = true;
			m_markerNextLowerAlias.DisabledErrorMessage = "";
			m_markerNextLowerAlias.IsArray = true;
			m_markerNextLowerAlias.MethodParameters = null;             
			m_markerNextLowerAlias.ScpiParameters = null;
            
			// Same first-pass settings, for next-higher and its alias.
			m_markerNextHigher.CallbackDelegate = null;
			m_markerNextHigher.CustomerVisible = true;
			m_markerNextHigher.DisabledErrorMessage = "";
			m_markerNextHigher.IsArray = true;
			m_markerNextHigher.MethodParameters = null;             
			m_markerNextHigher.ScpiParameters = null;
			
			m_markerNextHigherAlias.CallbackDelegate = null;
			m_markerNextHigherAlias.CustomerVisible = true;
			m_markerNextHigherAlias.DisabledErrorMessage = "";
			m_markerNextHigherAlias.IsArray = true;
			m_markerNextHigherAlias.MethodParameters = null;             
			m_markerNextHigherAlias.ScpiParameters = null;

			// I have to deal with left and right starts here.
			m_markerNextLeft.CallbackDelegate = null;
			// Same first-pass settings, for next-left and its alias.
			m_markerNextLeft.CustomerVisible = true;
			m_markerNextLeft.DisabledErrorMessage = "";
			m_markerNextLeft.IsArray = true;
			m_markerNextLeft.MethodParameters = null;             
			m_markerNextLeft.ScpiParameters = null;
			
			m_markerNextLeftAlias.CallbackDelegate = null;
			m_markerNextLeftAlias.CustomerVisible = true;
			m_markerNextLeftAlias.DisabledErrorMessage = "";
			m_markerNextLeftAlias.IsArray = true;
			m_markerNextLeftAlias.MethodParameters = null;            
			m_markerNextLeftAlias.ScpiParameters = null;
            
			// Same first-pass settings, for next-right and its alias.
			m_markerNextRight.CallbackDelegate = null;
			m_markerNextRight.CustomerVisible = true;
			m_markerNextRight.DisabledErrorMessage = "";
			m_markerNextRight.IsArray = true;
			m_markerNextRight.MethodParameters = null;             
			m_markerNextRight.ScpiParameters = null;
			
			m_markerNextRightAlias.CallbackDelegate = null;
			m_markerNextRightAlias.CustomerVisible = true;
			m_markerNextRightAlias.DisabledErrorMessage = "";
			m_markerNextRightAlias.IsArray = true;
			m_markerNextRightAlias.MethodParameters = null;             
			m_markerNextRightAlias.ScpiParameters = null;
			// I have to deal with left and right ends here.
           
			m_markerMin.CallbackDelegate = null;
			// Same first-pass settings, for minimum and its alias.
			m_markerMin.CustomerVisible = true;
			m_markerMin.DisabledErrorMessage = "";
			m_markerMin.IsArray = true;
			m_markerMin.MethodParameters = null;             
			m_markerMin.ScpiParameters = null;

			m_markerMinAlias.CallbackDelegate = null;
			m_markerMinAlias.CustomerVisible = true;
			m_markerMinAlias.DisabledErrorMessage = "";
			m_markerMinAlias.IsArray = true;
			m_markerMinAlias.MethodParameters = null;             
			m_markerMinAlias.ScpiParameters = null;
            
			// Same first-pass settings, for peak-to-peak and its alias.
			m_markerPkToPk.CallbackDelegate = null;
			m_markerPkToPk.CustomerVisible = true;
			m_markerPkToPk.DisabledErrorMessage = "";
			m_markerPkToPk.IsArray = true;
			m_markerPkToPk.MethodParameters = null;             
			m_markerPkToPk.ScpiParameters = null;

			m_markerPkToPkAlias.CallbackDelegate = null;
			m_markerPkToPkAlias.CustomerVisible = true;
			m_markerPkToPkAlias.DisabledErrorMessage = "";
			m_markerPkToPkAlias.IsArray = true;
			m_markerPkToPkAlias.MethodParameters = null;             
			m_markerPkToPkAlias.ScpiParameters = null;
#endregion

#region WrapIn: New pragama macros 2/6/2008
			// The continuous-peak paths use a literal "<12>" rather than MARKER_NUM, and they are
			// registered before this array's key and size are set. The square brackets mark the
			// SCPI node STATe as optional.
			_scpiExtender.SetArrayScpiCommand(m_continuousPeakSearch, ":CALCulate:TCDPower:MARKer<12>:CPEak[:STATe]"); 
			_scpiExtender.SetArrayScpiQuery(m_continuousPeakSearch, ":CALCulate:TCDPower:MARKer<12>:CPEak[:STATe]");
			_scpiExtender.SetArrayScpiAlias(m_continuousPeakSearch,   ":CALCulate:CDPower:MS:MARKer<12>:CPEak[:STATe]", true, false, false); //2/26/2008: should not reset marker X's reset ok .
			_scpiExtender.SetArrayScpiAlias(m_continuousPeakSearch,   ":CALCulate:CDPower:MS:MARKer<12>:CPEak[:STATe]", false, true, false);
			m_continuousPeakSearch.CustomerVisible = true;
			m_continuousPeakSearch.DefaultValue = false;
			m_continuousPeakSearch.DisabledErrorMessage = "";
			m_continuousPeakSearch.Key = RLNameStringMarker.ContinuousPeakSearch;
			m_continuousPeakSearch.SaveRecallType = SaveRecallType.InstrumentModeState;
			// With Size set to MARKER_NUM, each marker gets its own continuous-peak flag,
			// defaulting to false.
			m_continuousPeakSearch.Size = MARKER_NUM; // one on/off for each marker



			// Each primary action now wraps a measurement method in PeakSearchDelegate, so
			// invoking it passes a marker number to that method; for example, the maximum action
			// calls MarkerMax.
			m_markerMax.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerMax);
			_scpiExtender.SetImmediateActionCommand(m_markerMax, ":CALCulate:TCDPower:MARKer<12>:MAXimum");  

			m_markerNextLower.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextLower);
			// Next-lower is registered under two paths, LOWer and NEXT, and both reach
			// MarkerNextLower.
			_scpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:TCDPower:MARKer<12>:MAXimum:LOWer");
			_scpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:TCDPower:MARKer<12>:MAXimum:NEXT");
            
			m_markerNextHigher.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextHigher);
			_scpiExtender.SetImmediateActionCommand(m_markerNextHigher, ":CALCulate:TCDPower:MARKer<12>:MAXimum:HIGHer");
			
			m_markerNextLeft.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextLeft);
			_scpiExtender.SetImmediateActionCommand(m_markerNextLeft, ":CALCulate:TCDPower:MARKer<12>:MAXimum:LEFT");
			
			m_markerNextRight.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextRight);
			_scpiExtender.SetImmediateActionCommand(m_markerNextRight, ":CALCulate:TCDPower:MARKer<12>:MAXimum:RIGHt");
			
			m_markerMin.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerMin);
			_scpiExtender.SetImmediateActionCommand(m_markerMin, ":CALCulate:TCDPower:MARKer<12>:MINimum");
			
			m_markerPkToPk.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerPkToPk);
			_scpiExtender.SetImmediateActionCommand(m_markerPkToPk, ":CALCulate:TCDPower:MARKer<12>:PTPeak");

			// Each alias action receives a delegate over the same method as its primary
			// counterpart, built here as a new PeakSearchDelegate.
			m_markerMaxAlias.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerMax);
			_scpiExtender.SetImmediateActionCommand(m_markerMax, ":CALCulate:CDPower:MS:MARKer<12>:MAXimum");  

			m_markerNextLowerAlias.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextLower);
			_scpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:CDPower:MS:MARKer<12>:MAXimum:LOWer");
			_scpiExtender.SetImmediateActionCommand(m_markerNextLower, ":CALCulate:CDPower:MS:MARKer<12>:MAXimum:NEXT");
            
			m_markerNextHigherAlias.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextHigher);
			_scpiExtender.SetImmediateActionCommand(m_markerNextHigher, ":CALCulate:CDPower:MS:MARKer<12>:MAXimum:HIGHer");
			
			m_markerNextLeftAlias.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextLeft);
			_scpiExtender.SetImmediateActionCommand(m_markerNextLeft, ":CALCulate:CDPower:MS:MARKer<12>:MAXimum:LEFT");
			
			m_markerNextRightAlias.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerNextRight);
			_scpiExtender.SetImmediateActionCommand(m_markerNextRight, ":CALCulate:CDPower:MS:MARKer<12>:MAXimum:RIGHt");
			
			m_markerMinAlias.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerMin);
			_scpiExtender.SetImmediateActionCommand(m_markerMin, ":CALCulate:CDPower:MS:MARKer<12>:MINimum");
			
			m_markerPkToPkAlias.CallbackDelegate = new PeakSearchDelegate (m_theMeas.MarkerPkToPk);
			_scpiExtender.SetImmediateActionCommand(m_markerPkToPk, ":CALCulate:CDPower:MS:MARKer<12>:PTPeak");
#endregion
			




			// First pass for the despread pair, with the same settings as the peak-search actions:
			// null callback, IsArray true and null parameters.
			m_markerDespread.CallbackDelegate = null;
			m_markerDespread.CustomerVisible = true;
			m_markerDespread.DisabledErrorMessage = "";
			m_markerDespread.IsArray = true;
			m_markerDespread.MethodParameters = null;
			m_markerDespread.ScpiParameters = null;
            
			m_markerDespreadAlias.CallbackDelegate = null;
			m_markerDespreadAlias.CustomerVisible = true;
			m_markerDespreadAlias.DisabledErrorMessage = "";
			m_markerDespreadAlias.IsArray = true;
			m_markerDespreadAlias.MethodParameters = null;
			m_markerDespreadAlias.ScpiParameters = null;
#region WrapIn: New pragama macro 2/6/2008
			// Both despread actions wrap MarkerDespread, which takes a marker number. In their
			// paths, "[:SET]" is an optional SCPI node.
			m_markerDespread.CallbackDelegate = new MarkerDespreadDelegate (m_theMeas.MarkerDespread);
			m_markerDespreadAlias.CallbackDelegate = new MarkerDespreadDelegate (m_theMeas.MarkerDespread);
			_scpiExtender.SetImmediateActionCommand(m_markerDespread, ":CALCulate:TCDPower:MARKer<12>[:SET]:DESPread");
			_scpiExtender.SetImmediateActionCommand(m_markerDespreadAlias, ":CALCulate:CDPower:MS:MARKer<12>[:SET]:DESPread");
#endregion

		}
		#endregion

	}
}

/*
 * Builds the marker state for one measurement: a parameter array for each per-marker property,
 * sized from the marker count in the shared _data map, plus a few single settings and action
 * objects. The constructor reads the marker and trace counts first, because they size every array
 * and bound the index ranges. It then creates each parameter with its key, range, default and step
 * providers, and stores the action objects in _data. Last, it calls SetupScpiCommand, which binds
 * the parameters and several actions to SCPI nodes under :CALCulate:<ScpiName>:MARKer. The static
 * SharingCollection helper works apart from this state.
 */
using System.Collections.Specialized;

namespace BriroDor.Measurements.VSA
{
	/// <summary>
	/// Common marker factory class for MarkerState (derive from this one to add additional markerstate parameters)
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class MarkerStateFactory : VsaStateFactoryBase
	{

		/// <summary>
		/// One-based number of the selected marker, from 1 to the marker count. It is bound under
		/// the DIAGnostic node, not the CALCulate marker node.
		/// </summary>
		private Keysight.SA.Data.IIntParameter _SelectedMarker;

		/// <summary>
		/// For each marker, the one-based number of another marker. The defaults link each marker
		/// to the next one, as traced in the constructor.
		/// </summary>
		private Keysight.SA.Data.IIntParameterArray _MarkerRef;

		/// <summary>
		/// For each marker, the one-based trace it sits on, from 1 to the trace count.
		/// </summary>
		private Keysight.SA.Data.IIntParameterArray _MarkerTraceNum;

		private Keysight.SA.Data.IEnumParameterArray _MarkerMode;

		private Keysight.SA.Data.IBooleanParameterArray _MarkerState;

		private Keysight.SA.Data.IEnumParameterArray _MarkerPolar;

		/// <summary>
		/// _MarkerX and _MarkerXScpi are built the same way and differ only in two respects.
		/// _MarkerX is saved (Local) and bound to the bare marker node and to the band-center
		/// alias. _MarkerXScpi is NotSaved and bound to :X.
		/// </summary>
		private Keysight.SA.Data.IDoubleParameterArray _MarkerX;

		private Keysight.SA.Data.IDoubleParameterArray _MarkerXScpi;

		private Keysight.SA.Data.IDoubleParameterArray _MarkerY;

		private Keysight.SA.Data.IDoubleParameterArray _MarkerYImag;

		/// <summary>
		/// _MarkerZ and _MarkerZScpi follow the same split as X: Z is Local, ZScpi is NotSaved and
		/// bound to :Z.
		/// </summary>
		private Keysight.SA.Data.IDoubleParameterArray _MarkerZ;

		private Keysight.SA.Data.IDoubleParameterArray _MarkerZScpi;

		/// <summary>
		/// A single value, not per marker. It starts at MarkerAdjust.X and is never saved.
		/// </summary>
		private Keysight.SA.Data.IEnumParameter _MarkerAdjust;

		/// <summary>
		/// Each move or marker-to action is one object rather than an array. It is stored in _data
		/// under its own key.
		/// </summary>
		private VsaImmediateActionInt _MarkerMovePeak;

		private VsaImmediateActionInt _MarkerMoveHigher;

		private VsaImmediateActionInt _MarkerMoveLower;

		private VsaImmediateActionInt _MarkerMoveLeft;

		private VsaImmediateActionInt _MarkerMoveRight;

		private VsaImmediateActionInt _MarkerMoveMin;

		private VsaImmediateActionInt _MarkerToCF;

		private VsaImmediateActionInt _MarkerToRefLvl;

		private VsaImmediateActionInt _MarkerToCFStep;

		private VsaImmediateActionInt _MarkerToStart;

		private VsaImmediateActionInt _MarkerToStop;

		private VsaImmediateActionInt _MarkerDeltaToCF;

		private VsaImmediateActionInt _MarkerDeltaToSpan;

		private Keysight.SA.Data.IBooleanParameterArray _MarkerTrackPeak;

		private Keysight.SA.Data.IBooleanParameterArray _MarkerCount;

		/// <summary>
		/// One action for all markers, bound to :AOFF on the node without an array dimension.
		/// </summary>
		private VsaImmediateAction _AllOffMarker;

		private Keysight.SA.Data.IBooleanParameter _MarkerCouple;

		private Keysight.SA.Data.IBooleanParameter _MarkerTable;

		private Keysight.SA.Data.IEnumParameterArray _MarkerBandType;

		private Keysight.SA.Data.IEnumParameterArray _MarkerBandPowerCalc;

		private Keysight.SA.Data.IEnumParameterArray _MarkerBandDensityCalc;

		/// <summary>
		/// Band span has a floor of 0. Band left and right default to double.MinValue and
		/// double.MaxValue and are not saved.
		/// </summary>
		private Keysight.SA.Data.IDoubleParameterArray _MarkerBandSpan;

		private Keysight.SA.Data.IDoubleParameterArray _MarkerBandLeft;

		private Keysight.SA.Data.IDoubleParameterArray _MarkerBandRight;

		/// <summary>
		/// Only stored in _data; SetupScpiCommand gives it no SCPI node.
		/// </summary>
		private VsaImmediateAction _ZeroDeltaMarker;

		/// <summary>
		/// Format pattern. The constructor fills {0} with the measurement's ScpiName, and
		/// SharingCollection fills it with an index.
		/// </summary>
		private static readonly string MyNode = ":CALCulate:{0}:MARKer";

		/// <summary>
		/// MarkerStateFactory constructor.  
		/// </summary>
		public MarkerStateFactory(BriroDor.Application.MeasurementBase meas, bool createMarkerWindowAlias = false)
			: base(meas, "MarkerStateFactory")
		{
			// typeof names this class, so a derived factory also looks up the display-name
			// strings in this class's resources.
			System.Resources.ResourceManager mgr = new System.Resources.ResourceManager(typeof(MarkerStateFactory));

			// Both counts must already be in _data when this constructor runs. Every Size,
			// MaxValue and loop bound below is taken from them.
			int numMarkers = (int)_data[NameStringMarker.NumMarkers];
			int numTraces = (int)_data[NameStringTrace.NumTraces];
			
			//ZERODELTAMKR state factory...
			_ZeroDeltaMarker = new VsaImmediateAction();
			// In this constructor only the action objects are stored in _data by key. The
			// parameters are handed to SetupScpiCommand at the end.
			_data[NameStringMarker.ZeroDeltaMarker] = _ZeroDeltaMarker;
			 

			//MarkerState state factory...
			_SelectedMarker = new Keysight.SA.Data.IntParameter();
			_SelectedMarker.Key = NameStringMarker.SelectedMarker;
			// Marker numbers are one-based, so a value of 1 to numMarkers is valid and marker 1 is
			// selected by default.
			_SelectedMarker.MinValue = 1;
			_SelectedMarker.MaxValue = numMarkers;
			_SelectedMarker.DefaultValue = 1;
			_SelectedMarker.Value = _SelectedMarker.DefaultValue;
			// Local parameters take part in save and recall. XScpi, ZScpi, the adjust setting and
			// band left/right are marked NotSaved instead.
			_SelectedMarker.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerRef = new Keysight.SA.Data.IntParameterArray();
			_MarkerRef.Key = NameStringMarker.MarkerRef;
			// Each element key comes from the array key through MeasUtil.KeyArray, so the array
			// Key must be set before the element loop.
			_MarkerRef.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerRef[i].Key = MeasUtil.KeyArray(_MarkerRef.Key, i);
				_MarkerRef[i].MinValue = 1;
				_MarkerRef[i].MaxValue = numMarkers;
				// The default links each marker to the next one and wraps at the end. With 4
				// markers, i=0..3 gives 2, 3, 4, 1. With 1 marker, (0+1)%1+1 is 1, so the marker
				// refers to itself.
				_MarkerRef[i].DefaultValue = (i + 1) % numMarkers + 1;
				_MarkerRef[i].Value = _MarkerRef[i].DefaultValue;
			}
			_MarkerRef.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerTraceNum = new Keysight.SA.Data.IntParameterArray();
			_MarkerTraceNum.Key = NameStringMarker.MarkerTraceNum;
			_MarkerTraceNum.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerTraceNum[i].Key = MeasUtil.KeyArray(_MarkerTraceNum.Key, i);
				_MarkerTraceNum[i].MinValue = 1;
				// Trace numbers are one-based, from 1 to numTraces; every marker starts on trace
				// 1.
				_MarkerTraceNum[i].MaxValue = numTraces;
				_MarkerTraceNum[i].DefaultValue = 1;
				_MarkerTraceNum[i].Value = _MarkerTraceNum[i].DefaultValue;
			}
			_MarkerTraceNum.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			// Enum arrays are built with a null member table. Size is set before the foreach, so
			// that each of the numMarkers elements gets its own member table built from the enum
			// type.
			_MarkerMode = new Keysight.SA.Data.EnumParameterArray<MarkerMode>((Keysight.SA.Data.EnumMemberInfoHashtable)null, true);
			_MarkerMode.Size = numMarkers;
			_MarkerMode.Key = NameStringMarker.MarkerMode;
			foreach (Keysight.SA.Data.IEnumParameter param in _MarkerMode)
			{
				param.Members = new Keysight.SA.Data.EnumMemberInfoHashtable(typeof(MarkerMode), null);
			}
			for (int i = 0; i < numMarkers; i++)
			{
				// Default and Value are set through IDataObject, and Value is copied from
				// DefaultValue, so each marker starts in MarkerMode.Off.
				_MarkerMode[i].Key = MeasUtil.KeyArray(_MarkerMode.Key, i);
				((Keysight.SA.Data.IDataObject)_MarkerMode[i]).DefaultValue = MarkerMode.Off;
				((Keysight.SA.Data.IDataObject)_MarkerMode[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerMode[i]).DefaultValue;
			}
			_MarkerMode.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerState = new Keysight.SA.Data.BooleanParameterArray();
			_MarkerState.Size = numMarkers;
			_MarkerState.Key = NameStringMarker.MarkerState;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerState[i].Key = MeasUtil.KeyArray(_MarkerState.Key, i);
				_MarkerState[i].DefaultValue = false;
				_MarkerState[i].Value = _MarkerState[i].DefaultValue;
			}
			_MarkerState.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			// Same pattern as the mode array; every marker's complex format starts as
			// MarkerPolar.RealImag.
			_MarkerPolar = new Keysight.SA.Data.EnumParameterArray<MarkerPolar>((Keysight.SA.Data.EnumMemberInfoHashtable)null, true);
			_MarkerPolar.Size = numMarkers;
			_MarkerPolar.Key = NameStringMarker.MarkerPolar;
			foreach (Keysight.SA.Data.IEnumParameter param in _MarkerPolar)
			{
				param.Members = new Keysight.SA.Data.EnumMemberInfoHashtable(typeof(MarkerPolar), null);
			}
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerPolar[i].Key = MeasUtil.KeyArray(_MarkerPolar.Key, i);
				((Keysight.SA.Data.IDataObject)_MarkerPolar[i]).DefaultValue = MarkerPolar.RealImag;
				((Keysight.SA.Data.IDataObject)_MarkerPolar[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerPolar[i]).DefaultValue;
			}
			_MarkerPolar.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerX = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerX.Key = NameStringMarker.MarkerX;
			_MarkerX.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerX[i].Key = MeasUtil.KeyArray(_MarkerX.Key, i);
				// i+1 turns the zero-based index into the marker number shown, so index 0 shows as
				// 1. GetString returns null for a missing resource name, and string.Format then
				// throws ArgumentNullException.
				_MarkerX[i].DisplayName = string.Format(mgr.GetString("_MarkerX_DisplayName"), i+1);
				((Keysight.SA.Data.INumericParameter<double>)_MarkerX[i]).MinValue = double.NegativeInfinity;
				((Keysight.SA.Data.INumericParameter<double>)_MarkerX[i]).MaxValue = double.PositiveInfinity;
				((Keysight.SA.Data.IFloatingPointParameter<double>)_MarkerX[i]).NanAllowed = true;
				((Keysight.SA.Data.IDataObject)_MarkerX[i]).DefaultValue = double.NaN;
				((Keysight.SA.Data.IDataObject)_MarkerX[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerX[i]).DefaultValue;
				// The same provider type serves both uses: false for StepProvider and true for
				// RpgProvider, with 120 ticks per revolution. The value is unbounded, allows NaN
				// and starts at NaN.
				_MarkerX[i].StepProvider = new MarkerXStepProvider(false);
				_MarkerX[i].RpgProvider = new MarkerXStepProvider(true);
				_MarkerX[i].RpgTicksPerRevolution = 120;
			}
			_MarkerX.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			// Mirrors _MarkerX in every setting, including the _MarkerX_DisplayName resource and
			// the X step provider. Only its save type and its SCPI node differ.
			_MarkerXScpi = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerXScpi.Key = NameStringMarker.MarkerXScpi;
			_MarkerXScpi.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerXScpi[i].Key = MeasUtil.KeyArray(_MarkerXScpi.Key, i);
				_MarkerXScpi[i].DisplayName = string.Format(mgr.GetString("_MarkerX_DisplayName"), i + 1);
				((Keysight.SA.Data.INumericParameter<double>)_MarkerXScpi[i]).MinValue = double.NegativeInfinity;
				((Keysight.SA.Data.INumericParameter<double>)_MarkerXScpi[i]).MaxValue = double.PositiveInfinity;
				((Keysight.SA.Data.IFloatingPointParameter<double>)_MarkerXScpi[i]).NanAllowed = true;
				((Keysight.SA.Data.IDataObject)_MarkerXScpi[i]).DefaultValue = double.NaN;
				((Keysight.SA.Data.IDataObject)_MarkerXScpi[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerXScpi[i]).DefaultValue;
				_MarkerXScpi[i].StepProvider = new MarkerXStepProvider(false);
				_MarkerXScpi[i].RpgProvider = new MarkerXStepProvider(true);
				_MarkerXScpi[i].RpgTicksPerRevolution = 120;
			}
			// Not saved, so recall restores _MarkerX but leaves this value at whatever it held.
			_MarkerXScpi.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.NotSaved;

			_MarkerY = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerY.Key = NameStringMarker.MarkerY;
			_MarkerY.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerY[i].Key = MeasUtil.KeyArray(_MarkerY.Key, i);
				// Same unbounded, NaN-allowed setup as X, with the Y step provider.
				_MarkerY[i].DisplayName = string.Format(mgr.GetString("_MarkerY_DisplayName"), i+1);
				((Keysight.SA.Data.INumericParameter<double>)_MarkerY[i]).MinValue = double.NegativeInfinity;
				((Keysight.SA.Data.INumericParameter<double>)_MarkerY[i]).MaxValue = double.PositiveInfinity;
				((Keysight.SA.Data.IFloatingPointParameter<double>)_MarkerY[i]).NanAllowed = true;
				((Keysight.SA.Data.IDataObject)_MarkerY[i]).DefaultValue = double.NaN;
				((Keysight.SA.Data.IDataObject)_MarkerY[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerY[i]).DefaultValue;
				_MarkerY[i].StepProvider = new MarkerYStepProvider(false);
				_MarkerY[i].RpgProvider = new MarkerYStepProvider(true);
				_MarkerY[i].RpgTicksPerRevolution = 120;
			}
			_MarkerY.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerYImag = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerYImag.Key = NameStringMarker.MarkerYImag;
			_MarkerYImag.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerYImag[i].Key = MeasUtil.KeyArray(_MarkerYImag.Key, i);
				// Reuses the _MarkerY_DisplayName resource but has its own
				// MarkerYImagStepProvider.
				_MarkerYImag[i].DisplayName = string.Format(mgr.GetString("_MarkerY_DisplayName"), i+1);
				((Keysight.SA.Data.INumericParameter<double>)_MarkerYImag[i]).MinValue = double.NegativeInfinity;
				((Keysight.SA.Data.INumericParameter<double>)_MarkerYImag[i]).MaxValue = double.PositiveInfinity;
				((Keysight.SA.Data.IFloatingPointParameter<double>)_MarkerYImag[i]).NanAllowed = true;
				((Keysight.SA.Data.IDataObject)_MarkerYImag[i]).DefaultValue = double.NaN;
				((Keysight.SA.Data.IDataObject)_MarkerYImag[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerYImag[i]).DefaultValue;
				_MarkerYImag[i].StepProvider = new MarkerYImagStepProvider(false);
				_MarkerYImag[i].RpgProvider = new MarkerYImagStepProvider(true);
				_MarkerYImag[i].RpgTicksPerRevolution = 120;
			}
			_MarkerYImag.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerZ = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerZ.Key = NameStringMarker.MarkerZ;
			_MarkerZ.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerZ[i].Key = MeasUtil.KeyArray(_MarkerZ.Key, i);
				_MarkerZ[i].DisplayName = string.Format(mgr.GetString("_MarkerZ_DisplayName"), i+1);
				((Keysight.SA.Data.INumericParameter<double>)_MarkerZ[i]).MinValue = double.NegativeInfinity;
				((Keysight.SA.Data.INumericParameter<double>)_MarkerZ[i]).MaxValue = double.PositiveInfinity;
				((Keysight.SA.Data.IFloatingPointParameter<double>)_MarkerZ[i]).NanAllowed = true;
				((Keysight.SA.Data.IDataObject)_MarkerZ[i]).DefaultValue = double.NaN;
				((Keysight.SA.Data.IDataObject)_MarkerZ[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerZ[i]).DefaultValue;
				_MarkerZ[i].StepProvider = new MarkerZStepProvider(false);
				_MarkerZ[i].RpgProvider = new MarkerZStepProvider(true);
				_MarkerZ[i].RpgTicksPerRevolution = 120;
			}
			_MarkerZ.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerZScpi = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerZScpi.Key = NameStringMarker.MarkerZScpi;
			_MarkerZScpi.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerZScpi[i].Key = MeasUtil.KeyArray(_MarkerZScpi.Key, i);
				// Reuses the _MarkerZ_DisplayName resource and MarkerZStepProvider from _MarkerZ.
				_MarkerZScpi[i].DisplayName = string.Format(mgr.GetString("_MarkerZ_DisplayName"), i + 1);
				((Keysight.SA.Data.INumericParameter<double>)_MarkerZScpi[i]).MinValue = double.NegativeInfinity;
				((Keysight.SA.Data.INumericParameter<double>)_MarkerZScpi[i]).MaxValue = double.PositiveInfinity;
				((Keysight.SA.Data.IFloatingPointParameter<double>)_MarkerZScpi[i]).NanAllowed = true;
				((Keysight.SA.Data.IDataObject)_MarkerZScpi[i]).DefaultValue = double.NaN;
				((Keysight.SA.Data.IDataObject)_MarkerZScpi[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerZScpi[i]).DefaultValue;
				_MarkerZScpi[i].StepProvider = new MarkerZStepProvider(false);
				_MarkerZScpi[i].RpgProvider = new MarkerZStepProvider(true);
				_MarkerZScpi[i].RpgTicksPerRevolution = 120;
			}
			_MarkerZScpi.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.NotSaved;

			// The move actions are also bound to :MAXimum nodes in SetupScpiCommand. There,
			// _MarkerMoveLower maps to :MAXimum:NEXT and _MarkerMoveHigher maps to
			// :MAXimum:PREVious.
			_MarkerMovePeak = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerMovePeak] = _MarkerMovePeak;

			_MarkerMoveHigher = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerMoveHigher] = _MarkerMoveHigher;

			_MarkerMoveLower = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerMoveLower] = _MarkerMoveLower;

			_MarkerMoveLeft = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerMoveLeft] = _MarkerMoveLeft;

			_MarkerMoveRight = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerMoveRight] = _MarkerMoveRight;

			_MarkerMoveMin = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerMoveMin] = _MarkerMoveMin;

			// From here through _MarkerDeltaToSpan, the actions are only stored in _data;
			// SetupScpiCommand binds none of them.
			_MarkerToCF = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerToCF] = _MarkerToCF;

			_MarkerToRefLvl = new VsaImmediateActionInt();
			// The key is NameStringMarker.MarkerToRef, which differs from the field name.
			_data[NameStringMarker.MarkerToRef] = _MarkerToRefLvl;

			_MarkerToCFStep = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerToCFStep] = _MarkerToCFStep;

			_MarkerToStart = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerToStart] = _MarkerToStart;

			_MarkerToStop = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerToStop] = _MarkerToStop;

			_MarkerDeltaToCF = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerDeltaToCF] = _MarkerDeltaToCF;

			_MarkerDeltaToSpan = new VsaImmediateActionInt();
			_data[NameStringMarker.MarkerDeltaToSpan] = _MarkerDeltaToSpan;

			// Here SaveRecallType is set before Size, where the other arrays set it after their
			// element loop.
			_MarkerTrackPeak = new Keysight.SA.Data.BooleanParameterArray();
			_MarkerTrackPeak.Key = NameStringMarker.MarkerTrackPeak;
			_MarkerTrackPeak.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;
			_MarkerTrackPeak.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerTrackPeak[i].Key = MeasUtil.KeyArray(_MarkerTrackPeak.Key, i);
				_MarkerTrackPeak[i].DefaultValue = false;
				_MarkerTrackPeak[i].Value = _MarkerTrackPeak[i].DefaultValue;
			}

			_MarkerCount = new Keysight.SA.Data.BooleanParameterArray();
			_MarkerCount.Key = NameStringMarker.MarkerCount;
			_MarkerCount.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;
			_MarkerCount.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerCount[i].Key = MeasUtil.KeyArray(_MarkerCount.Key, i);
				_MarkerCount[i].DefaultValue = false;
				_MarkerCount[i].Value = _MarkerCount[i].DefaultValue;
			}

			// Uses the plain VsaImmediateAction type, as _ZeroDeltaMarker does, not the Int
			// variant used by the per-marker actions.
			_AllOffMarker = new VsaImmediateAction();
			_data[NameStringMarker.AllOffMarker] = _AllOffMarker;

			// Couple and Table are single booleans that default to false. They are bound to the
			// node without an array dimension.
			_MarkerCouple = new Keysight.SA.Data.BooleanParameter();
			_MarkerCouple.Key = NameStringMarker.MarkerCouple;
			_MarkerCouple.DefaultValue = false;
			_MarkerCouple.Value = _MarkerCouple.DefaultValue;
			_MarkerCouple.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerTable = new Keysight.SA.Data.BooleanParameter();
			_MarkerTable.Key = NameStringMarker.MarkerTable;
			_MarkerTable.DefaultValue = false;
			_MarkerTable.Value = _MarkerTable.DefaultValue;
			_MarkerTable.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			// Only Value is assigned here, not DefaultValue; it starts at MarkerAdjust.X.
			_MarkerAdjust = new Keysight.SA.Data.EnumParameter<MarkerAdjust>(false, null);
			_MarkerAdjust.Key = NameStringMarker.MarkerAdjust;
			((Keysight.SA.Data.IDataObject)_MarkerAdjust).Value = MarkerAdjust.X;
			_MarkerAdjust.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.NotSaved;

			_MarkerBandType = new Keysight.SA.Data.EnumParameterArray<MarkerBandType>((Keysight.SA.Data.EnumMemberInfoHashtable)null, true);
			_MarkerBandType.Size = numMarkers;
			_MarkerBandType.Key = NameStringMarker.MarkerBandType;
			foreach (Keysight.SA.Data.IEnumParameter param in _MarkerBandType)
			{
				param.Members = new Keysight.SA.Data.EnumMemberInfoHashtable(typeof(MarkerBandType), null);
			}
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerBandType[i].Key = MeasUtil.KeyArray(_MarkerBandType.Key, i);
				((Keysight.SA.Data.IDataObject)_MarkerBandType[i]).DefaultValue = MarkerBandType.Off;
				((Keysight.SA.Data.IDataObject)_MarkerBandType[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerBandType[i]).DefaultValue;
			}
			_MarkerBandType.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			// The power and density calculation arrays share the MarkerBandCalc enum and both
			// default to Mean.
			_MarkerBandPowerCalc = new Keysight.SA.Data.EnumParameterArray<MarkerBandCalc>((Keysight.SA.Data.EnumMemberInfoHashtable)null, true);
			_MarkerBandPowerCalc.Size = numMarkers;
			_MarkerBandPowerCalc.Key = NameStringMarker.MarkerBandPowerCalc;
			foreach (Keysight.SA.Data.IEnumParameter param in _MarkerBandPowerCalc)
			{
				param.Members = new Keysight.SA.Data.EnumMemberInfoHashtable(typeof(MarkerBandCalc), null);
			}
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerBandPowerCalc[i].Key = MeasUtil.KeyArray(_MarkerBandPowerCalc.Key, i);
				((Keysight.SA.Data.IDataObject)_MarkerBandPowerCalc[i]).DefaultValue = MarkerBandCalc.Mean;
				((Keysight.SA.Data.IDataObject)_MarkerBandPowerCalc[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerBandPowerCalc[i]).DefaultValue;
			}
			_MarkerBandPowerCalc.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerBandDensityCalc = new Keysight.SA.Data.EnumParameterArray<MarkerBandCalc>((Keysight.SA.Data.EnumMemberInfoHashtable)null, true);
			_MarkerBandDensityCalc.Size = numMarkers;
			_MarkerBandDensityCalc.Key = NameStringMarker.MarkerBandDensityCalc;
			foreach (Keysight.SA.Data.IEnumParameter param in _MarkerBandDensityCalc)
			{
				param.Members = new Keysight.SA.Data.EnumMemberInfoHashtable(typeof(MarkerBandCalc), null);
			}
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerBandDensityCalc[i].Key = MeasUtil.KeyArray(_MarkerBandDensityCalc.Key, i);
				((Keysight.SA.Data.IDataObject)_MarkerBandDensityCalc[i]).DefaultValue = MarkerBandCalc.Mean;
				((Keysight.SA.Data.IDataObject)_MarkerBandDensityCalc[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerBandDensityCalc[i]).DefaultValue;
			}
			_MarkerBandDensityCalc.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerBandSpan = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerBandSpan.Key = NameStringMarker.MarkerBandSpan;
			_MarkerBandSpan.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerBandSpan[i].Key = MeasUtil.KeyArray(_MarkerBandSpan.Key, i);
				// Span has a floor of 0 and no maximum set, and starts at 0.
				_MarkerBandSpan[i].DisplayName = string.Format(mgr.GetString("_MarkerBandSpan_DisplayName"), i+1);
				((Keysight.SA.Data.INumericParameter<double>)_MarkerBandSpan[i]).MinValue = 0.0;
				((Keysight.SA.Data.IDataObject)_MarkerBandSpan[i]).DefaultValue = 0.0;
				((Keysight.SA.Data.IDataObject)_MarkerBandSpan[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerBandSpan[i]).DefaultValue;
				_MarkerBandSpan[i].StepProvider = new MarkerBandStepProvider(false);
				_MarkerBandSpan[i].RpgProvider = new MarkerBandStepProvider(true);
				_MarkerBandSpan[i].RpgTicksPerRevolution = 120;
			}
			_MarkerBandSpan.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.Local;

			_MarkerBandLeft = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerBandLeft.Key = NameStringMarker.MarkerBandLeft;
			_MarkerBandLeft.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerBandLeft[i].Key = MeasUtil.KeyArray(_MarkerBandLeft.Key, i);
				// No range is set for left or right. Their defaults are the extreme doubles,
				// double.MinValue and double.MaxValue.
				_MarkerBandLeft[i].DisplayName = string.Format(mgr.GetString("_MarkerBandLeft_DisplayName"), i+1);
				((Keysight.SA.Data.IDataObject)_MarkerBandLeft[i]).DefaultValue = double.MinValue;
				((Keysight.SA.Data.IDataObject)_MarkerBandLeft[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerBandLeft[i]).DefaultValue;
				_MarkerBandLeft[i].StepProvider = new MarkerBandStepProvider(false);
				_MarkerBandLeft[i].RpgProvider = new MarkerBandStepProvider(true);
				_MarkerBandLeft[i].RpgTicksPerRevolution = 120;
			}
			// Band left and right are NotSaved, while the band span and band type are Local.
			_MarkerBandLeft.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.NotSaved;

			_MarkerBandRight = new Keysight.SA.Data.DoubleParameterArray();
			_MarkerBandRight.Key = NameStringMarker.MarkerBandRight;
			_MarkerBandRight.Size = numMarkers;
			for (int i = 0; i < numMarkers; i++)
			{
				_MarkerBandRight[i].Key = MeasUtil.KeyArray(_MarkerBandRight.Key, i);
				_MarkerBandRight[i].DisplayName = string.Format(mgr.GetString("_MarkerBandRight_DisplayName"), i+1);
				((Keysight.SA.Data.IDataObject)_MarkerBandRight[i]).DefaultValue = double.MaxValue;
				((Keysight.SA.Data.IDataObject)_MarkerBandRight[i]).Value = ((Keysight.SA.Data.IDataObject)_MarkerBandRight[i]).DefaultValue;
				_MarkerBandRight[i].StepProvider = new MarkerBandStepProvider(false);
				_MarkerBandRight[i].RpgProvider = new MarkerBandStepProvider(true);
				_MarkerBandRight[i].RpgTicksPerRevolution = 120;
			}
			_MarkerBandRight.SaveRecallType = Keysight.SA.Data.AppSetting.SaveRecallType.NotSaved;

			// For example, a ScpiName of "ABC" gives ":CALCulate:ABC:MARKer". Binding runs last so
			// that every field above already exists.
			string scpiCommand = string.Format(MyNode, _meas.ScpiName);
			SetupScpiCommand(scpiCommand, numMarkers, createMarkerWindowAlias);
		}

		/// <summary>
		/// Saving for custom views.
		/// </summary>
		public static System.Collections.Specialized.NameValueCollection SharingCollection(int inx1)
		{
			// Uses the same :CALCulate:{0}:MARKer pattern as the constructor, filled with the
			// index argument.
			string key = string.Format(MyNode, inx1);

			System.Collections.Specialized.NameValueCollection map = new System.Collections.Specialized.NameValueCollection();

			// Each call returns a new collection with no entries.
			return map;
		}

		/// <summary>
		/// Protected so that derived factories can call it. The node plus "&lt;N&gt;" forms the
		/// per-marker prefix; a ScpiName of "ABC" and 4 markers gives
		/// ":CALCulate:ABC:MARKer&lt;4&gt;", and each suffix is appended to that. _MarkerX is bound
		/// to the bare prefix and also aliased to :FUNCtion:BAND:CENTer, so both reach the same X
		/// values. The selected marker is bound to ":DIAGnostic:" + ScpiName + ":MARK". AOFF,
		/// COUPle and TABLe use node + "&lt;&gt;" because each is a single value.
		/// </summary>
		protected void SetupScpiCommand(string node, int numMarkers, bool createMarkerWindowAlias)
		{
			// markder array dimensions
			string arrayDimensions = node + "<" + numMarkers.ToString() + ">";

			// selected marker
			this.MyScpiCommand(_SelectedMarker, ":DIAGnostic:" + _meas.ScpiName, ":MARK");

			// marker array x
			MyScpiCommand(_MarkerX, arrayDimensions, "");

			// marker array y
			MyScpiCommand(_MarkerY, arrayDimensions, "");

			// marker array cformat
			MyScpiCommand(_MarkerPolar, arrayDimensions, ":CFORmat");

			// marker array ctrack
			MyScpiCommand(_MarkerTrackPeak, arrayDimensions, ":CPSearch[:STATe]");

			// marker array count
			MyScpiCommand(_MarkerCount, arrayDimensions, ":FCOunt[:STATe]");

			// marker array function
			MyScpiCommand(_MarkerBandType, arrayDimensions, ":FUNCtion");

			// marker array func:band:center
			this.MyScpiAlias(this._MarkerX, arrayDimensions, ":FUNCtion:BAND:CENTer");

			// marker array func:band:left
			MyScpiCommand(_MarkerBandLeft, arrayDimensions, ":FUNCtion:BAND:LEFT");

			// marker array func:band:right
			MyScpiCommand(_MarkerBandRight, arrayDimensions, ":FUNCtion:BAND:RIGHt");

			// marker array func:band:span
			MyScpiCommand(_MarkerBandSpan, arrayDimensions, ":FUNCtion:BAND:SPAN");

			// marker array func:density:ctype
			MyScpiCommand(_MarkerBandDensityCalc, arrayDimensions, ":FUNCtion:BDENsity:CTYPe");

			// marker array func:power:ctype
			MyScpiCommand(_MarkerBandPowerCalc, arrayDimensions, ":FUNCtion:BPOWer:CTYPe");

			// marker array :maximum
			this.MyScpiCommand(_MarkerMovePeak, arrayDimensions, ":MAXimum");

			// marker array :maximum:left
			this.MyScpiCommand(_MarkerMoveLeft, arrayDimensions, ":MAXimum:LEFT");

			// marker array :maximum:next
			MyScpiCommand(_MarkerMoveLower, arrayDimensions, ":MAXimum:NEXT");

			// marker array :maximum:previous
			MyScpiCommand(_MarkerMoveHigher, arrayDimensions, ":MAXimum:PREVious");

			// marker array :maximum:right
			this.MyScpiCommand(_MarkerMoveRight, arrayDimensions, ":MAXimum:RIGHt");

			// marker array :minimum
			this.MyScpiCommand(_MarkerMoveMin, arrayDimensions, ":MINimum");

			// marker array :mode
			MyScpiCommand(_MarkerMode, arrayDimensions, ":MODE");

			// marker array :reference
			MyScpiCommand(_MarkerRef, arrayDimensions, ":REFerence");

			// marker array state i.e. [:state]
			MyScpiCommand(_MarkerState, arrayDimensions, "[:STATe]");

			// marker array :trace
			MyScpiCommand(_MarkerTraceNum, arrayDimensions, ":TRACe");
			// The window alias is added only when the constructor's createMarkerWindowAlias
			// argument is true, which it is not by default.
			if (createMarkerWindowAlias == true)
			{
				// Adds :WINDow as a second name for the trace-number array under the same
				// per-marker prefix.
				this.SetScpiCommandAlias(this._MarkerTraceNum, arrayDimensions + ":WINDow", false);
			}

			// scpi for X, XScpi
			this.MyScpiCommand(_MarkerXScpi, arrayDimensions, ":X");
			
			// marker array :yimaginary
			MyScpiCommand(_MarkerYImag, arrayDimensions, ":Y:IMAGinary");

			// marker array :Z
			MyScpiCommand(_MarkerZScpi, arrayDimensions, ":Z");
			
			// single scpi node for :marker:aoff
			MyScpiCommand(_AllOffMarker, node + "<>", ":AOFF");
			
			// single scpi node for :marker:couple
			MyScpiCommand(_MarkerCouple, node + "<>", ":COUPle[:STATe]");
			
			// single scpi node for :marker:table
			MyScpiCommand(_MarkerTable, node + "<>", ":TABLe[:STATe]");
		}
	}
}

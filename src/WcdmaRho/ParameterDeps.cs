/*
 * Dependency handlers for a WCDMA rho measurement's markers, sync and scramble settings and the
 * mag-error X scale. When a dependency resolver reports a change, each handler reacts through
 * FirstChange, Adjust or ElementFirstChanged/ElementChanged. The marker handlers convert between a
 * marker's absolute X and its trace index: positions are halved or doubled on the Cdp trace when
 * the radio device is MS, and the Chip trace is skipped. Other handlers clamp the chip offset
 * against a 2560-chip slot, derive code-number maxima from symbol rates, and force sync start slot
 * off for BTS with STTD. Many classes only bind one named parameter so that other handlers can
 * list them as superiors.
 */
using System;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaDeps;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WcdmaRho {
	/// <summary>
	/// Marker-type handler that ignores changes to a marker that is both on the Chip trace and of
	/// type NOnNA.
	/// </summary>
	public class RhoMarkerTypeArrayDepInfo : MarkerTypeArrayDepInfo {
		private IEnumParameterArray m_markerTraceArray;
		public RhoMarkerTypeArrayDepInfo(IEnumParameterArray markerTypeArray, IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IIntParameterArray relativeToArray, IBooleanParameterArray markerStateArray, IBooleanParameter isMarkerCoupling, IDoubleParameter centerFrequency, IEnumParameterArray markerTraceArray)
			: base(markerTypeArray, markerAbsXArray, markerXArray, relativeToArray, markerStateArray, isMarkerCoupling, centerFrequency) {
			// Takes the base class's name, so any code that compares Name against the base type's
			// name also matches this subclass.
			_name = typeof(MarkerTypeArrayDepInfo).Name;
			m_markerTraceArray = markerTraceArray;
		}
		/// <summary>
		/// Sets _isFirstChanged before calling MarkerTypeChanged, so the ElementChanged that
		/// follows for the same change does not run it a second time.
		/// </summary>
		public override void ElementFirstChanged(int indexThatChanged) {
			int markerTrace = (int)m_markerTraceArray[indexThatChanged].Value;
			MarkerType markerType = (MarkerType)_markerTypeArray[indexThatChanged].Value;
			if (markerTrace != (int)MarkerTrace.Chip || markerType != MarkerType.NOnNA) {
				_isFirstChanged = true;
				MarkerTypeChanged(indexThatChanged);
			}
		}
		/// <summary>
		/// Example: a first change runs MarkerTypeChanged and sets the flag. The next
		/// ElementChanged sees the flag, skips the call and clears it. A later ElementChanged with
		/// no first change before it runs the call.
		/// </summary>
		public override void ElementChanged(int indexThatChanged) {
			int markerTrace = (int)m_markerTraceArray[indexThatChanged].Value;
			MarkerType markerType = (MarkerType)_markerTypeArray[indexThatChanged].Value;
			if (markerTrace != (int)MarkerTrace.Chip || markerType != MarkerType.NOnNA) {
				if (!_isFirstChanged)
					MarkerTypeChanged(indexThatChanged);
				_isFirstChanged = false;
			}
		}
		/// <summary>
		/// Resets the absolute X to 0 only when the marker was previously Off. A marker that just
		/// switches type keeps its position.
		/// </summary>
		protected override void InitMarkerXValue(int index) {
			if (_markerTypeArray[index].PreviousValue.Equals(MarkerType.Off))
				_markerAbsXArray[index].Value = 0;
		}
	}
	/// <summary>
	/// Copies each marker's enum trace into an int array shifted up by one. This offset is why the
	/// other handlers subtract 1 before comparing with MarkerTrace values.
	/// </summary>
	public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo {
		private IEnumParameterArray m_markerTraceArray;
		private IIntParameterArray m_fakeMarkerTraceArray;
		private IDoubleParameterArray m_markerXArray;
		private IEnumParameter m_radioDevice;
		public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTraceArray, IIntParameterArray fakeMarkerTraceArray, IDoubleParameterArray markerXArray, IEnumParameter radioDevice)
			: base(markerTraceArray, null, null) {
			m_markerTraceArray = markerTraceArray;
			m_fakeMarkerTraceArray = fakeMarkerTraceArray;
			m_markerXArray = markerXArray;
			m_radioDevice = radioDevice;
		}
		public override void ElementFirstChanged(int indexThatChanged) {
			m_fakeMarkerTraceArray[indexThatChanged].Value = (int)m_markerTraceArray[indexThatChanged].Value + 1;
			// The loop uses a fixed marker count and updates every marker, not only the one that
			// changed.
			int markerArraySize = 12;
			for (int i = 0; i < markerArraySize; i++) {
				double markerXStepSize = 1.0;
				// On the Cdp trace with an MS device, X moves in half steps and keeps any
				// fraction. On every other trace it moves in whole steps and is truncated toward
				// zero, so 3.7 becomes 3. NaN is left alone rather than cast to int.
				if (((MarkerTrace)m_markerTraceArray[i].Value == MarkerTrace.Cdp) && ((RadioDevice)m_radioDevice.Value == RadioDevice.MS)) {
					markerXStepSize = 0.5;
				}
				else {
						 if (!double.IsNaN(m_markerXArray[i].Value))
						     m_markerXArray[i].Value = (int)m_markerXArray[i].Value;
				}
				// Uses the same step size for both the step keys and the knob, so either control
				// moves the marker by the same amount.
				m_markerXArray[i].StepProvider = new ConstantStepProvider(markerXStepSize);
				m_markerXArray[i].RpgProvider = new ConstantStepProvider(markerXStepSize);

			}
		}
	}
	/// <summary>
	/// Derives a marker's absolute X from its trace index, the reverse of
	/// RhoMarkerXIndexArrayDepInfo.CalcMarkerXIndex.
	/// </summary>
	public class RhoMarkerAbsXArrayDepInfo : MarkerAbsXArrayDepInfo {
		private IEnumParameter m_radioDevice;
		public RhoMarkerAbsXArrayDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray, IDoubleParameterArray markerXIndexArray, IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray, IEnumParameterArray markerTypeArray, IListParameterArray traceArray, IIntParameterArray markerRefArray, IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice)
			: base(markerAbsXArray, markerXArray, markerXIndexArray, markerStateArray, markerTraceArray, markerTypeArray, traceArray, markerRefArray, centerFrequency, span) {
			_name = typeof(MarkerAbsXArrayDepInfo).Name;
			m_radioDevice = radioDevice;
		}
		public override void Adjust() {
			ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			// Returns for trace-data updates (matched by name) and for non-array instigators, so
			// new trace data never moves an absolute X.
			if (instigator == null || instigator.Name == typeof(ResultTraceDepInfo).Name)
				return;

			int changedIndex = instigator.ChangedIndex;
			// Undoes the +1 shift applied by FakeMarkerTraceArrayDepInfo.
			int markerTrace = _markerTraceArray[changedIndex].Value - 1;
			// Markers that are off keep their previous absolute X.
			if (_markerStateArray[changedIndex].Value) {
				double index = _markerXIndexArray[changedIndex].Value;
				// Example: index 7 on Cdp with an MS device gives an absolute X of 3.5. On other
				// traces it stays 7.
				if ((markerTrace == (int)MarkerTrace.Cdp) && ((RadioDevice)m_radioDevice.Value == RadioDevice.MS)) {
					_markerAbsXArray[changedIndex].Value = index / 2.0;
				}
				else {
					_markerAbsXArray[changedIndex].Value = index;
				}
			}
		}
	}
	/// <summary>
	/// Derives each marker's trace index from its absolute X. The Chip trace is left untouched in
	/// every branch.
	/// </summary>
	public class RhoMarkerXIndexArrayDepInfo : MarkerXIndexArrayDepInfo {
		private IEnumParameter m_radioDevice;
		public RhoMarkerXIndexArrayDepInfo(IDoubleParameterArray markerXIndexArray, IDoubleParameterArray markerAbsXArray, IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray, IListParameterArray traceArray, IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice)
			: base(markerXIndexArray, markerAbsXArray, markerStateArray, markerTraceArray, traceArray, isAnyMarkerOn, centerFrequency, span) {
			_name = typeof(MarkerXIndexArrayDepInfo).Name;
			m_radioDevice = radioDevice;
		}
		public override void Adjust() {
			ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (instigator == null)
				return;

			// For new trace data, recomputes every marker whose trace number equals the changed
			// trace index. This only happens while some marker is on.
			if (instigator is ResultTraceDepInfo) {
				if (_isAnyMarkerOn.Value) {
					for (int i = 0; i < _markerXIndexArray.Size; i++) {
						int curMarkerTrace = _markerTraceArray[i].Value - 1;
						if (curMarkerTrace != (int)MarkerTrace.Chip && instigator.ChangedIndex == curMarkerTrace) {
							CalcMarkerXIndex(i);
						}
					}
				}
			}
			else if (instigator is FakeMarkerTraceArrayDepInfo) {
				// When a marker's trace selection changes, its index restarts at 0 unless the new
				// trace is Chip.
				int markerTrace = _markerTraceArray[instigator.ChangedIndex].Value - 1;
				if (markerTrace != (int)MarkerTrace.Chip) {
					_markerXIndexArray[instigator.ChangedIndex].Value = 0;
				}
			}
			else {
				// For any other instigator, recomputes only the marker that changed.
				int markerTrace = _markerTraceArray[instigator.ChangedIndex].Value - 1;
				if (markerTrace != (int)MarkerTrace.Chip) {
					CalcMarkerXIndex(instigator.ChangedIndex);
				}
			}
		}
		/// <summary>
		/// Produces an index for markers that are on and whose doubled-or-plain X falls inside the
		/// trace. Every other case gives NaN, except a one-point trace, which always gives 0.
		/// </summary>
		public override void CalcMarkerXIndex(int index) {
			if (_markerStateArray[index].Value) {
				int markerTrace = _markerTraceArray[index].Value - 1;
				double markerAbsX;
				// Example: an absolute X of 3.5 on Cdp with an MS device gives index 7, which
				// reverses the halving in RhoMarkerAbsXArrayDepInfo.Adjust.
				if ((markerTrace == (int)MarkerTrace.Cdp) && ((RadioDevice)m_radioDevice.Value == RadioDevice.MS)) {
					markerAbsX = _markerAbsXArray[index].Value * 2;
				}
				else {
					markerAbsX = _markerAbsXArray[index].Value;
				}

				// Looks up the length of the trace this marker is on, again undoing the +1 shift.
				int traceLength = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;
				if (traceLength == 1) {
					_markerXIndexArray[index].Value = 0;
					return;
				}

				// Example: for a trace of length 100, an X of 99 gives index 99, while 100 or -1
				// gives NaN.
				if (markerAbsX >= 0 && markerAbsX <= (traceLength - 1)) {
					_markerXIndexArray[index].Value = markerAbsX;
				}
				else {
					_markerXIndexArray[index].Value = double.NaN;
				}
			}
			else {
				_markerXIndexArray[index].Value = double.NaN;
			}
		}
	}
	/// <summary>
	/// Resets the in-chip position of a marker when its trace switches to Chip. It lists
	/// MarkerTraceArrayDepInfo as its superior.
	/// </summary>
	public class MarkerInChipDepInfo : ParameterArrayDepInfo {
		private IDoubleParameterArray m_markerInChipArray;
		private IIntParameterArray m_markerTraceArray;
		public MarkerInChipDepInfo(IDoubleParameterArray markerInChip, IIntParameterArray markerTraceArray)
			: base(markerInChip, null, new System.Type[] { typeof(MarkerTraceArrayDepInfo) }) {
			m_markerInChipArray = markerInChip;
			m_markerTraceArray = markerTraceArray;
		}
		public override void Adjust() {
			ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
			if (instigator == null)
				return;

			// Reacts only to FakeMarkerTraceArrayDepInfo. Any other instigator leaves the in-chip
			// values unchanged.
			if (instigator is FakeMarkerTraceArrayDepInfo) {
				int markerFakeTrace = m_markerTraceArray[instigator.ChangedIndex].Value - 1;
				if (markerFakeTrace == (int)MarkerTrace.Chip) {
					m_markerInChipArray[instigator.ChangedIndex].Value = 0;
				}
			}
		}
	}
	/// <summary>
	/// Moves one unit per step, and uses only the sign of stepCount. A stepCount of 0 counts as a
	/// step up. NaN stays NaN.
	/// </summary>
	public class RhoMarkerXStepProvider : INumericStepProvider<double> {
		public double GetNextValue(double curVal, int stepCount) {
			if (double.IsNaN(curVal))
				return curVal;

			double oneXStepSize = 1.0;
			if (stepCount < 0)
				return curVal - oneXStepSize;
			return curVal + oneXStepSize;
		}
	}
	/// <summary>
	/// Scales the move by the tick count. Example: 5 with -3 ticks gives 2. NaN stays NaN.
	/// </summary>
	public class RhoMarkerXRpgProvider : INumericStepProvider<double> {
		public double GetNextValue(double curVal, int rawTicks) {
			if (double.IsNaN(curVal))
				return curVal;

			double oneXStepSize = 1.0;
			return curVal + rawTicks * oneXStepSize;
		}
	}
	/// <summary>
	/// Only registers the IQ chips parameter so other handlers can depend on it.
	/// </summary>
	public class RhoIqChipsDepInfo : DataObjDepInfo {
		public RhoIqChipsDepInfo(IIntParameter iqChips)
			: base(iqChips) {
		}
	}
	public class RhoChipOffsetDepInfo : DataObjDepInfo {
		/// <summary>
		/// Upper bound for the sum of IQ chips and chip offset.
		/// </summary>
		private const int OneSlotIqChips = 2560;
		private IIntParameter m_IqChips;
		private IIntParameter m_ChipOffset;

		public RhoChipOffsetDepInfo(IIntParameter chipOffset, IIntParameter iqChips, params Type[] superiors)
			: base(chipOffset, superiors) {
			m_IqChips = iqChips;
			m_ChipOffset = chipOffset;
		}
		/// <summary>
		/// Clamps once on first change, after the base handling, as well as on every Adjust.
		/// </summary>
		public override void FirstChange() {
			base.FirstChange();
			AdjustMaxValue();
		}

		public override void Adjust() {
			AdjustMaxValue();
		}

		private void AdjustMaxValue() {
			// Example: IQ chips 2000 and offset 800 sum to 2800, which exceeds 2560, so the offset
			// becomes 560. The offset is only ever lowered, never raised.
			if (OneSlotIqChips < m_IqChips.Value + m_ChipOffset.Value) {
				int newChipOffset = m_ChipOffset.Value;
				int iqChips = m_IqChips.Value;
				newChipOffset = OneSlotIqChips - iqChips;
				m_ChipOffset.Value = newChipOffset;
			}
		}
	}
	/// <summary>
	/// Binds the BTS sync type parameter by name through SafeGet.
	/// </summary>
	public class SyncModeSelectionBtsDepInfo : DataObjDepInfo {
		public SyncModeSelectionBtsDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Sync Type for BTS"), data) {
		}
	}
	public class SyncStartSlotEnableDepInfo : DataObjDepInfo {
		/// <summary>
		/// Lists the BTS sync type and radio device handlers as superiors of the start-slot state.
		/// </summary>
		private static Type[] m_superiors = new Type[] {typeof(SyncModeSelectionBtsDepInfo)
															, typeof(BriroDor.Measurements.WcdmaDeps.DeviceSelectionDepInfo)};
		private IEnumParameter m_syncModeSelectionBts;
		private IEnumParameter<RadioDevice> m_deviceSelection;
		public SyncStartSlotEnableDepInfo(IDataDictionary data)
			: base((IBooleanParameter)DDUtil.NullCheck(data, "Sync Start Slot State"), data, m_superiors) {
			m_syncModeSelectionBts = (IEnumParameter)DDUtil.NullCheck(data, "Sync Type for BTS");
			m_deviceSelection = (IEnumParameter<RadioDevice>)DDUtil.NullCheck(data, "Radio Device");
		}

		/// <summary>
		/// On first change, turns the start-slot state off when the device is BTS and the sync type
		/// is STTD. In all other combinations it leaves the value as it is.
		/// </summary>
		public override void FirstChange() {
			base.FirstChange();
			DemodSyncTypeBs syncTypeBs = (DemodSyncTypeBs)m_syncModeSelectionBts.Value;
			RadioDevice device = m_deviceSelection.Value;
			if (device == RadioDevice.BTS && syncTypeBs == DemodSyncTypeBs.STTD) {
				_externalObj.Value = false;
				return;
			}
		}
		/// <summary>
		/// Applies the same rule on every later adjustment. Nothing here turns the state back on.
		/// </summary>
		public override void Adjust() {
			RadioDevice radioDevice = m_deviceSelection.Value;
			if (radioDevice == RadioDevice.BTS && (DemodSyncTypeBs)m_syncModeSelectionBts.Value == DemodSyncTypeBs.STTD) {
				_externalObj.Value = false;
			}
		}
	}
	public class SyncSymbolRateBtsDepInfo : DataObjDepInfo {
		public SyncSymbolRateBtsDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "Synchronization Symbol Rate")) {
		}
	}
	/// <summary>
	/// Caps the sync code number according to the sync symbol rate, which is its only superior.
	/// </summary>
	public class SyncCodeNumberBtsDepInfo : DataObjDepInfo {
		private static Type[] m_superiors = new Type[] { typeof(SyncSymbolRateBtsDepInfo) };
		private IIntParameter m_SyncCodeNumber;
		private IIntParameter m_SyncSymbolRate;

		public SyncCodeNumberBtsDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "Synchronization Code Number"), data, m_superiors) {
			m_SyncCodeNumber = (IIntParameter)DDUtil.NullCheck(data, "Synchronization Code Number");
			m_SyncSymbolRate = (IIntParameter)DDUtil.NullCheck(data, "Synchronization Symbol Rate");
		}
		public override void Adjust() {
			// Uses integer division. Example: a rate of 15000 gives 3840000 / 15000 = 256, so the
			// maximum is 255. Only MaxValue is changed, not the current value.
			m_SyncCodeNumber.MaxValue = 3840000 / m_SyncSymbolRate.Value - 1;
		}
	}

	public class SccpchSymbolRateBtsDepInfo : DataObjDepInfo {
		public SccpchSymbolRateBtsDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Symbol Rate")) {
		}
	}
	/// <summary>
	/// Caps the S-CCPCH code number in the same way from its symbol rate.
	/// </summary>
	public class ScchcpCodeNumberBtsDepInfo : DataObjDepInfo {
		private static Type[] m_superiors = new Type[] { typeof(SccpchSymbolRateBtsDepInfo) };
		private IIntParameter m_SccpchCodeNumber;
		private IIntParameter m_SccpchSymbolRate;

		public ScchcpCodeNumberBtsDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Code Number"), data, m_superiors) {
			m_SccpchCodeNumber = (IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Code Number");
			m_SccpchSymbolRate = (IIntParameter)DDUtil.NullCheck(data, "S-CCPCH Sync Symbol Rate");
		}
		public override void Adjust() {
			// Example: a rate of 30000 gives 128, so the maximum is 127.
			m_SccpchCodeNumber.MaxValue = 3840000 / m_SccpchSymbolRate.Value - 1;
		}
	}
	public class SyncTypeMsDepInfo : DataObjDepInfo {
		public SyncTypeMsDepInfo(IDataDictionary data)
			: base((IEnumParameter)DDUtil.NullCheck(data, "Sync Type for MS")) {
		}
	}
	/// <summary>
	/// Like the other one-line handlers nearby, it looks up one named parameter through
	/// DDUtil.NullCheck and registers it with no adjusting logic of its own.
	/// </summary>
	public class PrimaryScrambleCodeDepInfo : DataObjDepInfo {
		public PrimaryScrambleCodeDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "Primary Scramble Code")) {
		}
	}
	public class SlotFormatDepInfo : DataObjDepInfo {
		public SlotFormatDepInfo(IDataDictionary data)
			: base((IEnumParameter)DDUtil.NullCheck(data, "Slot Format")) {
		}
	}
	public class ScrambleCodeOffsetDepInfo : DataObjDepInfo {
		public ScrambleCodeOffsetDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "Scramble Code Offset")) {
		}
	}
	public class ScrambleCodeMsDepInfo : DataObjDepInfo {
		public ScrambleCodeMsDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "Scramble Code")) {
		}
	}
	public class ScrambleCodeTypeDepInfo : DataObjDepInfo {
		public ScrambleCodeTypeDepInfo(IDataDictionary data)
			: base((IEnumParameter)DDUtil.NullCheck(data, "Scramble Code Type")) {
		}
	}
	public class TransientPeriodExcludeDepInfo : DataObjDepInfo {
		public TransientPeriodExcludeDepInfo(IDataDictionary data)
			: base((IEnumParameter)DDUtil.NullCheck(data, "Transient Period Exclude")) {
		}
	}
	public class SpectrumInversionDepInfo : DataObjDepInfo {
		public SpectrumInversionDepInfo(IDataDictionary data)
			: base((IEnumParameter)DDUtil.NullCheck(data, "Spectrum Inversion")) {
		}
	}
	public class RrcFilterDepInfo : DataObjDepInfo {
		public RrcFilterDepInfo(IDataDictionary data)
			: base((IBooleanParameter)DDUtil.NullCheck(data, "RRC Filter")) {
		}
	}
	public class AlphaDepInfo : DataObjDepInfo {
		public AlphaDepInfo(IDataDictionary data)
			: base((IDoubleParameter)DDUtil.NullCheck(data, "Alpha")) {
		}
	}
	public class ChipRateDepInfo : DataObjDepInfo {
		public ChipRateDepInfo(IDataDictionary data)
			: base((IFrequencyParameter)DDUtil.NullCheck(data, "Chip Rate")) {
		}
	}
	public class PichCodeNumberDepInfo : DataObjDepInfo {
		public PichCodeNumberDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "PICH Code Number")) {
		}
	}
	public class SyncStartSlotDepInfo : DataObjDepInfo {
		public SyncStartSlotDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "Sync Start Slot")) {
		}
	}
	public class SyncStartSlotStateDepInfo : DataObjDepInfo {
		public SyncStartSlotStateDepInfo(IDataDictionary data)
			: base((IBooleanParameter)DDUtil.NullCheck(data, "Sync Start Slot State")) {
		}
	}
	public class MichCodeNumberDepInfo : DataObjDepInfo {
		public MichCodeNumberDepInfo(IDataDictionary data)
			: base((IIntParameter)DDUtil.NullCheck(data, "MICH Code Number")) {
		}
	}
	public class MichCodeNumberStateDepInfo : DataObjDepInfo {
		public MichCodeNumberStateDepInfo(IDataDictionary data)
			: base((IBooleanParameter)DDUtil.NullCheck(data, "MICH Code Number State")) {
		}
	}

	//////////////////////////////////////////////
	//		X scale div
	//////////////////////////////////////////////
	public class XScaleAutoMagErrorDepInfo : AutoSwitchDepInfo {
		/// <summary>
		/// Passes the div and ref mag-error handler types to the base together with the auto flag.
		/// </summary>
		public XScaleAutoMagErrorDepInfo(IBooleanParameter xScaleAuto)
			: base(xScaleAuto, new Type[] {typeof(XScaleDivMagErrorDepInfo), typeof(XScaleRefMagErrorDepInfo)}) {
		}
	}
	/// <summary>
	/// In auto mode, sets the mag-error X scale per division so that the full trace spans the
	/// configured number of divisions.
	/// </summary>
	public class XScaleDivMagErrorDepInfo : DataObjDepInfo {
		private readonly IDoubleParameter m_xScaleDiv;
		private readonly IBooleanParameter m_xScaleAuto;
		private readonly SAListParameterArray<double> m_traceArray;
		private readonly int m_traceIndex;
		/// <summary>
		/// Number of divisions that the trace width is spread over.
		/// </summary>
		private readonly double m_numOfDivs;

		public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv,
											IBooleanParameter xScaleAuto,
											SAListParameterArray<double> traceArray,
											int traceIndex,
											double numOfDivs)
			: base(xScaleDiv, new Type[] { typeof(XScaleAutoMagErrorDepInfo), typeof(TraceUpdatedDepInfo) }) {
			m_xScaleDiv = xScaleDiv;
			m_xScaleAuto = xScaleAuto;
			m_traceArray = traceArray;
			m_traceIndex = traceIndex;
			m_numOfDivs = numOfDivs;
		}

		public override void Adjust() {
			// Does nothing when no instigator is set.
			if (_dependencyResolver.Instigator == null)
				return;

			// In manual mode the user's value per division is kept.
			if (m_xScaleAuto.Value) {
				int traceLength = ((ListValue)m_traceArray[m_traceIndex].Value).Length;
				double xOffset = 0;
				// With an offset of zero the span is traceLength - 1. Example: 101 points over 10
				// divisions gives 10 per division.
				double xMax = (traceLength - 1) + xOffset;
				m_xScaleDiv.Value = (xMax - xOffset) / m_numOfDivs;
			}
		}
	}
}

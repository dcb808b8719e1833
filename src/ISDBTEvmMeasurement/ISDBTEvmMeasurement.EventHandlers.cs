/*
 * Partial-class code for an ISDB-T EVM measurement that resets averaging accumulators, finds peaks
 * in float traces, and reacts to parameter changes, UI commands and acquisition events. Each
 * parameter ValueChanged handler checks the new value against the radio standard, display type and
 * super-segment layout. When a value is invalid, the handler posts a SettingsConflict error and
 * restores the previous value (bandwidth is forced to 6 MHz instead). All of these validators are
 * skipped while m_inRecalling is set between OnStateRecalling and OnStateRecalled. OnMacCompleted
 * and DoCopyTrace both work under m_lock, so completion bookkeeping and copying the reference
 * trace never interleave.
 */
using Keysight.SA.Data;
namespace BriroDor.Measurements.ISDBTEvmMeasurement {
	public partial class ISDBTEvmMeasurement : BriroDor.Application.MeasurementBase, BriroDor.Application.IIQCaptureMeasurement {
		/// <summary>
		/// Zeroes every running sum and per-super-segment, per-segment and per-layer accumulator,
		/// so the next averaging cycle starts from nothing.
		/// </summary>
		private void ClearAverage() {
			powerSumAvg = 0d;
			EVMAvg_tmp = 0d;
			FreqErrAvg_tmp = 0d;
			MagErrAvg_tmp = 0d;
			PhaseErrAvg_tmp = 0d;
			DataMagEAvg_tmp = 0d;
			DataPhaseEAvg_tmp = 0d;
			QEAvg_tmp = 0d;
			AIdBAvg_tmp = 0d;
			MERvsDataAvg_tmp = 0d;
			MERvsPilotAvg_tmp = 0d;
			MERvsTMCCAvg_tmp = 0d;
			MERvsAC1Avg_tmp = 0d;
			MERvsAC2Avg_tmp = 0d;
			// The loop runs over MERvsSuperSeg_tmp.Length but also indexes the three Avg arrays,
			// so each of them must be at least that long. The same holds for the segment and layer
			// loops below.
			for (int i = 0; i < MERvsSuperSeg_tmp.Length; i++) {
				MERvsSuperSeg_tmp[i] = 0f;
				MERvsSuperSegAvg_tmp[i] = 0f;
				MagEvsSuperSegAvg_tmp[i] = 0f;
				PEvsSuperSegAvg_tmp[i] = 0f;
			}
			for (int i = 0; i < MERvsSegment_tmp.Length; i++) {
				MERvsSegment_tmp[i] = 0f;
				MERvsSegmentAvg_tmp[i] = 0f;
				MagEvsSegmentAvg_tmp[i] = 0f;
				PEvsSegmentAvg_tmp[i] = 0f;
			}
			for (int i = 0; i < MERvsLayer_tmp.Length; i++) {
				MERvsLayer_tmp[i] = 0f;
				MERvsLayerAvg_tmp[i] = 0f;
				MagEvsLayerAvg_tmp[i] = 0f;
				PEvsLayerAvg_tmp[i] = 0f;
			}
		}

		public static readonly float VOLTS_SQ_TO_0DBM_FOR_50OHM = 10f;

		/// <summary>
		/// Despite the name, this returns the smallest value in the inclusive range start..stop.
		/// For example, [5,2,9] with 0..2 gives 2, and start==stop returns array[start]. An empty
		/// range (start&gt;stop) gives NaN instead of reading the array.
		/// </summary>
		private double Calc_Pk(float[] array, int start, int stop) {
			if (start > stop) {
				return double.NaN;
			}
			double result = array[start];
			for (int i = start + 1; i <= stop; i++) {
				if (array[i] < result) {
					result = array[i];
				}
			}
			return result;
		}

		private double Calc_Pk(Agilent.Common.MemoryManager.ArraySegmentEx<float> array, int start, int stop) {
			if (start > stop) {
				return double.NaN;
			}
			double result = array[start];
			for (int i = start + 1; i <= stop; i++) {
				if (array[i] < result) {
					result = array[i];
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the largest of the first len values and writes its index to pos. Because the
		/// comparison is strict, ties keep the earliest index: [3,7,7,2] with len 4 gives 7 at pos
		/// 1. array[0] is always read, so len 0 or 1 yields array[0] with pos 0.
		/// </summary>
		private double Calc_Pk(Agilent.Common.MemoryManager.ArraySegmentEx<float> array, int len, ref int pos) {
			double result = array[0];
			pos = 0;
			for (int i = 1; i < len; i++) {
				if (array[i] > result) {
					result = array[i];
					pos = i;
				}
			}
			return result;
		}

		/// <summary>
		/// Mirror of the max search above, keeping the first occurrence of the smallest value. For
		/// example, [4,1,1] gives 1 at pos 1.
		/// </summary>
		private double Calc_Pk_min(Agilent.Common.MemoryManager.ArraySegmentEx<float> array, int len, ref int pos) {
			double result = array[0];
			pos = 0;
			for (int i = 1; i < len; i++) {
				if (array[i] < result) {
					result = array[i];
					pos = i;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the boxed "Radio Std" enum value, so callers compare it with Equals against
		/// enumRadioStd members rather than with ==.
		/// </summary>
		private object RadioStdValue {
			get {
				return ((Keysight.SA.Data.IDataObject)base.DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio Std")).Value;
			}
		}

		private bool DispTypeIs(LayerSegEnum type) {
			return ((Keysight.SA.Data.IDataObject)m_dispType).Value.Equals(type);
		}

		private bool LayerTypeIs(LayerEnum type) {
			return ((Keysight.SA.Data.IDataObject)m_layerType).Value.Equals(type);
		}

		private void PostSettingsConflict(string message) {
			m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, message);
		}

		/// <summary>
		/// Posts the conflict first, then restores the layer selection to the value it had before
		/// the rejected change.
		/// </summary>
		private void RevertLayerType(string message) {
			PostSettingsConflict(message);
			((Keysight.SA.Data.IDataObject)m_layerType).Value = ((Keysight.SA.Data.IDataObject)m_layerType).PreviousValue;
		}

		private void RevertSegIndex(string message) {
			PostSettingsConflict(message);
			m_segIndex.Value = m_segIndex.PreviousValue;
		}

		/// <summary>
		/// Auto-detect is refused for ISDB-Tmm. For other standards the flag is raised, and the
		/// measurement is restarted only while TMCCState is false.
		/// </summary>
		public void AutoDetect() {
			if (RadioStdValue.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm)) {
				PostSettingsConflict("Auto Detect is not supported in Tmm");
				return;
			}
			base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("AutoDetectFlag").Value = true;
			if (!base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("TMCCState").Value) {
				AbortAndRestart();
			}
		}

		/// <summary>
		/// A missing or inaccessible file is reported as FileNameNotFound before the serializer is
		/// called. Export makes no such check.
		/// </summary>
		public void DoImportFile(string path) {
			if (!System.IO.File.Exists(path)) {
				m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.FileNameNotFound, "The config file doesn't exist or couldn't be accessed");
				return;
			}
			m_TmmConfigSerializer.Import(path, 0, null);
		}

		public void DoExportFile(string path) {
			m_TmmConfigSerializer.Export(path, 0);
		}

		protected override void OnStateRecalling(object sender, System.EventArgs e) {
			base.OnStateRecalling(sender, e);
			// While this flag is true, every ValueChanged validator in this class returns at once,
			// so a recalled state is applied without partial combinations being reverted.
			m_inRecalling = true;
		}

		protected override void OnStateRecalled(object sender, System.EventArgs e) {
			base.OnStateRecalled(sender, e);
			m_inRecalling = false;
		}

		public override void DoAutoCouple(BriroDor.Types.CoupleType option) {
			bool coupleAll = option == BriroDor.Types.CoupleType.All;
			// The three coupling writes sit between DeferResolve and Resolve. Any option other
			// than All turns all three off.
			DependencyResolver.DeferResolve();
			m_centerFreqStepState.Value = coupleAll;
			base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ClockRateeState").Value = coupleAll;
			m_IfGainAutoMan.Value = coupleAll;
			DependencyResolver.Resolve();
			// The null check comes after the writes, so the couplings still change when there is
			// no message service; only the advisory and the message-line clearing are skipped.
			if (m_messageService == null) {
				return;
			}
			if (coupleAll) {
				m_messageService.PostAdvisoryMsg(BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.AllCoupledMsg));
				return;
			}
			m_messageService.ClearMsgLine();
		}

		private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, System.EventArgs e) {
			// The direct cast throws InvalidCastException if the event is raised with any other
			// EventArgs type.
			EventArgsDiagAcq diagArgs = (EventArgsDiagAcq)e;
			m_macMeas.DataSourceLocationType = diagArgs.PhysicsSourceLocationType;
			m_macMeas.DataSourceLocation = diagArgs.PhysicsSourceLocation;
			m_macMeas.DataSourceSimulationType = diagArgs.SimulationType;
			// The data source settings go to the MAC measurement and, when it exists, to the
			// common IQ acquisition. The restart then makes the next acquisition use them.
			if (m_CommonIqAcq != null) {
				m_CommonIqAcq.Variables["DataSourceLocation"].Value = diagArgs.PhysicsSourceLocation;
				m_CommonIqAcq.Variables["DataSourceLocationType"].Value = diagArgs.PhysicsSourceLocationType;
				m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = diagArgs.SimulationType;
			}
			AbortAndRestart();
		}

		private void OnMacCompleted(object sender, System.EventArgs args) {
			// The flag, status bits and MeasDone signal are set as one step under m_lock, the same
			// lock DoCopyTrace takes.
			lock (m_lock) {
				m_AcqCompleted = true;
				((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);
				SignalMeasControlEv(BriroDor.Application.MeasControlEv.MeasDone);
			}
		}

		private void ShowAutoDetectForm() {
			// The dialog update is marshalled through SafeBeginInvoke, and the radio standard is
			// read when the delegate runs. Only ISDBT and ISDBTsb set a message; any other
			// standard leaves the existing text.
			BriroDor.Utils.ControlsHelper.SafeBeginInvoke(m_AutoDetectProgressDialog, new System.Windows.Forms.MethodInvoker(() => {
				switch ((ISDBTModeParamStateFactory.enumRadioStd)RadioStdValue) {
				case ISDBTModeParamStateFactory.enumRadioStd.ISDBT:
					m_AutoDetectProgressDialog.TextBox1.Text = "In the progress of auto-detecting TMCC parameters...\r\nPlease ensure the signal is valid and Channel BW is correct.";
					break;
				case ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb:
					m_AutoDetectProgressDialog.TextBox1.Text = "In the progress of auto-detecting TMCC parameters...\r\nPlease ensure the signal is valid, Segment Num and Center Sub-channel is correct.";
					break;
				}
				m_AutoDetectProgressDialog.Visible = true;
			}));
		}

		private void HideAutoDetectForm() {
			BriroDor.Utils.ControlsHelper.SafeBeginInvoke(m_AutoDetectProgressDialog, new System.Windows.Forms.MethodInvoker(() => {
				m_AutoDetectProgressDialog.Visible = false;
				m_AutoDetectProgressDialog.ResetProgressBar();
			}));
		}

		private void RadioBWValueChanged(object sender, System.EventArgs e) {
			if (m_inRecalling) {
				return;
			}
			object radioStd = RadioStdValue;
			bool isTmmOrTsb = radioStd.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm) || radioStd.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTsb);
			// Tmm and Tsb accept only BW_6. Any other bandwidth is replaced with BW_6 itself, not
			// with the previous value.
			if (isTmmOrTsb && !((Keysight.SA.Data.IDataObject)m_radioBW).Value.Equals(ISDBTModeParamStateFactory.enumRadioBW.BW_6)) {
				PostSettingsConflict("7 MHz and 8 MHz are not supported in Tsb or Tmm");
				((Keysight.SA.Data.IDataObject)m_radioBW).Value = ISDBTModeParamStateFactory.enumRadioBW.BW_6;
			}
		}

		private void LASegCountValueChanged(object sender, System.EventArgs e) {
			if (m_inRecalling) {
				return;
			}
			bool autoDetecting = base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("AutoDetectFlag").Value;
			bool partialReception = base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("PartialReception").Value;
			// The revert applies only to manual edits; while auto-detect is running, a detected
			// count is accepted even with partial reception on.
			if (!autoDetecting && partialReception) {
				PostSettingsConflict("LA Seg Count is fixed to 1 when Partial Reception is on");
				m_LASegCount.Value = m_LASegCount.PreviousValue;
			}
		}

		private void DispTypeValueChanged(object sender, System.EventArgs e) {
			if (m_inRecalling) {
				return;
			}
			string error = null;
			// ISDB-Tmm rejects the Layer display, and every other standard rejects the Super
			// Segment display.
			if (RadioStdValue.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBTmm)) {
				if (DispTypeIs(LayerSegEnum.Layer)) {
					error = "Display Type cannot be Layer in ISDB-Tmm";
				}
			} else if (DispTypeIs(LayerSegEnum.SuperSegment)) {
				error = "Display Type cannot be Super Segment in ISDB-T/Tsb";
			}
			if (error != null) {
				PostSettingsConflict(error);
				((Keysight.SA.Data.IDataObject)m_dispType).Value = ((Keysight.SA.Data.IDataObject)m_dispType).PreviousValue;
			}
		}

		private void SuperSegIndexValueChanged(object sender, System.EventArgs e) {
			if (m_inRecalling) {
				return;
			}
			string error = null;
			if (!DispTypeIs(LayerSegEnum.SuperSegment)) {
				error = "Available only when Display Type is SuperSegment";
			} else if (base.DataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<int>>("SuperSeg Type").Value.Length <= m_superSegIndex.Value) {
				error = "No such Super Segment";
			}
			if (error != null) {
				PostSettingsConflict(error);
				m_superSegIndex.Value = m_superSegIndex.PreviousValue;
			}
		}

		private void LayerTypeValueChanged(object sender, System.EventArgs e) {
			if (m_inRecalling) {
				return;
			}
			if (DispTypeIs(LayerSegEnum.All) || DispTypeIs(LayerSegEnum.Segment)) {
				RevertLayerType("Available only when Display Type is Layer or SuperSegment(Type A)");
				return;
			}
			if (DispTypeIs(LayerSegEnum.SuperSegment)) {
				Keysight.SA.Data.SAListParameter<int> superSegTypes = base.DataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<int>>("SuperSeg Type");
				int superSegIndex = m_superSegIndex.Value;
				if (superSegTypes.Value.Length <= superSegIndex) {
					RevertLayerType("No such Layer");
					return;
				}
				// A super segment of type 1 has no layer choice; only type 0 entries (the Type A
				// of the message) allow it.
				if (superSegTypes.Value[superSegIndex] == 1) {
					RevertLayerType("Available only when Display Type is Layer or SuperSegment(Type A)");
					return;
				}
				Keysight.SA.Data.SAListParameter<int> segNumPerLayer = base.DataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<int>>("Vector-Seg Num Per Layer");
				int layerOffset = 0;
				// Each earlier type-0 super segment holds three entries (layers A, B, C) in
				// "Vector-Seg Num Per Layer", and type-1 ones hold none. With types [0,1,0] and
				// index 2, the offset is 3, so the B and C counts are read at 4 and 5.
				for (int i = 0; i < superSegIndex; i++) {
					if (superSegTypes.Value[i] == 0) {
						layerOffset += 3;
					}
				}
				// The count checks run only when all three entries for this super segment exist;
				// otherwise the selection is kept unchecked.
				if (segNumPerLayer.Value.Length > layerOffset + 2) {
					int layerBCount = segNumPerLayer.Value[layerOffset + 1];
					if (LayerTypeIs(LayerEnum.B) && layerBCount == 0) {
						RevertLayerType("Layer B cannot be selected since its segment count is 0");
					}
					int layerCCount = segNumPerLayer.Value[layerOffset + 2];
					if (LayerTypeIs(LayerEnum.C) && layerCCount == 0) {
						RevertLayerType("Layer C cannot be selected since its segment count is 0");
					}
				}
				return;
			}
			bool isISDBT = RadioStdValue.Equals(ISDBTModeParamStateFactory.enumRadioStd.ISDBT);
			// ISDBT reads the plain segment-count parameters, and every other standard reads the
			// Tsb variants.
			int segCountB = base.DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>(isISDBT ? "Layer B Segment Count" : "Layer B Segment Count Tsb").Value;
			if (LayerTypeIs(LayerEnum.B) && segCountB == 0) {
				RevertLayerType("Layer B cannot be selected since its segment count is 0");
			}
			int segCountC = base.DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>(isISDBT ? "Layer C Segment Count" : "Layer C Segment Count Tsb").Value;
			if (LayerTypeIs(LayerEnum.C) && segCountC == 0) {
				RevertLayerType("Layer C cannot be selected since its segment count is 0");
			}
		}

		private void SegIndexValueChanged(object sender, System.EventArgs e) {
			if (m_inRecalling) {
				return;
			}
			// This revert does not return, but the SuperSegment test below then ends the handler
			// for these display types.
			if (DispTypeIs(LayerSegEnum.All) || DispTypeIs(LayerSegEnum.Layer)) {
				RevertSegIndex("Available only when Display Type is Segment or SuperSegment(Type B)");
			}
			if (!DispTypeIs(LayerSegEnum.SuperSegment)) {
				return;
			}
			Keysight.SA.Data.SAListParameter<int> superSegTypes = base.DataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<int>>("SuperSeg Type");
			int superSegIndex = m_superSegIndex.Value;
			if (superSegTypes.Value.Length <= superSegIndex) {
				RevertSegIndex("No Such Segment");
			} else if (superSegTypes.Value[superSegIndex] == 0) {
				RevertSegIndex("Available only when Display Type is Segment or SuperSegment(Type B)");
			}
		}

		public void StoreRawdataToCaptureBuffer() {
			// The measurement stays paused for the whole copy; the finally block resumes it on
			// every early return or exception.
			base.Pause();
			try {
				BriroDor.Application.IIQCaptureApplication captureApp = base.ParentApplication as BriroDor.Application.IIQCaptureApplication;
				if (captureApp == null) {
					return;
				}
				System.Collections.Hashtable acqTable = m_macMeas.IQAcquisitionTable;
				if (acqTable == null) {
					return;
				}
				// The table is published before its keys are checked, so the capture application
				// receives it even when it has no usable data.
				captureApp.IQDataTable = acqTable;
				if (!acqTable.Contains("DataFloat") || !acqTable.Contains("ActualAcquisitionPoints") || !acqTable.Contains("SampleInterval")) {
					return;
				}
				double sampleInterval = 0d;
				if (acqTable["SampleInterval"] != null) {
					sampleInterval = (double)acqTable["SampleInterval"];
				}
				// A zero or missing interval stops here before the division. An interval of 1e-7 s
				// gives a sampling frequency of 1e7 Hz.
				if (sampleInterval == 0d) {
					return;
				}
				m_macMeas.SamplingFrequency = (float)(1d / sampleInterval);
				float[] iqData = acqTable["DataFloat"] as float[];
				int points = (int)acqTable["ActualAcquisitionPoints"];
				// Two floats are needed per acquisition point, so 1000 points need 2000 floats. If
				// DataFloat holds fewer, the buffer is left untouched.
				int count = points * 2;
				if (iqData != null && iqData.Length >= count) {
					// The native buffer is created once, then resized to the needed length on
					// every call, before the copy.
					if (captureApp.CaptureBuffer == null) {
						captureApp.CaptureBuffer = new Keysight.NativeMemory.Arrays.SingleArray(count);
					}
					captureApp.CaptureBuffer.Resize(count);
					Keysight.NativeMemory.Arrays.NativeArray.CopyFrom(captureApp.CaptureBuffer, iqData, 0, 0, count, false);
					// After the copy, the table's DataFloat entry points to the native capture
					// buffer instead of the managed array.
					captureApp.IQDataTable["DataFloat"] = captureApp.CaptureBuffer;
				}
			} finally {
				base.Resume();
			}
		}

		public void DoCopyTrace() {
			lock (m_lock) {
				// The reference trace takes the length of the averaged trace before each element
				// is copied, so both have equal lengths when the flag is raised.
				if (m_PreviousCFRTrace.Length != m_AmpvsFreqV_Avg.Length) {
					m_PreviousCFRTrace.Resize(m_AmpvsFreqV_Avg.Length);
				}
				for (int i = 0; i < m_AmpvsFreqV_Avg.Length; i++) {
					m_PreviousCFRTrace[i] = m_AmpvsFreqV_Avg[i];
				}
				m_RefTraceExistFlag.Value = true;
			}
		}

		protected override void SwappedIn() {
			base.SwappedIn();
			// After the base swap-in, the valid microwave-path settings are rebuilt from the table
			// of implemented paths.
			System.Collections.Hashtable implementedPaths = _dataDictionary.SafeGet<System.Collections.Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedPaths);
		}
	}
}

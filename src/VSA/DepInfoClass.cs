/*
 * Keeps parameters in a measurement data dictionary consistent with each other through dependency
 * objects. Each class names a target parameter and the superior keys in SuperiorList. Adjust,
 * where overridden, derives the target from those superiors, and FirstChange, where overridden,
 * pushes a change of the target back onto a superior or hands it to the measurement. Writes to
 * several parameters are wrapped in a change group taken from the measurement. The external mixer
 * (Exm) classes share SetExmMinMaxDef, which reads hardware limits from the "ActiveDB" database to
 * set the range, default and value of the Exm entry of the input center frequency.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;
using System;
using System.Collections;

namespace BriroDor.Measurements.VSA
{
	#region Dependency classes
	/// <summary>
	/// Mirrors one boolean superior into the target. It is two-way unless isOneWay is set.
	/// </summary>
	public class BoolDepInfo : VsaDepInfoBase
	{
		// Boolean Depenedency Info
		private bool _isOneWay;
		public BoolDepInfo(IDataDictionary dict, string targetKey, string dependsOn, bool isOneWay = false) : base(dict, targetKey, new[] { dependsOn })
		{
			_isOneWay = isOneWay;
		}

		public override void Adjust()
		{
			IBooleanParameter targetVal = _externalObj as IBooleanParameter;
			IBooleanParameter depVar = _data[SuperiorList[0]] as IBooleanParameter;
			targetVal.Value = depVar.Value;
		}

		public override void FirstChange()
		{
			// In one-way mode a change made on the target is not copied back, so the superior
			// keeps its own value.
			if (_isOneWay)
			{
				return;
			}
			IBooleanParameter targetVal = _externalObj as IBooleanParameter;
			IBooleanParameter depVar = _data[SuperiorList[0]] as IBooleanParameter;
			depVar.Value = targetVal.Value;
		}
	}

	/// <summary>
	/// Maps the ExtMixSelection value of the single superior onto the VsaExmSelectionType target,
	/// then resets the Exm center frequency range, default and value.
	/// </summary>
	public class ExmSelectionDepInfo : VsaDepInfoBase
	{
		public ExmSelectionDepInfo(IDataDictionary dict, string targetKey, string dependsOn) : base(dict, targetKey, new[] { dependsOn })
		{
		}

		public override void Adjust()
		{
			IEnumParameter targetVal = ExternalObject as IEnumParameter;
			IEnumParameter depVar = _data[SuperiorList[0]] as IEnumParameter;
			// If a parameter or the measurement is missing, nothing is written and the frequency
			// range is not reset.
			if (targetVal == null || depVar == null || this.Measurement == null)
				return;
			// With Custom selected, ExmCustomDepInfo writes the mixer settings instead, so this
			// class leaves both the target and the ranges alone.
			if ((ExtMixSelection)depVar.Value == ExtMixSelection.Custom) // if it's custom, don't need to do anything
				return;

			// turn on Change group
			VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
			if (meas != null)
			{
				// The enum write and the range reset below share one change group.
				using (meas.NewChangeGroup())
				{
					switch ((ExtMixSelection)depVar.Value) {
						case ExtMixSelection.A11970:
							targetVal.Value = VsaExmSelectionType.A11970;
							break;
						case ExtMixSelection.Custom:
							targetVal.Value = VsaExmSelectionType.Custom;
							break;
						case ExtMixSelection.DBandDoubler:
							targetVal.Value = VsaExmSelectionType.DBandDoubler;
							break;
						case ExtMixSelection.ExtendedDoubler:
							targetVal.Value = VsaExmSelectionType.ExtendedDoubler;
							break;
						case ExtMixSelection.FBandDoubler:
							targetVal.Value = VsaExmSelectionType.FBandDoubler;
							break;
						case ExtMixSelection.GBandDoubler:
							targetVal.Value = VsaExmSelectionType.GBandDoubler;
							break;
						case ExtMixSelection.JBandDoubler:
							targetVal.Value = VsaExmSelectionType.JBandDoubler;
							break;
						case ExtMixSelection.KBandDoubler:
							targetVal.Value = VsaExmSelectionType.KBandDoubler;
							break;
						case ExtMixSelection.QBandDoubler:
							targetVal.Value = VsaExmSelectionType.QBandDoubler;
							break;
						case ExtMixSelection.VBandDoubler:
							targetVal.Value = VsaExmSelectionType.VBandDoubler;
							break;
						case ExtMixSelection.WBandDoubler:
							targetVal.Value = VsaExmSelectionType.WBandDoubler;
							break;
						case ExtMixSelection.YBandDoubler:
							targetVal.Value = VsaExmSelectionType.YBandDoubler;
							break;
						case ExtMixSelection.AMultiBand:
							targetVal.Value = VsaExmSelectionType.AMultiBand;
							break;
						case ExtMixSelection.EMultiBand:
							targetVal.Value = VsaExmSelectionType.EMultiBand;
							break;
						case ExtMixSelection.UMultiBand:
							targetVal.Value = VsaExmSelectionType.UMultiBand;
							break;
						case ExtMixSelection.ABand:
							targetVal.Value = VsaExmSelectionType.ABand;
							break;
						case ExtMixSelection.DBand:
							targetVal.Value = VsaExmSelectionType.DBand;
							break;
						case ExtMixSelection.EBand:
							targetVal.Value = VsaExmSelectionType.EBand;
							break;
						case ExtMixSelection.Extended:
							targetVal.Value = VsaExmSelectionType.Extended;
							break;
						case ExtMixSelection.FBand:
							targetVal.Value = VsaExmSelectionType.FBand;
							break;
						case ExtMixSelection.GBand:
							targetVal.Value = VsaExmSelectionType.GBand;
							break;
						case ExtMixSelection.JBand:
							targetVal.Value = VsaExmSelectionType.JBand;
							break;
						case ExtMixSelection.KBand:
							targetVal.Value = VsaExmSelectionType.KBand;
							break;
						case ExtMixSelection.QBand:
							targetVal.Value = VsaExmSelectionType.QBand;
							break;
						case ExtMixSelection.UBand:
							targetVal.Value = VsaExmSelectionType.UBand;
							break;
						case ExtMixSelection.VBand:
							targetVal.Value = VsaExmSelectionType.VBand;
							break;
						case ExtMixSelection.WBand:
							targetVal.Value = VsaExmSelectionType.WBand;
							break;
						case ExtMixSelection.YBand:
							targetVal.Value = VsaExmSelectionType.YBand;
							break;
						case ExtMixSelection.Q11970:
							targetVal.Value = VsaExmSelectionType.Q11970;
							break;
						case ExtMixSelection.U11970:
							targetVal.Value = VsaExmSelectionType.U11970;
							break;
						case ExtMixSelection.UsbCoax:
							targetVal.Value = VsaExmSelectionType.UsbCoax;
							break;
						case ExtMixSelection.UsbE:
							targetVal.Value = VsaExmSelectionType.UsbE;
							break;
						case ExtMixSelection.UsbEMultiBand:
							targetVal.Value = VsaExmSelectionType.UsbEMultiBand;
							break;
						case ExtMixSelection.UsbVMultiBand:
							targetVal.Value = VsaExmSelectionType.UsbVMultiBand;
							break;
						case ExtMixSelection.UsbWMultiBand:
							targetVal.Value = VsaExmSelectionType.UsbWMultiBand;
							break;
						case ExtMixSelection.UsbVExt:
							targetVal.Value = VsaExmSelectionType.UsbVExt;
							break;
						case ExtMixSelection.UsbV:
							targetVal.Value = VsaExmSelectionType.UsbV;
							break;
						case ExtMixSelection.UsbW:
							targetVal.Value = VsaExmSelectionType.UsbW;
							break;
						case ExtMixSelection.V11970:
							targetVal.Value = VsaExmSelectionType.V11970;
							break;
						case ExtMixSelection.W11970:
							targetVal.Value = VsaExmSelectionType.W11970;
							break;
						case ExtMixSelection.A11970Compat:
							targetVal.Value = VsaExmSelectionType.A11970Compat;
							break;
						case ExtMixSelection.Q11970Compat:
							targetVal.Value = VsaExmSelectionType.Q11970Compat;
							break;
						case ExtMixSelection.V11970Compat:
							targetVal.Value = VsaExmSelectionType.V11970Compat;
							break;
						// NotSet leaves the target as it is, but SetExmMinMaxDef still runs after
						// the switch.
						case ExtMixSelection.NotSet:
							break;
						// Any value not listed above falls back to A11970.
						default:
							targetVal.Value = VsaExmSelectionType.A11970;
							break;
					}
					// new set def/min/max (runner point: InputCenter)
					SetExmMinMaxDef(_data);
				}
			}
		}

		/// <summary>
		/// Sets the default to the midpoint of ExmCfHwMin and ExmCfHwMax and bounds the range with
		/// the clip limits ExmCfHwClipMin and ExmCfHwClipMax. It then overwrites the current value
		/// with that default. For example, a minimum of 50e9 and a maximum of 75e9 give a default
		/// and value of 62.5e9. It returns without any change if ActiveDB, InputCenter or its Exm
		/// parameter is missing.
		/// </summary>
		public static void SetExmMinMaxDef(IDataDictionary dict)
		{
			ActiveDatabase acDb = dict.SafeGet<ActiveDatabase>("ActiveDB");
			if (acDb == null)
				return;
			double defValue, rawMin, rawMax, preMin, preMax;
			rawMin = (double)acDb["ExmCfHwMin"];
			rawMax = (double)acDb["ExmCfHwMax"];
			defValue = (rawMin + rawMax) / 2;

			InputFreqSetParameter inputCenter = dict.SafeGet<InputFreqSetParameter>(NameStringMeas.InputCenter);
			if (inputCenter == null)
				return;
			IFrequencyParameter cfInExm = (IFrequencyParameter)inputCenter.GetParameter(SignalInput.Exm);
			if (cfInExm == null)
				return;
			preMin = (double)acDb["ExmCfHwClipMin"];
			preMax = (double)acDb["ExmCfHwClipMax"];
			// The clip limits, not the raw hardware limits, become the allowed range. The raw
			// limits only feed the default.
			FreqAdjUtilities.SafeSetMinMaxValue(cfInExm, preMin, preMax);
			cfInExm.DefaultValue = defValue;

			// force not to distroy the state of target parameter (InputCenter)
			cfInExm.Value = cfInExm.DefaultValue;   // force set to default value
		}
	}

	/// <summary>
	/// Applies a custom external mixer setup. SuperiorList must hold, in order, the mixer selection
	/// enum, the harmonic table enum, the harmonic int and the doubler boolean. Nothing happens
	/// unless the selection is Custom.
	/// </summary>
	public class ExmCustomDepInfo : VsaDepInfoBase
	{
		public ExmCustomDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn) : base(dict, targetKey, dependsOn)
		{
		}

		public override void Adjust()
		{
			if (this.Measurement == null)
				return;
			IEnumParameter mixerSel = _data[SuperiorList[0]] as IEnumParameter;
			if (null == mixerSel || (ExtMixSelection)mixerSel.Value != ExtMixSelection.Custom)
				return;

			// trace only (non-change)
			IEnumParameter InpMixerSel = _data[NameStringExm.InpExmMixerSelection] as IEnumParameter;
			if (InpMixerSel == null)
				return;

			IEnumParameter mixerHarmTbl = _data[SuperiorList[1]] as IEnumParameter;
			IIntParameter mixerHarm = _data[SuperiorList[2]] as IIntParameter;
			IBooleanParameter mixerDoublerOn = _data[SuperiorList[3]] as IBooleanParameter;
			if (mixerHarmTbl == null || mixerHarm == null || mixerDoublerOn == null)
				return;

			// the following values is always configured to GUI
			int displayOffset = mixerHarm.Value;
			bool fdBand = mixerDoublerOn.Value;

			IIntParameter order = ExternalObject as IIntParameter;

			// These are the per-band input harmonic and LO doubler parameters that the switch
			// below writes.
			IIntParameter hrmOrder1 = 
				_data.SafeGet<IIntParameter>(NameStringExm.InpExmHarmonic1);

			IIntParameter hrmOrder2 = 
				_data.SafeGet<IIntParameter>(NameStringExm.InpExmHarmonic2);

			IBooleanParameter doubleOn = 
				_data.SafeGet<IBooleanParameter>(NameStringExm.InpExmLODoublerOn1);

			IBooleanParameter doubleOnB =
				_data.SafeGet<IBooleanParameter>(NameStringExm.InpExmLODoublerOn2);

			// trace only (change group)
			VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
			if (meas != null)
			{
				using (meas.NewChangeGroup()) {
					// turn off when ExmSelection = Custom is unreachable theoritically, but reserved for safety
					if ((VsaExmSelectionType)InpMixerSel.Value != VsaExmSelectionType.Custom)
					{
						// Forces the input mixer selection to Custom so that it agrees with the
						// superior selection.
						InpMixerSel.Value = VsaExmSelectionType.Custom;
					}

					HarmonicTableType harmTable = (HarmonicTableType)mixerHarmTbl.Value;

					switch (harmTable)
					{
						// Single table: order 2, and both bands use the same harmonic and doubler
						// state.
						case HarmonicTableType.Single:
							order.Value = 2;
							hrmOrder1.Value = hrmOrder2.Value = displayOffset;
							doubleOn.Value = fdBand;
							doubleOnB.Value = fdBand;
							break;
						case HarmonicTableType.Dual:
							order.Value = 2;
							hrmOrder1.Value = displayOffset;
							// Dual table: the second harmonic is two steps further from zero with
							// the same sign. For example, 3 gives 5, -3 gives -5 and 0 gives 2.
							hrmOrder2.Value = displayOffset < 0 ? displayOffset - 2 : displayOffset + 2;
							doubleOn.Value = doubleOnB.Value = fdBand;
							break;
						case HarmonicTableType.Multi:
							// Multi table: order 1, and only the first band is written. The second
							// harmonic and the second doubler keep their values.
							order.Value = 1;
							hrmOrder1.Value = displayOffset;
							doubleOn.Value = fdBand;
							break;
						default:
							break;
					}
					// The range reset also sets the Exm center frequency to the new default.
					ExmSelectionDepInfo.SetExmMinMaxDef(_data);
				}
			}
		}
	}

	/// <summary>
	/// When the clip range changes, sets the Exm center frequency range to the clip bounds and its
	/// default to the midpoint of the raw hardware limits. Unlike SetExmMinMaxDef, it leaves the
	/// current value untouched.
	/// </summary>
	public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo {

		public EXMCFMinMaxDepInfo(IDataDictionary dic)
			: base(dic) {
		}

		protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue) {
			InputFreqSetParameter cenFreqSetParam = _dic.SafeGet<InputFreqSetParameter>(NameStringMeas.InputCenter);
			ActiveDatabase acDb = _dic.SafeGet<ActiveDatabase>("ActiveDB");
			double rawMin, rawMax;
			rawMin = (double)acDb["ExmCfHwMin"];
			rawMax = (double)acDb["ExmCfHwMax"];
			double defHwValue = (rawMin + rawMax) / 2;
			// The Exm member of the input center set parameter is the one whose limits change
			// here.
			IFrequencyParameter cenFreqParamEXM = (IFrequencyParameter)(cenFreqSetParam as FrequencySetParameter).GetParameter(SignalInput.Exm);
			// Update Input center frequency ranges of EXM to the clipMin and clipMax.
			FreqAdjUtilities.SafeSetMinMaxValue(cenFreqParamEXM, clipMin, clipMax);
			cenFreqParamEXM.DefaultValue = defHwValue;
		}
	}

	/// <summary>
	/// When the clip range changes, recomputes the default of the input center frequency and bounds
	/// the start and stop frequencies with clipMin and clipMax.
	/// </summary>
	public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo {
		public CurrentCFMinMaxDepInfo(IDataDictionary dic)
			: base(dic) {
		}

		protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax) {
			InputFreqSetParameter cenFreqSetParam = _dic.SafeGet<InputFreqSetParameter>(NameStringMeas.InputCenter);
			IFrequencyParameter startFreq = _dic.SafeGet<IFrequencyParameter>(NameStringNewMeas.StartFrequency);
			IFrequencyParameter stopFreq = _dic.SafeGet<IFrequencyParameter>(NameStringNewMeas.StopFrequency);

			IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
			IEnumParameter rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
			Hashtable _pdb = _dic.SafeGet<Hashtable>("PlatformDatabase");
			ActiveDatabase _acDb = _dic.SafeGet<ActiveDatabase>("ActiveDB");

			// The default is 1e9 unless one of the input cases below replaces it.
			double defCFOffset = 1e9;

			// RF input on port 2 takes its default from the platform database. A center above
			// clipMax is halved against the limit; for example, clipMax 20e9 with a center of 25e9
			// sets the center to 10e9.
			if (inputPort.Value.Equals(SignalInput.Rf) && rfInputPort.Value.Equals(RfInputPort.Rf2)) {
				defCFOffset = (double)_pdb["RFPreselPort2CFDef"];
				if(cenFreqSetParam.Value > clipMax) 
					cenFreqSetParam.Value = clipMax / 2.0;
			}

			// Exm input uses the midpoint of the raw hardware limits as the default, the same way
			// the Exm classes above do.
			if (inputPort.Value.Equals(SignalInput.Exm)) {
				double rawMin = (double)_acDb["ExmCfHwMin"];
				double rawMax = (double)_acDb["ExmCfHwMax"];
				defCFOffset = (rawMin + rawMax)/2;
			}
			cenFreqSetParam.DefaultValue = defCFOffset;

			// Update Start/Stop Frequencies
			FreqAdjUtilities.SafeSetMinMaxValue(startFreq, clipMin, clipMax);
			FreqAdjUtilities.SafeSetMinMaxValue(stopFreq, clipMin, clipMax);
		}
	}

	/// <summary>
	/// Copies the number of averages into the target only while AverageUpdateIsCnt is true.
	/// </summary>
	public class FastAvgCountDepInfo : DataObjDepInfo
	{
		IVsaMeasurementBase _meas;

		public FastAvgCountDepInfo(IVsaMeasurementBase meas, IParameter targetVal, string[] dependsOn) : base(targetVal, dependsOn, targetVal.Key)
		{
			_meas = meas;
		}
		
		public override void Adjust() {
			IBooleanParameter updateIsCnt = _meas.DataDictionary[NameStringMeas.AverageUpdateIsCnt] as IBooleanParameter;
			if (updateIsCnt.Value) // Use Count
			{
				IIntParameter avgCnt = _meas.DataDictionary[NameStringMeas.NumberOfAverages] as IIntParameter;
				_externalObj.Value = avgCnt.Value;
			}
		}

		/// <summary>
		/// A direct change to the target turns off count-based update, so that Adjust stops
		/// overwriting the user's value.
		/// </summary>
		public override void FirstChange() {
			IBooleanParameter updateIsCnt = _meas.DataDictionary[NameStringMeas.AverageUpdateIsCnt] as IBooleanParameter;
			updateIsCnt.Value = false;
		}
	}

	/// <summary>
	/// Registers the target with an empty superior list and overrides neither Adjust nor
	/// FirstChange.
	/// </summary>
	public class FastAvgDepInfo : DataObjDepInfo {
		public FastAvgDepInfo(IVsaMeasurementBase meas, IParameter targetVal) : base(targetVal, new string[0], targetVal.Key){

		}
	}

	/// <summary>
	/// Ties the number of frequency points to the input block size in both directions. Adjust
	/// derives the points from the block size, and FirstChange derives the block size from the
	/// points the user entered.
	/// </summary>
	public class FreqPointsDepInfo : VsaDepInfoBase
	{
		public FreqPointsDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn) { }
		/// <summary>
		/// F = ((N-1) * BS)/(1.25 * 1024) --> N = (F * 1.28)  + 1
		///     F is half the time record, N is the number of freq points, BS is block size
		/// </summary>
		public override void Adjust()
		{
			IIntParameter freqPointsParameter = _data.SafeGet<IIntParameter>(NameStringNewMeas.FreqPoints);
			IIntParameter blockSizeParameter = _data.SafeGet<IIntParameter>(NameStringMeas.InputBlockSize);
			// The block size is first rounded down to a power of two. For example, 3000 becomes
			// 2048, and 2048 / 1.28 = 1600 gives 1601 points.
			freqPointsParameter.Value = (int)Math.Round((MeasPwr2Less(blockSizeParameter.Value) / 1.28)) + 1;

		}

		public override void FirstChange()
		{

			IIntParameter freqPointsParameter = _data.SafeGet<IIntParameter>(NameStringNewMeas.FreqPoints);
			IIntParameter blockSizeParameter = _data.SafeGet<IIntParameter>(NameStringMeas.InputBlockSize);
			IBooleanParameter freqPointsAuto = _data.SafeGet<IBooleanParameter>(NameStringNewMeas.AutoFreqPoints);

			// The three writes happen together in one group that does not restart the measurement.
			using (new NoRestartChangeGroup(this))
			{
				freqPointsAuto.Value = false;	// assume user control
				// The value is snapped up to a point count that one of the allowed block sizes
				// produces.
				freqPointsParameter.Value = PointsNearest(freqPointsParameter.Value);
				// This inverts the Adjust formula: 1601 points give round(1600 * 1.28) = 2048.
				blockSizeParameter.Value = (int)Math.Round((freqPointsParameter.Value - 1) * 1.28);
			}
		}

		/// <summary>
		/// Returns the largest power of two not above nCount, and values below 2 are treated as 2.
		/// Rounding the base-2 log can overshoot, which the halving corrects: 3000 rounds to 4096,
		/// which is then halved to 2048, while 5 rounds to 4 and stays there.
		/// </summary>
		private int MeasPwr2Less(int nCount)
		{
			if (nCount<2)
			{
				nCount = 2;
			}

			int nLog = (int)Math.Round(Math.Log(nCount) / Math.Log(2));
			nLog = (int)Math.Pow((double)2, (double)nLog);

			if (nLog > nCount)
			{
				nLog /= 2;
			}

			return nLog;
		}

		private int PointsNearest(int nVal)
		{
			// F = ((N-1) * BS)/(1.25 * 1024) --> N = (F * 1.28)  + 1
			int nOneLess = (int)Math.Round(524288 / 1.28) + 1;
			// Walks the block sizes from 524288 down to 64. It returns the smallest allowed count
			// that is at least nVal. For example, 1000 lies between 801 (block 1024) and 1601
			// (block 2048), so it returns 1601. Values above 409601 return 409601, and values of
			// 51 or less fall through to 51.
			for (int i = 524288; i >= 64; i = i / 2)
			{
				int nOneMore = nOneLess;	//larger of the two
				nOneLess = (int)Math.Round(i / 1.28) + 1;	// smaller of the two
				if (nVal > nOneLess)
				{
					// so nVal is between nOneLess & nOneMore
					return nOneMore;
				}
			}
			return nOneLess;
		}
	}

	/// <summary>
	/// When the target boolean is set true, it marks the input block size as changed on the
	/// measurement. Setting it false does nothing.
	/// </summary>
	public class FreqPointsAutoDepInfo : VsaDepInfoBase
	{
		public FreqPointsAutoDepInfo(IDataDictionary dict, string targetKey)
			: base(dict, targetKey)
		{
		}

		public override void FirstChange()
		{
			if (this.Measurement != null)
			{
				VsaMeasurementBase meas = Measurement as VsaMeasurementBase;
				IBooleanParameter targetParameter = _externalObj as IBooleanParameter;
				if (meas != null && targetParameter.Value)
				{
					meas.SetChange(_data[NameStringMeas.InputBlockSize]);
				}
			}
		}
	}

	/// <summary>
	/// Converts the source enum into a window name by its integer value, so the order of strFrom
	/// must match the enum order. A value outside 0 to 3 throws IndexOutOfRangeException.
	/// </summary>
	public class WindowTypeDepInfo : VsaDepInfoBase
	{
		// Window Type Depenedency (to be applied to FFT Window Type)
		public WindowTypeDepInfo(IDataDictionary dict, string targetKey, string dependsOn)
			: base(dict, targetKey, new string[] { dependsOn })
		{ }

		public override void Adjust()
		{
			string[] strFrom = new string[] { "UNIFORM", "HANN", "GAUSSTOP", "FLATTOP" };
			IEnumParameter sourceVal = _data[SuperiorList[0].ToString()] as IEnumParameter;
			IStringParameter targetVal = _externalObj as IStringParameter;
			targetVal.Value = strFrom[(int)sourceVal.Value];
		}
	}

	/// <summary>
	/// SuperiorList[0] is the source window enum and SuperiorList[1] is a gate adjust flag. The
	/// target follows the source only while the flag is true.
	/// </summary>
	class GateWindowDepInfo : VsaDepInfoBase
	{
		public GateWindowDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{ }

		public override void Adjust()
		{
			IBooleanParameter bGateAdj = _data[SuperiorList[1].ToString()] as IBooleanParameter;
			if (bGateAdj.Value == true)
			{
				IEnumParameter sourceVal = _data[SuperiorList[0].ToString()] as IEnumParameter;
				IEnumParameter targetVal = _externalObj as IEnumParameter;
				targetVal.Value = sourceVal.Value;
			}
		}

		/// <summary>
		/// Editing the target directly clears the flag, so later source changes no longer overwrite
		/// it.
		/// </summary>
		public override void FirstChange()
		{
			IBooleanParameter bGateAdj = _data[SuperiorList[1].ToString()] as IBooleanParameter;
			bGateAdj.Value = false;
		}
	}

	/// <summary>
	/// Splits a three-state mode (SuperiorList[0]) into the target on/off boolean and a correction
	/// boolean (SuperiorList[1]). FirstChange rebuilds the mode from the two booleans.
	/// </summary>
	class FixedEQDepInfo : VsaDepInfoBase
	{
		public FixedEQDepInfo(IDataDictionary dict, string targetKey, string[] dependsOn)
			: base(dict, targetKey, dependsOn)
		{ }

		public override void Adjust()
		{
			IBooleanParameter TargetVal = _externalObj as IBooleanParameter;
			IBooleanParameter FixedEQCorrect = _data[SuperiorList[1]] as IBooleanParameter;
			IEnumParameter FixedEQInvert = _data[SuperiorList[0]] as IEnumParameter;

			switch ((FixedEQMode)FixedEQInvert.Value)
			{
				case FixedEQMode.Normal:
					FixedEQCorrect.Value = false;
					TargetVal.Value = true;
					break;
				case FixedEQMode.Invert:
					FixedEQCorrect.Value = true;
					TargetVal.Value = true;
					break;
				case FixedEQMode.Off:
				// Off leaves the correction boolean unchanged and only turns the target off.
				default:
					TargetVal.Value = false;
					break;
			}
		}

		public override void FirstChange()
		{
			IBooleanParameter TargetVal = _externalObj as IBooleanParameter;
			IBooleanParameter FixedEQCorrect = _data[SuperiorList[1]] as IBooleanParameter;
			IEnumParameter FixedEQInvert = _data[SuperiorList[0]] as IEnumParameter;

			// Target off maps to Off regardless of the correction flag. Otherwise the correction
			// flag chooses Invert or Normal.
			if (!TargetVal.Value)
			{
				FixedEQInvert.Value = FixedEQMode.Off;
			}
			else if (FixedEQCorrect.Value)
			{
				FixedEQInvert.Value = FixedEQMode.Invert;
			}
			else
			{
				FixedEQInvert.Value = FixedEQMode.Normal;
			}
		}
	}

	/// <summary>
	/// Forwards a change of the target to the measurement as a hardware parameter, with an optional
	/// forced restart. Nothing happens if the measurement is not a VsaMeasurementBase.
	/// </summary>
	public class HardwareParamDepInfo : VsaDepInfoBase
	{
		String _target;
		bool _forceRestart;

		public HardwareParamDepInfo(IDataDictionary dict, string targetKey, Boolean forceRestart) : base(dict, targetKey)
		{
			_target = targetKey;
			_forceRestart = forceRestart;
		}

		/// <summary>
		/// This overload never forces a restart.
		/// </summary>
		public HardwareParamDepInfo(IDataDictionary dict, string targetKey)
			: base(dict, targetKey)
		{
			_target = targetKey;
			_forceRestart = false;
		}

		public override void FirstChange() {
			VsaMeasurementBase meas = this.Measurement as VsaMeasurementBase;
			if (meas != null) {
				meas.SetHardwareParameter(_target, _forceRestart);
			}
		}
	}
	#endregion
}

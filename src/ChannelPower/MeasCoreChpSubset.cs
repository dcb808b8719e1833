using System;
using System.Collections;
using System.Linq;
using BriroDor.GpsaEngine;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Measurements.Msr;
using BriroDor.Msr;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower {
	#region class ViewSwitchDepInfo

	/// <summary>
	/// Dep info for "Enum parameter for the view 1 select" data object.
	/// </summary>
	internal class ViewSwitchDepInfo : DataObjDepInfo {

		/// <summary>
		/// Constructor of ViewSwitchDepInfo.
		/// </summary>
		/// <param name="dic">The data dictionary.</param>
		public ViewSwitchDepInfo(IDataDictionary dic)
			: base((IParameter)dic.SafeGet<IEnumParameter>("MsrView"), dic, 
			new Type[] { typeof(ViewSwitchNselDepInfo) }) {
		}

		/// <summary>
		/// Causes the change to be propagated though the dependency graph node.
		///        Execution continues with Iteration if the dependency graph node has superior changes remaning.
		/// </summary>
		public override void Adjust() {
			IEnumParameter msrView = _data.SafeGet<IEnumParameter>("MsrView");
			IIntParameter msrViewNsel = _data.SafeGet<IIntParameter>("MsrViewNsel");
			int nsel = msrViewNsel.Value;
			// An nsel of 1 or 2 selects a view. Any other value falls back to PowerResults, the
			// same as the parameter default.
			switch (nsel) {
				case 1:
					msrView.Value = MsrView.PowerResults;
					break;
				case 2:
					msrView.Value = MsrView.CarrierInfo;
					break;
				default:
					msrView.Value = MsrView.PowerResults;
					break;
			}
		}
	}

	#endregion

	#region class ViewSwitchNselDepInfo

	/// <summary>
	/// Dep info for "select 1 numeric value for the view 1 select" data object.
	/// </summary>
	internal class ViewSwitchNselDepInfo : DataObjDepInfo {
		/// <summary>
		/// Constructor of ViewSwitchNselDepInfo.
		/// </summary>
		/// <param name="dic">The data dictionary.</param>
		public ViewSwitchNselDepInfo(IDataDictionary dic)
			: base((IParameter)dic.SafeGet<IIntParameter>("MsrViewNsel"), dic,
			new Type[] { typeof(ViewSwitchDepInfo) }) {
		}

		/// <summary>
		/// Causes the change to be propagated though the dependency graph node.
		///        Execution continues with Iteration if the dependency graph node has superior changes remaning.
		/// </summary>
		public override void Adjust() {
			IEnumParameter msrView = _data.SafeGet<IEnumParameter>("MsrView");
			IIntParameter msrViewNsel = _data.SafeGet<IIntParameter>("MsrViewNsel");
			// Copies the enum's numeric value back into nsel. Each of these two nodes names the
			// other as a superior, so a change to either side keeps the pair in step.
			msrViewNsel.Value = (int)msrView.Value;
		}
	}

	#endregion

	#region MsrChpStateFactory

	/// <summary>
	/// MsrChpStateFactory class;
	/// </summary>
	internal class MsrChpStateFactory : BriroDor.Application.StateFactoryBase {

		#region field var

		private IIntParameter _carrierResult = new IntParameter();
		private IEnumParameter _msrChpView = new EnumParameter<MsrView>();
		private IIntParameter _msrChpViewNsel = new IntParameter();
		private IEnumParameter _carrierInfo = new EnumParameter<CarrierFreqType>();
		private IFrequencyParameter _msrChpCenterFrequency = new FrequencyParameter();
		private IFrequencyParameter _msrChpSpan = new FrequencyParameter();

		private SAListParameter<float> _completePowerResultPerFormat = new SAListParameter<float>();
		#endregion //field var

		/// <summary>
		/// Constructor
		/// </summary>
		public MsrChpStateFactory()
			: base("MsrChpStateFactory") {
			_carrierResult.Key = "CarrierResult";
			// Carrier numbering starts at 1, and the upper bound is applied by
			// ChpCarrierResultDepInfo.
			_carrierResult.MinValue = 1;
			_carrierResult.DefaultValue = 1;
			_carrierResult.Value = 1;

			_msrChpView.Key = "MsrView";
			_msrChpView.DefaultValue = MsrView.PowerResults;
			_msrChpView.Value = MsrView.PowerResults;
			base.SetScpiCommand(
				_msrChpView,
				":DISPlay:CHPower:VIEW1[:SELect]");

			_msrChpViewNsel.Key = "MsrViewNsel";
			// Only the two view selections handled by ViewSwitchDepInfo are accepted.
			_msrChpViewNsel.MinValue = 1;
			_msrChpViewNsel.MaxValue = 2;
			_msrChpViewNsel.DefaultValue = 1;
			_msrChpViewNsel.Value = 1;
			base.SetScpiCommand(										//Don't remove this! Use of depInfo only in GUI context
				_msrChpViewNsel,
				":DISPlay:CHPower:VIEW1:NSELect");

			_carrierInfo.Key = "MsrCarrierFreqType";
			_carrierInfo.DefaultValue = CarrierFreqType.Offset;
			_carrierInfo.Value = CarrierFreqType.Offset;
			base.SetScpiCommand(
				_carrierInfo, 
				":DISPlay:CHPower:VIEW1:WINDow:CINFormation:FREQuency");

			_msrChpCenterFrequency.Key = "MsrChpCenterFrequency";
			// Derived from carrier data on each adjust, so its value is not saved with the state.
			_msrChpCenterFrequency.SaveRecallType = SaveRecallType.DontIncludeValue;
			_completePowerResultPerFormat.Key = "MsrChpCompletePowerResultPerFormat";
			// Result data is excluded from save/recall for the same reason.
			_completePowerResultPerFormat.SaveRecallType = SaveRecallType.DontIncludeValue;
		}
	}
	#endregion // class MsrChpStateFactory
}
namespace BriroDor.Measurements.ChannelPower {
	#region class RefFreqDepInfo

	/// <summary>
	/// The DepInfo for <code>CarrierRefFreq</code>.
	/// </summary>
	public class RefFreqDepInfo : DataObjDepInfo {
		//The adjustment function is common.

		// In Default ModE On The DepInfo Chain for The Parameter "CarrierRefFreq" Is : 
		//SpanDepInfo! -> CarrierRefFreq -> MeasCompleteResult -> CCSoftkeyProviderDepInfo 

		#region public methods

		/// <summary>
		/// Constructor using <see cref="SpanDepInfo"/> as superior.
		/// 
		/// here , this class can also be constructed with outside instance
		/// </summary>
		/// <param name="dic"></param>
		public RefFreqDepInfo(IDataDictionary dic)
			: this(dic, new Type[] { typeof(SpanDepInfo) }) { 
		}

		/// <summary>
		/// Constructor with explicit superiors.
		/// here , this class can also be constructed with outside instance
		/// </summary>
		/// <param name="dic"></param>
		/// <param name="superiors"></param>
		public RefFreqDepInfo(IDataDictionary dic, Type[] superiors)
			: base((IParameter)dic.SafeGet<IFrequencyParameter>("CarrierRefFreq"), dic, superiors) {
		}

		#endregion

		#region override

		/// <summary>
		/// Adjusts the carrier reference frequency against the span.
		/// </summary>
		public override void Adjust() {
			// Only the reference frequency is adjusted against the span. The span itself is left
			// unchanged here.
			Measurements.FreqAdjUtilities.AdjustCenterFreq( 
				_data.SafeGet<IFrequencyParameter>("CarrierRefFreq"),
				_data.SafeGet<IFrequencyParameter>("Span"),
				_data.SafeGet<Hashtable>("PlatformDatabase"));
		}

		#endregion
	}

	#endregion

	#region class MultiCarrierChpSpanDepInfo
	/// <summary>
	/// Affecting measSpanDepInfo
	/// </summary>
	public class MultiCarrierChpSpanDepInfo : SpanDepInfo {
		private const double BW_SPAN_RATIO = 1.2;
		/// <summary>
		/// Names of the superior dep infos
		/// </summary>
		protected static readonly string[] Superiors;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dict"></param>
		public MultiCarrierChpSpanDepInfo(IDataDictionary dict)
			: base(dict, Superiors ) {
			// Reports the base SpanDepInfo name instead of its own, so nodes that name SpanDepInfo
			// as a superior, such as RefFreqDepInfo, bind to this node.
			_name = typeof(SpanDepInfo).Name;

		}
		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust() {
			IFrequencyParameter spanParam = _externalObj as IFrequencyParameter;
			IFrequencyParameter ragedAbsFreq = _data.SafeGet<IFrequencyParameter>("MsrChpCenterFrequency");
			IFrequencyParameter referFreq = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq");
			Hashtable PlatformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

			// If any of these objects is missing, span, reference frequency and center frequency
			// are all left unchanged.
			if (spanParam != null && ragedAbsFreq != null && referFreq != null && PlatformDatabase != null) {

				// Span is the total carrier span widened by 20%, so 100e6 of carriers gives a
				// 120e6 span. It must be set before the reference frequency is adjusted, because
				// that adjustment reads spanParam.
				spanParam.Value = MsrEntireCarrierInfo.ChpSpan * BW_SPAN_RATIO;
				FreqAdjUtilitiesMc.AdjustCarrierRefFreq(referFreq, MsrEntireCarrierInfo.ChpCenterFrequency, spanParam, PlatformDatabase);

				// Markers read this value through MsrChpMarkerDataHandler, so they follow the
				// multi-carrier center.
				ragedAbsFreq.Value = MsrEntireCarrierInfo.ChpCenterFrequency;
			}
		}
		/// <summary>
		/// Built once per type, before any instance exists, because the instance constructor passes
		/// Superiors to the base.
		/// </summary>
		static MultiCarrierChpSpanDepInfo() {
			string[] additional = {typeof(CarrierFreqOffsetDepInfo).Name, 
									typeof(CarrierRadioFormatAndPSetDepInfo).Name,
									typeof(NumberOfCarriersDepInfo).Name,
									typeof(CarrierRefFrequencyDepInfo).Name,
									"MeasureCarrier",
									MsrKeyStrings.LteFddParamSet[0],
									MsrKeyStrings.LteFddParamSet[1],
									MsrKeyStrings.LteFddParamSet[2],
									MsrKeyStrings.LteTddParamSet[0],
									MsrKeyStrings.LteTddParamSet[1],
									MsrKeyStrings.LteTddParamSet[2]};

			MsrParamSetDepInfoGenerator generator = new MsrParamSetDepInfoGenerator();
			var CmpDictParams = generator.CreateAllCommonDictionaryParamDepInfoNames("CHP Integration BW");

			Superiors = additional.Concat(CmpDictParams).ToArray();
		}
	}
	#endregion //class MultiCarrierChpSpanDepInfo

	#region class MsrIntegBwDepInfo
	/// <summary>
	/// DepInfo for MeasIntegBw
	/// </summary>
	public class MsrIntegBwDepInfo : DataObjDepInfo {
		/// <summary>
		/// Init
		/// </summary>
		protected static readonly string[] Superiors;
		static MsrIntegBwDepInfo() {
			string[] additional = {typeof(NumberOfCarriersDepInfo).Name, 
									   "MeasureCarrier", 
									   typeof(CarrierRadioFormatAndPSetDepInfo).Name};

			// The LTE FDD parameter set is added directly here. The generator below is told to
			// ignore LTE FDD so those names are not produced a second time.
			Superiors = additional.Concat(BriroDor.Measurements.MsrKeyStrings.LteFddParamSet).ToArray();


			MsrParamSetDepInfoGenerator generator = new MsrParamSetDepInfoGenerator();
			generator.IgnoreLteFdd = true;
			var CmpDictParams = generator.CreateAllCommonDictionaryParamDepInfoNames("CHP Integration BW");

			Superiors = Superiors.Concat(CmpDictParams).ToArray();

			// Adds one LTE FDD integration-BW node name per index 0 to Length-1. Invariant culture
			// keeps the index text the same on every locale.
			var indexArray = Enumerable.Range(0, BriroDor.Measurements.MsrKeyStrings.LteFddParamSet.Length);
			var newDepNames = indexArray.Select((index) => { 
				return MsrUtils.CreateChpIntegBwLteFddDepInfoName(index.ToString(System.Globalization.CultureInfo.InvariantCulture)); 
			});

			Superiors = Superiors.Concat(newDepNames).ToArray();
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dict"></param>
		public MsrIntegBwDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<IParameter>("Integ BW"), dict, Superiors, typeof(MsrIntegBwDepInfo).Name) {
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust() {
			// Integration bandwidth is the sum over all carrier formats, so 5e6 and 10e6 give
			// 15e6. An empty list gives 0.
			double integBW = MsrEntireCarrierInfo.ChannelBWPerFormat.Sum();

			((IDataObject)this.ExternalObject).Value = integBW;
		}
	}
	#endregion //class MsrIntegBwDepInfo
}
namespace BriroDor.Measurements.ChannelPower {
	#region class ChpCarrierResultDepInfo
	/// <summary>
	/// class ChpCarrierResultDepInfo
	/// </summary>
	internal class ChpCarrierResultDepInfo : DataObjDepInfo {

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dic"></param>
		public ChpCarrierResultDepInfo(IDataDictionary dic)
			: base((IParameter)dic.SafeGet<IIntParameter>("CarrierResult"), dic,
			new Type[] { typeof(NumberOfCarriersDepInfo) }) {
		}

		/// <summary>
		/// first valid input flag setting an invocation of FirstChange()
		/// </summary>
		public override void FirstChange() {
			ClipCarrierResults();
		}

		/// <summary>
		/// Adjust
		/// </summary>
		public override void Adjust() {
			ClipCarrierResults();
		}

		private void ClipCarrierResults() {
			IIntParameter carrierResult = _data.SafeGet<IIntParameter>("CarrierResult"); 
			IIntParameter numOfCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers");
			// Only the upper bound is enforced here; the lower bound comes from MinValue 1 set in
			// MsrChpStateFactory. For example, CarrierResult 4 with 3 carriers becomes 3. This
			// also runs on FirstChange, so a value restored before the carrier count is known is
			// still clipped.
			if (carrierResult.Value > numOfCarriers.Value) {
				carrierResult.Value = numOfCarriers.Value;
			}
		}
	}
	#endregion // class ChpCarrierResultDepInfo


}
namespace BriroDor.Measurements.ChannelPower {
	#region MsrChpCurrentRefFreqMinMaxDepInfo
	/// <summary>
	/// A DepInfo for CHAN POW input port
	/// </summary>
	internal class MsrChpCurrentRefFreqMinMaxDepInfo : CurrentCFMinMaxDepInfo {

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dic"></param>
		internal MsrChpCurrentRefFreqMinMaxDepInfo(IDataDictionary dic)
			: base(dic) {
		}

		/// <summary>
		/// Override the CarrierFrequenctcyMinMaxChangeed so we can adjust our CenterFreq min/Max properly
		/// </summary>
		/// <param name="clipMin">Current Hw Clip Min</param>
		/// <param name="clipMax">Current Hw Cliip Max</param>
		protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax) {
			IFrequencyParameter fp = _dic.SafeGet<IFrequencyParameter>("CarrierRefFreq");
			IFrequencyParameter span = _dic.SafeGet<IFrequencyParameter>("Span");
			IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
			IEnumParameter rfInput = _dic.SafeGet<IEnumParameter>("RF Input Port");

			Hashtable puDatabase = _dic.SafeGet<Hashtable>("PlatformDatabase");
			ActiveDatabase activeDatabase = _dic.SafeGet<ActiveDatabase>("ActiveDB");
			// Platform default for the reference frequency. The unboxing cast throws if the entry
			// is missing or is not a double.
			var value = puDatabase["CFDefault"];
			double temp = (double)value;

			if (inputPort.Value.Equals(SignalInput.RF) &&
				rfInput.Value.Equals(RfInputPort.RF2)) {
				var value1 = puDatabase["RFPreselPort2CFDef"];
				temp = (double)value1;
				// On RF input port 2, pull the reference frequency down so the upper edge of the
				// span stays within clipMax. For example, with clipMax 3.6e9 and span 20e6, any
				// value above 3.59e9 becomes 3.59e9. The lower edge is not checked here.
				if (fp.Value > (clipMax - span.Value / 2)) {
					fp.Value = clipMax - (span.Value / 2);
				}
			}

			// External input overrides both earlier defaults with the midpoint of the hardware
			// range. For example, a range of 10e6 to 30e6 gives a default of 20e6.
			if (inputPort.Value.Equals(SignalInput.External)) {
				double hwMin = (double)activeDatabase["ExmCfHwMin"];
				double hwMax = (double)activeDatabase["ExmCfHwMax"];
				// use the hardware min and max and take the average to be the default
				temp = (double)(hwMin + hwMax) / 2;
			}

			// Narrow the hardware clip range by 5 on each side before applying it, so the
			// reference frequency never sits exactly on a hardware limit. For example, a clip
			// range of 10 to 3.6e9 becomes 15 to 3.6e9 - 5. The RF2 clamp above still uses the
			// un-narrowed clipMax.
			clipMax -= 5;
			clipMin += 5;

			Measurements.FreqAdjUtilities.SafeSetMinMaxValue(fp, clipMin, clipMax);
			// The default is set after the min/max, and it is not clipped against them here.
			fp.DefaultValue = temp;
		}
	}
	#endregion
}
namespace BriroDor.Measurements.ChannelPower {
	#region class ChpMarkerDataHandler
	/// <summary>
	/// A class to handle the MkrTable interactions for Chan Pow Only
	/// </summary>
	public class MsrChpMarkerDataHandler : ChpMarkerDataHandler {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="markerCount"></param>
		/// <param name="dic"></param>
		public MsrChpMarkerDataHandler(int markerCount, IDataDictionary dic) : base(markerCount, dic) {
			// nothing to do, base does the work here
		}

		/// <summary>
		/// Force this to ref the correct, non-occ version
		/// </summary>
		protected override IDoubleParameter m_centerFrequency {
			get {
				// Uses the measurement's own center frequency, which MultiCarrierChpSpanDepInfo
				// sets from the multi-carrier data.
				return _dataDictionary.SafeGet<IDoubleParameter>("MsrChpCenterFrequency");
			}
		}
		
	}	
	#endregion //class ChpMarkerDataHandler

}

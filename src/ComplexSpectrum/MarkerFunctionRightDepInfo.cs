/*
 * Keeps the right edge of each marker's band function at the marker frequency plus half the band
 * width, as a dependency-resolver node that follows the band-width node. Adjust centers the band
 * on the marker's absolute X value and falls back to the center frequency when that value is NaN.
 * It leaves the right edge alone when the left-edge node is the instigator, so an edit that
 * started at the left edge is not echoed back.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Data;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class MarkerFunctionRightDepInfo : MarkerIndexBaseDepInfo
	{

		#region  Constructor
		/// <summary>
		/// The right-edge array goes to the base as this node's own parameter; _superiors is
		/// static, so it is usable in the base-constructor call.
		/// </summary>
		public MarkerFunctionRightDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
			: base(data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRight"),
					data, _superiors, app, theDR)
		{
			_BandFunctionRight = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRight");
			_BandFunctionLeft = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandLeft");
			_BandFunctionSpan = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidth");
			_BandFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");
			_CenterFrequency = data.SafeGet<InputFreqSetParameter>("Center Frequency");
			_Span = data.SafeGet<IFrequencyParameter>("SPEC_Span");
			_MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
			_SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
			_AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
			_ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
			_QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
		}
		#endregion


		#region Public Methods

		override public void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
		}


		/// <summary>If no new values are set, the current values
		/// are used.  Typically overridden 
		/// child method must include call to base class method.</summary> 
		override public void Adjust()
		{
			base.Adjust();
	        // During a preset, the method returns before any write.
	        if (_IsPresettingFlag) return; 
			if (_dependencyResolver.Instigator == null) return;
			string instigator = _dependencyResolver.Instigator.Name;
			int index = _IndexInAdjust;
			// A negative _IndexInAdjust means no marker element is being adjusted.
			if (index < 0) return;

			double markerCenter = _MarkerXValueAbs[index].Value;
			// A NaN X value means the marker has no position, so the center frequency is used
			// instead.
			if (double.IsNaN(markerCenter))
			{
				markerCenter = _CenterFrequency.Value;
			}

			// The instigator is compared by type name. Example: a marker at 1 GHz with a 10 MHz
			// width gets a right edge of 1 GHz + 5 MHz = 1.005 GHz.
			if ( instigator != (typeof(MarkerFunctionLeftDepInfo).Name) )
			{
				_BandFunctionRight[index].Value =
 					markerCenter + _BandFunctionSpan[index].Value / 2;
			}
		} //Adjust

		#endregion

		#region Private methods

		/// <summary>
		/// Making the band-width node a superior orders this node after it, so Adjust reads the
		/// updated width.
		/// </summary>
		static private System.Type[] _superiors = new System.Type[] {
															typeof(MarkerFunctionSpanDepInfo)
													  };


		#endregion
	    
		#region Private Data
		private Keysight.SA.Data.ITimeFreqParameterArray _BandFunctionRight;
		private Keysight.SA.Data.ITimeFreqParameterArray _BandFunctionLeft;
		private Keysight.SA.Data.ITimeFreqParameterArray _BandFunctionSpan;
		private Keysight.SA.Data.IEnumParameterArray _BandFunctionType;
		private Keysight.SA.Data.InputFreqSetParameter _CenterFrequency;
		private Keysight.SA.Data.IFrequencyParameter _Span;
        private Keysight.SA.Data.ITimeFreqParameterArray _MarkerXValueAbs;
		private Keysight.SA.Data.NativeSingleListParameter _SpectrumTrace;
        private Keysight.SA.Data.NativeSingleListParameter _AvgSpectrumTrace;
        private Keysight.SA.Data.NativeSingleListParameter _ITrace;
        private Keysight.SA.Data.NativeSingleListParameter _QTrace;
		#endregion
	}  //MarkerFunctionRightDepInfo
}

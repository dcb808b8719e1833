/*
 * Keeps each marker's band-function width consistent with its function type and its left and right
 * edges. ElementFirstChanged handles a direct edit of the width: it undoes the edit when the
 * marker is off or its function type is Off, and otherwise raises MarkerFunctionSpanChanged.
 * InitRelatedDepInfo must run before Adjust, because Adjust reads HasChanged on the type, left and
 * right nodes it fetches. Adjust takes the width from one source only: a type change (5% of the
 * analyzer span when leaving Off, 0 when going Off), then an edge change (the distance between the
 * edges), and otherwise it rewrites the current width.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Data;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class MarkerFunctionSpanDepInfo : MarkerIndexBaseDepInfo
	{

		#region  Constructor
		public MarkerFunctionSpanDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
			: base(data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidth"),
					data, _superiors, app, theDR)
		{
			_BandFunctionSpan = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidth");
			_BandFunctionLeft = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandLeft");
			_BandFunctionRight = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRight");
			_BandFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");
			_Span = data.SafeGet<IFrequencyParameter>("SPEC_Span");
			_MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
			_MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
			_SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
			_AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
			_ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
			_QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
		}
		#endregion


		#region Public Methods
		/// <summary>Event Handler in ElementFirstChanged</summary>
		public event System.EventHandler MarkerFunctionSpanChanged;


		override public void ElementFirstChanged(int indexThatChanged)
		{
			base.ElementFirstChanged(indexThatChanged);
			if (_IsPresettingFlag) return;

			// An edit made while the marker is off or has no band function is not accepted.
			if (!_MarkerState[indexThatChanged].Value ||
				(eBandFunctionType)_BandFunctionType[indexThatChanged].Value == eBandFunctionType.Off)
			{
				// Restoring PreviousValue and clearing _HasChanged undoes the edit, so
				// superiors-to-dependents propagation sees no change from this node.
				_BandFunctionSpan[indexThatChanged].Value = _BandFunctionSpan[indexThatChanged].PreviousValue;
				_HasChanged = false;
				return;
			}
			else
				SetFirstChange(indexThatChanged);
		}

		override public void InitRelatedDepInfo()
		{
			base.InitRelatedDepInfo();
			// These casts throw if the resolver returns a node of a different type; a null result
			// would only fail later, when Adjust reads HasChanged.
			_BandFunctionTypeDepInfo = (MarkerFunctionTypeDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionTypeDepInfo));
			_BandFunctionLeftDepInfo = (MarkerFunctionLeftDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionLeftDepInfo));
			_BandFunctionRightDepInfo = (MarkerFunctionRightDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerFunctionRightDepInfo));
        }

		/// <summary>If no new values are set, the current values
		/// are used.  Typically overridden 
		/// child method must include call to base class method.</summary> 
		override public void Adjust()
		{
			base.Adjust();
            if (_IsPresettingFlag) return; 
			int index = _IndexInAdjust;
			if (index < 0) return;
			if (_dependencyResolver.Instigator == null) return;
			string instigator = _dependencyResolver.Instigator.Name;

			// PreviousValue is the type before this change, so the old and new values together
			// tell which transition took place.
			eBandFunctionType oldBandFuncType = (eBandFunctionType)_BandFunctionType[index].PreviousValue;
			eBandFunctionType newBandFuncType = (eBandFunctionType)_BandFunctionType[index].Value;
	        if (_BandFunctionTypeDepInfo.HasChanged)
	        {
		        // The two checks are independent. If the old and new types are both Off, the width
		        // is first set to 5% of the span and then to 0, so it ends at 0.
		        if (oldBandFuncType == eBandFunctionType.Off)
		        {
			        // Example: an analyzer span of 100 MHz gives a starting band width of 5 MHz.
			        double span = _Span.Value * 0.05;
			        SetBandFuncSpan(index, span);
		        }
				
		        if (newBandFuncType == eBandFunctionType.Off)
		        {
			        SetBandFuncSpan(index, 0);
		        }
	        }
	        else if (_BandFunctionLeftDepInfo.HasChanged || _BandFunctionRightDepInfo.HasChanged)
	        {
		        // Abs makes the result independent of edge order. Example: edges at 995 MHz and
		        // 1.005 GHz give a width of 10 MHz.
		        double bandSpan = System.Math.Abs(_BandFunctionLeft[index].Value - _BandFunctionRight[index].Value);
				
		        SetBandFuncSpan(index, bandSpan);
	        }
	        else
	        {
		        double span = _BandFunctionSpan[index].Value;
		        // Writing span + 1 and then span leaves the stored width where it was, but the
		        // width is still written twice. This branch is taken, for example, when only the
		        // marker X value changed.
		        _BandFunctionSpan[index].Value = span + 1;
		        _BandFunctionSpan[index].Value = span;
	        }
		} //Adjust

		#endregion

		#region Private methods

		/// <summary>
		/// The four superiors are adjusted before this node, so their HasChanged flags and new
		/// values are already set when Adjust runs.
		/// </summary>
		static private System.Type[] _superiors = new System.Type[] {
															typeof(MarkerFunctionTypeDepInfo),
															typeof(MarkerFunctionLeftDepInfo),
															typeof(MarkerFunctionRightDepInfo),
															typeof(MarkerXValueAbsDepInfo)
													  };

		/// <summary>
		/// Unlike SetBandFuncSpan, this neither writes the width nor sets _HasChanged. It only
		/// raises the event, and only when the value differs from PreviousValue and there is a
		/// subscriber.
		/// </summary>
		private void SetFirstChange( int index )
		{
			eBandFunctionType newBandFuncType = (eBandFunctionType)_BandFunctionType[index].Value;
			double bandSpan = _BandFunctionSpan[index].Value;

            if (_BandFunctionSpan[index].Value != _BandFunctionSpan[index].PreviousValue
				&& MarkerFunctionSpanChanged != null)
			{
				MarkerFunctionSpanChanged(this, new BandFunctionSpanEventArgs( index, newBandFuncType, bandSpan ));
			}

		}
		private void SetBandFuncSpan( int index, double span )
		{
			eBandFunctionType newBandFuncType = (eBandFunctionType)_BandFunctionType[index].Value;
			// The width is written first, so the event check below compares the new value with
			// PreviousValue.
			_BandFunctionSpan[index].Value =  span;
            if (_BandFunctionSpan[index].PreviousValue != span)
            {
                // _HasChanged is only ever set to true here and never cleared, so setting an
                // unchanged width does not reset a flag raised earlier in the pass.
                _HasChanged = true;
            }

			if (_BandFunctionSpan[index].Value != _BandFunctionSpan[index].PreviousValue
				&& MarkerFunctionSpanChanged != null)
			{
				MarkerFunctionSpanChanged(this, new BandFunctionSpanEventArgs( index, newBandFuncType, span ));
			}
		} //SetBandFuncSpan

        #endregion
	    
		#region Private Data
		
	    private MarkerFunctionTypeDepInfo _BandFunctionTypeDepInfo;
        private MarkerFunctionLeftDepInfo _BandFunctionLeftDepInfo;
        private MarkerFunctionRightDepInfo _BandFunctionRightDepInfo;

		private Keysight.SA.Data.ITimeFreqParameterArray _BandFunctionSpan;
		private Keysight.SA.Data.ITimeFreqParameterArray _BandFunctionLeft;
 		private Keysight.SA.Data.ITimeFreqParameterArray _BandFunctionRight;
		private Keysight.SA.Data.IEnumParameterArray _BandFunctionType;
		private Keysight.SA.Data.IFrequencyParameter _Span;
		private Keysight.SA.Data.IBooleanParameterArray _MarkerState;
		private Keysight.SA.Data.IEnumParameterArray _MarkerTrace;
		private Keysight.SA.Data.NativeSingleListParameter _SpectrumTrace;
        private Keysight.SA.Data.NativeSingleListParameter _AvgSpectrumTrace;
        private Keysight.SA.Data.NativeSingleListParameter _ITrace;
        private Keysight.SA.Data.NativeSingleListParameter _QTrace;
		#endregion
	}  //MarkerFunctionSpanDepInfo
}

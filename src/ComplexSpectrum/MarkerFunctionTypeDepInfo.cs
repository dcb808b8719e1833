/*
 * Owns each marker's band-function type and forces it to Off when it cannot apply. A direct edit
 * (ElementFirstChanged) sets the type to Off for a marker on any trace other than spectrum or
 * averaged spectrum, makes that marker the selected one, and raises MarkerFunctionTypeChanged if
 * the type moved. In Adjust, a change instigated by the marker-trace node reapplies that I/Q
 * check; otherwise, when the state node changed and the marker is now off, the type is set to Off.
 * InitRelatedDepInfo must run before Adjust, which reads _StateDepInfo.HasChanged.
 */
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Data;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
	
	public class MarkerFunctionTypeDepInfo : MarkerIndexBaseDepInfo
	{

		#region  Constructor
		public MarkerFunctionTypeDepInfo(IDataDictionary data, IApplication app, DependencyResolver theDR)
			: base(data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType"),
					data, _superiors, app, theDR)
		{
			_BandFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");
			_MarkerYValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
			_MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
			_MarkerXPositionAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
			_MarkerMode = data.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
			_MarkerState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
			_MarkerSelected = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");
			_MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
			_RelativeTo = data.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
			_IsRelativeTo = data.SafeGet<IBooleanParameterArray>("SPEC_IsRelativeToMarker");
			_SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
			_AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
			_ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
			_QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
		}
		#endregion

		#region Public Methods
		/// <summary>Event Handler in ElementFirstChanged</summary>
		public event System.EventHandler MarkerFunctionTypeChanged;


		override public void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
            if (_IsPresettingFlag) return; 

            // The presetting check comes before SetFirstChange, so a preset neither selects a
            // marker nor raises the event.
            SetFirstChange(indexThatChanged);


        }

		override public void InitRelatedDepInfo()
		{
			base.InitRelatedDepInfo();
			// The cast fails if the resolver maps this type to a node of another type. The
			// relative-to node is stored here but not read anywhere in this class.
			_StateDepInfo = (MarkerStateDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerStateDepInfo));
			_RelativeToDepInfo = (MarkerRelativeToDepInfo)_dependencyResolver.GetDependencyInfo(typeof(MarkerRelativeToDepInfo));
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

			// A trace change takes priority. When it is the instigator, the state-node check in
			// the else-if is not reached, even if the marker state also changed.
			if (instigator == typeof(MarkerTraceDepInfo).Name )
			{
				eBandFunctionType newBandFuncType = (eBandFunctionType)_BandFunctionType[index].Value;
                // A type that is already Off needs no I/Q check, so no error can be posted for it.
                if ( newBandFuncType != eBandFunctionType.Off )
                {
                    DisableBandFunctionInIQ(index);
                    // The type is read again because DisableBandFunctionInIQ changes it to Off
                    // only when the trace is not spectrum or averaged spectrum.
                    if ((eBandFunctionType)_BandFunctionType[index].Value == eBandFunctionType.Off)
                    {
                        _HasChanged = true;
                        if (MarkerFunctionTypeChanged != null)
                        {
                            MarkerTraceType newTrace = (MarkerTraceType)_MarkerTrace[index].Value;
                            // The event reports Off together with the marker's current trace, so
                            // listeners can tell why the function was dropped.
                            MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs( index, eBandFunctionType.Off, newTrace ));
                        }
                    }
                }
            }
            else if (_StateDepInfo.HasChanged)
            {
				// Turning the marker off also removes its band function. Turning it on leaves the
				// type unchanged.
				if (!_MarkerState[index].Value)
				{
					SetBandFuncOFF(index);
				}
			}
           	
		} //Adjust


		#endregion

		#region Private Methods

		/// <summary>
		/// The marker-trace node is the only superior, so a trace change is adjusted before this
		/// node and can reach Adjust as the instigator.
		/// </summary>
		static private System.Type[] _superiors = new System.Type[] { typeof(MarkerTraceDepInfo) };


		private void SetFirstChange( int index )
		{
            DisableBandFunctionInIQ(index);
			// The selected-marker parameter is 1-based: index 0 selects marker 1.
			_MarkerSelected.Value = index + 1;

			// The type is compared after DisableBandFunctionInIQ has run, so an edit that was
			// forced back to Off counts as a change only if the type was not Off before.
			if (_BandFunctionType[index].Value != _BandFunctionType[index].PreviousValue
				&& MarkerFunctionTypeChanged != null)
			{
				eBandFunctionType newBandFuncType = (eBandFunctionType)_BandFunctionType[index].Value;
				MarkerTraceType trace = (MarkerTraceType)_MarkerTrace[index].Value;
				MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs( index, newBandFuncType, trace ));
			}
		}
        private void DisableBandFunctionInIQ( int index)
        {
            MarkerTraceType trace = (MarkerTraceType)_MarkerTrace[index].Value;
            if ( !MarkerCommon.IsTraceSpecOrSpecAvg(trace) )
            {
                _BandFunctionType[index].Value = eBandFunctionType.Off;
                eMarkerMode mode = (eMarkerMode)_MarkerMode[index].Value;
                // The SettingConflict error is posted only for a marker whose mode is not Off, so
                // the type of a disabled marker is reset without a message.
                if (mode != eMarkerMode.Off)
                {
                    InstrumentServiceProvider.GetService<IMessageService>().PostErrorMsg(
                        ScpiStatusNumber.SettingConflict,
                        "Selected marker function not available for I/Q");
                }
            }
        }


        /// <summary>
        /// SetBandFuncNOISE, SetBandFuncDENSITY, SetBandFuncPOWER and SetBandFuncOFF share one
        /// pattern. They raise _HasChanged before writing if the type differs, write the type, and
        /// then raise the event if the new value differs from PreviousValue and there is a
        /// subscriber.
        /// </summary>
        private void SetBandFuncNOISE( int index )
        {
            eBandFunctionType current = (eBandFunctionType)_BandFunctionType[index].Value;
            if ( current != eBandFunctionType.Noise )
            {
                _HasChanged = true;
            }

			_BandFunctionType[index].Value = eBandFunctionType.Noise;
			MarkerTraceType trace = (MarkerTraceType)_MarkerTrace[index].Value;
			if ( _BandFunctionType[index].Value != _BandFunctionType[index].PreviousValue
				&& MarkerFunctionTypeChanged != null)
			{
				MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs( index, eBandFunctionType.Noise, trace ));
			}
		} //SetBandFuncNOISE

		private void SetBandFuncDENSITY( int index )
		{
			eBandFunctionType current = (eBandFunctionType)_BandFunctionType[index].Value;
            if (current != eBandFunctionType.Bdensity)
            {
                _HasChanged = true;
            }

            _BandFunctionType[index].Value = eBandFunctionType.Bdensity;
			MarkerTraceType trace = (MarkerTraceType)_MarkerTrace[index].Value;
			if ( _BandFunctionType[index].Value != _BandFunctionType[index].PreviousValue
				&& MarkerFunctionTypeChanged != null)
			{
				MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs( index, eBandFunctionType.Bdensity, trace ));
			}
		} //SetBandFuncDENSITY

		private void SetBandFuncPOWER( int index )
		{
			eBandFunctionType current = (eBandFunctionType)_BandFunctionType[index].Value;
            if (current != eBandFunctionType.Bpower)
            {
                _HasChanged = true;
            }

            _BandFunctionType[index].Value = eBandFunctionType.Bpower;
			MarkerTraceType trace = (MarkerTraceType)_MarkerTrace[index].Value;
			if ( _BandFunctionType[index].Value != _BandFunctionType[index].PreviousValue
				&& MarkerFunctionTypeChanged != null)
			{
				MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs( index, eBandFunctionType.Bpower, trace ));
			}
		} //SetBandFuncPOWER

		/// <summary>
		/// Adjust uses this when the marker has been turned off. It sets _HasChanged only when the
		/// type was not already Off, so an off marker with no function leaves the flag unchanged.
		/// </summary>
		private void SetBandFuncOFF( int index )
		{
			eBandFunctionType current = (eBandFunctionType)_BandFunctionType[index].Value;
            if (current != eBandFunctionType.Off)
            {
                _HasChanged = true;
            }

			_BandFunctionType[index].Value = eBandFunctionType.Off;
			MarkerTraceType trace = (MarkerTraceType)_MarkerTrace[index].Value;
			if ( _BandFunctionType[index].Value != _BandFunctionType[index].PreviousValue
				&& MarkerFunctionTypeChanged != null)
			{
				MarkerFunctionTypeChanged(this, new MarkerFunctionTypeEventArgs( index, eBandFunctionType.Off, trace ));
			}
		} //SetBandFuncOFF

		#endregion

		#region Private Data
		/// <summary>
		/// The state and relative-to nodes are filled in by InitRelatedDepInfo and are null until
		/// it has run.
		/// </summary>
		private MarkerStateDepInfo _StateDepInfo;
		private MarkerRelativeToDepInfo _RelativeToDepInfo;
		private Keysight.SA.Data.IEnumParameterArray _BandFunctionType;
		private Keysight.SA.Data.IEnumParameterArray _MarkerMode;
		private Keysight.SA.Data.IBooleanParameterArray _MarkerState;
		private Keysight.SA.Data.IIntParameter _MarkerSelected;
		private Keysight.SA.Data.IEnumParameterArray _MarkerTrace;
		private Keysight.SA.Data.IIntParameterArray _RelativeTo;
		private Keysight.SA.Data.IBooleanParameterArray _IsRelativeTo;
        private Keysight.SA.Data.IDoubleParameterArray _MarkerYValue;
        private Keysight.SA.Data.ITimeFreqParameterArray _MarkerXValueAbs;
        private Keysight.SA.Data.IDoubleParameterArray _MarkerXPositionAbs;
		private Keysight.SA.Data.NativeSingleListParameter _SpectrumTrace;
        private Keysight.SA.Data.NativeSingleListParameter _AvgSpectrumTrace;
        private Keysight.SA.Data.NativeSingleListParameter _ITrace;
        private Keysight.SA.Data.NativeSingleListParameter _QTrace;
		#endregion
	}  //MarkerFunctionTypeDepInfo

}

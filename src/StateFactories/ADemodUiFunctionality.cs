/*
 * Keeps the demodulation parameters of a measurement and the step rule for their channel
 * bandwidth. The constructor looks the parameters up once from the shared data dictionary.
 * PrepareResources subscribes to demod-type changes and ReleaseResources unsubscribes, so calls to
 * them should be paired. When the demod type becomes anything but None and no marker is on, the
 * selected marker is turned on at the center frequency. DisableDemodParameters resets the type to
 * None and greys out every parameter. ChannelBWStepProvider moves through a bandwidth table read
 * from the platform database.
 */
#region Using Statements
using System;

using BriroDor.Graph;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using SAType=BriroDor.Types;
#endregion
namespace BriroDor.Measurements.StateFactories
{
	public class ADemodUiFunctionality
	{
		// Measurement parameters
		IEnumParameter  _demodType;
		IFrequencyParameter  _amChannelBW;
		IFrequencyParameter  _fmChannelBW;
		IFrequencyParameter  _pmChannelBW;
		IEnumParameter  _rbwShape;
		ITimeParameter  _demodTime;
		IEnumParameter  _deemphasis;
		IBooleanParameter _demodState;
		IDataDictionary _data;

		public ADemodUiFunctionality(IDataDictionary parent)
		{
			_data = parent;
			_demodType=parent.SafeGet<IEnumParameter>("DemodType");
			_amChannelBW=parent.SafeGet<IFrequencyParameter>("AMChannelBW");
			_fmChannelBW=parent.SafeGet<IFrequencyParameter>("FMChannelBW");
			_pmChannelBW=parent.SafeGet<IFrequencyParameter>("PMChannelBW");
			_rbwShape=parent.SafeGet<IEnumParameter>("ADRbwShape");
			_demodTime=parent.SafeGet<ITimeParameter>("DemodTime");
			_deemphasis=parent.SafeGet<IEnumParameter>("Deemphasis");
			_demodState=parent.SafeGet<IBooleanParameter>("BWCDemodState");
		}

		public void PrepareResources()
		{
			// Hook demod type callback handler
			if(_demodType != null)
			{
				// Each call adds one subscription, so calling this twice without ReleaseResources
				// makes the handler run twice per change.
				_demodType.ValueChanged += new System.EventHandler(OnDemodTypeChanged);
			}

		}
		public void ReleaseResources()
		{
			// remove demod type callback handler
			if(_demodType != null)
				_demodType.ValueChanged -= new System.EventHandler(OnDemodTypeChanged);
		}
		// to disable the Demod Parameters, from surely not being used for that measurement
		public void DisableDemodParameters()
		{
			// Type is set to None first; if this raises ValueChanged while hooked, the handler
			// returns early because the type is None.
			_demodType.Value = SAType.DemodType.None;
			_demodType.Enabled=false;
			_demodState.Value = false;
			_demodState.Enabled = false;
			_amChannelBW.Enabled=false;
			_fmChannelBW.Enabled=false;
			_pmChannelBW.Enabled=false;
			_rbwShape.Enabled = false;
			_demodTime.Enabled=false;
			_deemphasis.Enabled=false;
		}


		private void OnDemodTypeChanged(object sender, System.EventArgs e)
		{
			if((SAType.DemodType)_demodType.Value != SAType.DemodType.None)
			{
				IBooleanParameterArray markerState = _data["MarkerState"] as IBooleanParameterArray;
				bool markerFlag = false;
				for (int i=0; i<markerState.Size; i++)
				{
					if(markerState[i].Value == true)
					{
						markerFlag = true;
						break;
					}

				}
				// A marker is added only when none is on, so existing user markers are left
				// untouched.
				if(!markerFlag)
				{
					IFrequencyParameter cf = _data.SafeGet<IFrequencyParameter>("Center Frequency");
					IDoubleParameterArray markerArray = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
					IIntParameter	selectedMarker = _data["SelectedMarker"] as IIntParameter;
					// SelectedMarker counts from 1, so a value of 1 reads index 0 of the marker
					// arrays.
					int	selectMarkerIndex = selectedMarker.Value-1;
					IEnumParameterArray markerMode = _data["MarkerMode"] as IEnumParameterArray;
					// Only an Off marker is switched on and moved; one already on keeps its
					// position.
					if( (Types.MarkerMode)markerMode[selectMarkerIndex].Value == Types.MarkerMode.Off)
					{
						markerMode[selectMarkerIndex].Value = Types.MarkerMode.Normal;
						markerArray[selectMarkerIndex].Value = cf.Value;
					}
				}
			}


		}


	}
	#region ChannelBWStepProvider

	public class ChannelBWStepProvider : Keysight.Ccl.Api.UI.INumericStepProvider<double>
	{
		private System.Collections.Hashtable _gpsadb;

		public ChannelBWStepProvider(IDataDictionary state)
		{
			_gpsadb = state.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
		}

		public double GetNextValue(double currentValue, int stepCount)
		{
			double[] rbwList = (double[])_gpsadb["RbwFlattopTable"];
			int pos = 0;
			// Stops at the first entry not below currentValue, or at the last entry if none is.
			while (pos < rbwList.Length - 1 && currentValue > rbwList[pos])
				pos++;

			// One step jumps seven entries; e.g. pos 3 with stepCount -1 gives -4, clamped to 0
			// below.
			int steppos = pos + (stepCount * 7);

			steppos = Math.Max(steppos, 0);
			steppos = Math.Min(steppos, rbwList.Length - 1);
			currentValue = rbwList[steppos];
			return currentValue;
		}
	}

	#endregion
}

/*
 * In zero span, keeps the measurement's channel bandwidth parameter equal to the Gaussian 3 dB RBW
 * and disables it, saving the previous value the first time it differs. Outside zero span, a
 * disabled parameter is re-enabled and given back the saved value. Superiors are given by type
 * name.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
	/// <summary>
	/// Handles binding the rbw to the 3dBBW in ZeroSpan
	/// for Gaussian TRBW's only.
	/// </summary>
	public class ChannelBWDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static string[] _superiors = new string[] {typeof (ZeroSpanDepInfo).Name,
		                                                   typeof (RbwXDepInfo).Name                                                   
														  };
		private readonly IBooleanParameter _zeroSpan;
		private readonly IFrequencyParameter _rbw;
		private double _lastChannelBW;
		private readonly string _meas;
		/// <summary>
		/// True while _lastChannelBW holds the value from before zero span; repeated Adjust calls
		/// then do not overwrite it with the bound RBW.
		/// </summary>
		private bool _savedChannelBW;

		public ChannelBWDepInfo(IDataDictionary info, string meas, string name) :
			base((IParameter)info[meas], info, _superiors, name)
		{
			_meas = meas;
			_zeroSpan = _data["ZeroSpanBoolean"] as IBooleanParameter;
			_rbw =  _data["Gaussian3dBRbw"] as IFrequencyParameter;
			_lastChannelBW = (double)((IDataObject)_externalObj).Value;

		}

		public override void  FirstChange()
		{
			base.FirstChange();
		}

		public override void Adjust()
		{
			if (_zeroSpan.Value)
			{
				if (!((IDataObject)_externalObj).Value.Equals(_rbw.Value))
				{
					if (!_savedChannelBW)
					{
						_lastChannelBW = (double)((IDataObject)_externalObj).Value;
						_savedChannelBW = true;
					}
					((IScpiFactoryObject)_externalObj).Enabled = true;
					((IDataObject)_externalObj).Value = _rbw.Value;
					((IScpiFactoryObject)_externalObj).Enabled = false;
				}
			}
			else
			{
				// Enabled false marks the zero-span binding as active, so restoring happens once
				// per exit from zero span.
				if (!((IScpiFactoryObject)_externalObj).Enabled)
				{
					((IScpiFactoryObject)_externalObj).Enabled = true;
					((IDataObject)_externalObj).Value = _lastChannelBW;
					_savedChannelBW = false;
				}
			}
		}
	}
}

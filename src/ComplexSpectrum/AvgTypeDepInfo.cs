using System;
using Common;
using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// AvgTypeDepInfo is "Super" of SPEC_AveType and is "Sub" of SPEC_MarkerState
	/// <para>SPEC_AveType will be forced to RMS when SPEC_MarkerState is ON</para>
	/// </summary>
	public class AvgTypeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">Reference to StateDictionary</param>
		public AvgTypeDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("Average Type"), data, _superiors)
		{
			// The base class holds the "Average Type" parameter under test; it is cast back to the
			// enum type here.
			_avgType = _externalObj as IEnumParameter;
			_avgTypeAuto = data.SafeGet<IBooleanParameter>("Average Type Auto");
			_mkrState = data.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");
			_mkrFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");

			ConnectDataTouchedEvent();
		}


		/// <summary>
		/// Event handler of DataTouchedEvent of the following object
		/// <para>Notice that it's overrided for event loop problem between the force object of AveType to RMS and AveTypeRestart manually instead of temporary notification mechanism.</para>
		/// </summary>
		public override void FirstChange()
		{
			// Touching the average type by hand turns auto off instead of resetting the value,
			// which avoids an event loop with the restart toggle.
			base.FirstChange();
			//NOTE: setting _avgType.Value = DefaultValue 
			//If operating _avgType.Value = DefaultValue, it could cause event loop while AvgTypeRestart is enabled
			_avgTypeAuto.Value = false;		// set relevant object auto opposed
			AvgTypeRestartDepInfo.ToggleAvgTypeRestart(_data);	// "Relevant" object, and this object will be changed by the adjust function. 
			return;
		}


		/// <summary>
		/// Adjust the touched data
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();

			if (_avgTypeAuto.Value)
			{
				// Only the first 12 markers are checked; both arrays must hold at least 12
				// entries.
				for (int i = 0; i < 12; ++i)
				{
					// Any enabled marker with a band function forces RMS; the first such marker
					// ends the scan.
					if ((bool)_mkrState[i].Value && (eBandFunctionType)_mkrFunctionType[i].Value != eBandFunctionType.Off)
					{
						if ((AverageStateFactory.AverageType)_avgType.Value != AverageStateFactory.AverageType.Rms)
						{
							_avgType.Value = AverageStateFactory.AverageType.Rms;
							// The restart is toggled only when the value really changes, so
							// repeated adjusts raise no extra events.
							AvgTypeRestartDepInfo.ToggleAvgTypeRestart(_data);
						}
						return;
					}
				}
				// With no band function active, auto returns the type to its default.
				if (!object.Equals(_avgType.Value, _avgType.DefaultValue))
				{
					_avgType.Value = _avgType.DefaultValue;
					AvgTypeRestartDepInfo.ToggleAvgTypeRestart(_data);
				}
			}
		}
		/// <summary>
		/// DataObjDepInfo array
		/// <para>Element: AvgTypeAutoDepInfo, MarkerModeDepInfo, MarkerFunctionTypeDepInfo
		/// </para>
		/// </summary>
		private static Type[] _superiors =
		{
			typeof(AvgTypeAutoDepInfo),
			typeof(MarkerModeDepInfo),
			typeof(MarkerFunctionTypeDepInfo),
		};

		private IEnumParameter _avgType;
		private IBooleanParameter _avgTypeAuto;
		private IBooleanParameterArray _mkrState;
		private IEnumParameterArray _mkrFunctionType;

	}   // End of class AvgTypeDepInfo

}   // End of namespace BriroDor.Measurements.ComplexSpectrum

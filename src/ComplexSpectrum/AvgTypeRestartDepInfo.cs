using System;
using Common;
using Common.DR;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// AvgTypeRestartDepInfo is "Sub" of AvgType.
	/// <para>Purpose : It's a restart trigger for changing AvgType </para>
	/// <para>Event Model : AvgTypeRestart -> AvgTypeDepInfo.Adjust() </para>
	/// </summary>
	public class AvgTypeRestartDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data">Reference to StateDictionary</param>
		public AvgTypeRestartDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("AverageTypeRestart"), data, _superiors)
		{

		}

		/// <summary>
		/// Flipping the value, instead of setting it, makes every call a change and so always
		/// notifies the dependent AvgTypeDepInfo.
		/// </summary>
		static public void ToggleAvgTypeRestart(IDataDictionary data)
		{
			IBooleanParameter thisObj = data.SafeGet<IBooleanParameter>("AverageTypeRestart");
			if (thisObj.Value)
				thisObj.Value = false;
			else
				thisObj.Value = true;
		}

		/// <summary>
		/// DataObjDepInfo array
		/// <para>Element: AvgTypeDepInfo
		/// </para>
		/// </summary>
		private static Type[] _superiors =
		{
			typeof(AvgTypeDepInfo),
		};

	}   // End of class AvgTypeRestartDepInfo

}   // End of namespace BriroDor.Measurements.ComplexSpectrum

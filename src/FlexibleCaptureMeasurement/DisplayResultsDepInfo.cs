/*
 * Registers the "Display Results" parameter as a dependency node that other nodes, such as
 * UpdateDisplayResultDepInfo, can list as a superior.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	using BriroDor.InstInterfaces;
	using BriroDor.Types;
	using global::Common.DR;
	using Keysight.SA.Data;
	using System;

	/// <summary>
	/// Display results dependent info
	/// </summary>
	internal class DisplayResultsDepInfo : DataObjDepInfo
	{
		#region Fields 

		/// <summary>
		/// Has no initializer, so the base constructor receives null here.
		/// </summary>
		private static Type[] sups;

		#endregion Fields 

		#region Constructors 

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="data"></param>
		public DisplayResultsDepInfo(IDataDictionary data)
			: base(data["Display Results"], data, sups, null)
		{
		} 

		#endregion Constructors 
	}
}

using System;
using Keysight.Ccl.Api.UI;


namespace BriroDor.Measurements
{
	/// <summary>
	/// Scpi values for IFPathMode Enum.
	/// </summary>
	internal enum IFPathModeScpi
	{
		/// <summary>
		/// Use 10MHz Resolution Bandwidth.
		/// </summary>
		[ScpiName("B10M")] B10M = 0,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B25M")] B25M = 1,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B40M")] B40M = 2,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B85M")] B85M = 3,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B125M")] B125M = 4,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B140M")] B140M = 5,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B160M")] B160M = 6,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B255M")] B255M = 7,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B510M")] B510M = 8,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B1G")] B1G = 9,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("B2G")] B2G = 10,

		/// <summary>
		/// Use related resolution bandwidth.
		/// </summary>
		[ScpiName("EXT")] EXT = 11,
	}

}

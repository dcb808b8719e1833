/*
 * Key strings for the PvT IF settings; StateFactoryIF assigns five of them as the ISetting.Key of
 * its parameters.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
	[DesignerCategory("")]
	public class NameStringIF
	{
		public const string InfoBw = "PVT_InfoBw";
		/// <summary>
		/// The constant name and its key text differ, and any lookup matches on the key text.
		/// </summary>
		public const string IFFilterShape = "PVT_IFFilterType";
		public const string IFGainForScpi = "PVT_IFGainForScpi";
		public const string IFFlatnessOnOff = "PVT_IFFlatnessOnOff";
		public const string PreAdcFilterBw = "PVT_PreAdcFilterBw";
		public const string PreAdcFilterBwOnOff = "PVT_PreAdcFilterBwOnOff";

	}
}

/*
 * Gives a list parameter the generic list dependency handling with no padding and no mirrored
 * array, so on first change the list keeps only the entries the user set.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using Common;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.FPGA;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using static BriroDor.MAC.Orfs;
using BriroDor.PlatformDatabase;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InternalSource;

namespace BriroDor.Measurements.Orfs
{
	public class CustomModOffsetStateListDepInfo:ListParameterDepInfo
	{
		/// <summary>
		/// Passing false for fillUnsetElement is what turns padding off, and no superiors are
		/// given.
		/// </summary>
		public CustomModOffsetStateListDepInfo(IListParameter list, int arrayLength, IDataDictionary dic, string depInfoName, IMessageService messageService)
			: base(list, arrayLength, dic, depInfoName, messageService, false)
		{
		
		}
	}
}

/*
 * One PHICH entry marked [Serializable]: on/off, group and sequence index, and an array of HI
 * values.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using BriroDor.Dsp;
using BriroDor.UI;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using Keysight.Ccl;
using Keysight.SA.Data;
using Keysight.SA.Graph;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	[Serializable]
	public class Ch_PHICH_Tx
	{
		public bool PhichState { get; set; }
		public int PhichGrpIndex { get; set; }
		public int PhichSeqIndex { get; set; }
		public PhichHiType[] PhichHI { get; set; }
		/// <summary>
		/// An explicit parameterless constructor stays available even if other constructors are
		/// added, and XmlSerializer needs one to create instances.
		/// </summary>
		public Ch_PHICH_Tx() {}
	}
}

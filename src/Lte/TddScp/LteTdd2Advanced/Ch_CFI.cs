/*
 * Minimal IParam settings holder with only an on/off state, a decimal power and a scrambling
 * switch; unlike most channel classes here, it has no per-transmission array.
 */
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

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	public class Ch_CFI : IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal Power { get; set; }
		public bool Scrambling { get; set; }
		#endregion
	}
}

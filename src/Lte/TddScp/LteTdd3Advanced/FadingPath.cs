/*
 * One tap of a static fading profile: an integer delay, power and phase as doubles, and an Enable
 * switch; unlike most power settings here, its power is a double, not a decimal.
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

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class FadingPath
	{
		public int Delay { get; set; }
		public double Power { get; set; }
		public double Phase { get; set; }
		public bool Enable { get; set; }
	}
}

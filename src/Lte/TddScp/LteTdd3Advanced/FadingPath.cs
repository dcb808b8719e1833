using System.Windows.Forms;
using System.Xml.Serialization;
using BriroDor.Drawing;
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.UI;
using BriroDor.Dsp;
using BriroDor.Dsp.GMath;
using BriroDor.UI;
using BriroDor.UI.Graph;
using BriroDor.UI.ParamView;
using BriroDor.HelpTopic;
using BriroDor.Vsa.ADCProvider;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.ProcessManager;
using BriroDor.Vsa.Shared.DataAnalyzer;
using Keysight.SA.Vsa.UI.Scpi;
using BriroDor.Types;
using BriroDor.Vsa.Hooks;
using BriroDor.Vsa.MeasureView;
using Keysight.SA.Vsa.UI;
using Keysight.Ccl;
using Keysight.Ccl.Api.Scpi.LowLevelInterface;
using Keysight.SA.App;
using Keysight.SA.Data;
using Keysight.SA.Graph;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	/// <summary>
	/// One fading path, with a delay, power, phase and an enable flag. Disabled paths stay in the
	/// profile.
	/// </summary>
	public class FadingPath
	{
		public int Delay { get; set; }
		public double Power { get; set; }
		public double Phase { get; set; }
		public bool Enable { get; set; }
	}
}

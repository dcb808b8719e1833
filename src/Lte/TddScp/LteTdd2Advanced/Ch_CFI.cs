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

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	/// <summary>
	/// Control format indicator channel. It exposes only state, power and scrambling, and it is
	/// reached through IParam.
	/// </summary>
	public class Ch_CFI : IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal Power { get; set; }
		public bool Scrambling { get; set; }
		#endregion
	}
}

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
using Keysight.SA.Data.Abstractions;
using Keysight.SA.Data.Modulation.Interfaces;
using Keysight.SA.Data.Source.Interfaces;
using Keysight.SA.Data.Synthesize;
using Keysight.SA.Data.Synthesize.Interfaces;
using Keysight.SA.Data.Tmi.Interfaces;
using Keysight.SA.Physics.Interfaces;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd2Advanced
{
	/// <summary>
	/// PDCCH transmission for the older model. Unlike the newer class, it has no SCID field.
	/// </summary>
	public class Ch_DLSCH_PDCCH_Tx
	{
		#region Public Properties
		public bool State { get; set; }
		public PucchTpc PucchTpc { get; set; }
		public int DAI { get; set; }
		public PMIConfirm PMIConfirm { get; set; }
		public DLPowerOffset DLPowerOffset { get; set; }
		public bool CodewordSwap { get; set; }
		public PdcchAggregationLevel AggLevel { get; set; }
		public int Candidate { get; set; }
		public int CCEOffset { get; set; }
		#endregion
	}
}

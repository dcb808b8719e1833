using System;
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
	/// Single PHICH entry. It is addressed by group and sequence index, and PhichHI holds one HI
	/// value per position.
	/// </summary>
	[Serializable]
	public class Ch_PHICH_Tx
	{
		public bool PhichState { get; set; }
		public int PhichGrpIndex { get; set; }
		public int PhichSeqIndex { get; set; }
		public PhichHiType[] PhichHI { get; set; }
		/// <summary>
		/// A parameterless constructor is required for XmlSerializer to rebuild this type.
		/// </summary>
		public Ch_PHICH_Tx() {}
	}
}

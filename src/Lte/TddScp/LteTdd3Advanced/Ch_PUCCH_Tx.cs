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
	/// One PUCCH transmission. Format and DataType determine which of Data, HArqAck and CQIBitwidth
	/// are used.
	/// </summary>
	public class Ch_PUCCH_Tx
	{
		#region Public Properties
		public bool State { get; set; }
		public PucchFormat Format { get; set; }
		public int N1 { get; set; }
		public string RBLocation { get; set; }
		public decimal DmrsPower { get; set; }
		public PucchModulationType Modulation { get; set; }
		public PucchDataType DataType { get; set; }
		public string Data { get; set; }
		public string HArqAck { get; set; }
		public int CQIBitwidth { get; set; }
		#endregion
	}
}

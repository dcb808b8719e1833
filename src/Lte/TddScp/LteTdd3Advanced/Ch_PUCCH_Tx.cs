/*
 * Settings for one PUCCH transmission: format, N1, an RB location string, DMRS power, modulation,
 * data type, and the data, HARQ-ACK and CQI width values.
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
		/// <summary>
		/// Data and HArqAck are strings and CQIBitwidth is a separate int; nothing here checks the
		/// width against either string.
		/// </summary>
		public string Data { get; set; }
		public string HArqAck { get; set; }
		public int CQIBitwidth { get; set; }
		#endregion
	}
}

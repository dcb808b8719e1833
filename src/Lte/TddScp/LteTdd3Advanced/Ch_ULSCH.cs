/*
 * IULSchParam settings shared by all UL-SCH PUSCH transmissions: power, scrambling, RNTI, DMRS N1
 * and delta-ss, hopping and PUSCH frequency hopping, 64QAM support, coding, data and RV index
 * choice. The values for each transmission live in TxParam as Ch_PUSCH entries.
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
	public class Ch_ULSCH : IULSchParam, IParam
	{
		#region Public Properties
		public bool State { get; set; }
		public decimal Power { get; set; }
		public bool Scrambling { get; set; }
		public int RNTI { get; set; }
		public int DmrsN1 { get; set; }
		public int DmrsDeltaSs { get; set; }
		public HoppingType Hopping { get; set; }
		public FrequencyHoppingMode PuschHoppingMode { get; set; }
		public FrequencyHoppingType PuschHoppingType { get; set; }
		public int PuschHoppingOffset { get; set; }
		public int PuschHoppingSubbands { get; set; }
		public TxSettingMode TxSettingMode { get; set; }
		public bool Supporting64QAM { get; set; }
		public bool CodingState { get; set; }
		public string Data { get; set; }
		/// <summary>
		/// RVIndexConfig and the RVIndexSequence string are stored side by side; this class does
		/// not parse the sequence or check it against the configuration.
		/// </summary>
		public UlschRVIndexConfiguration RVIndexConfig { get; set; }
		public string RVIndexSequence { get; set; }
		public Ch_PUSCH[] TxParam { get; set; }
		#endregion
	}
}

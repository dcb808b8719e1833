/*
 * Exposes the smart noise source's state. The attached flag, source preference, cold-temperature
 * mode and value, and settling time are read through data-dictionary parameters, so these members
 * need InitializeDataObjects to have run first. The ENR table, serial number and model ID are
 * values cached by ReadENR.
 */
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;

using Agilent.TMFramework;

using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.Vsa.Assets;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureSNS
	{
		NoiseFigureMeasurement m_NoiseFigureMeasurement;
		IDataDictionary m_Data;
		IMessageService m_MessageService;
		NoiseFigureENR m_ENR;

		double[][] m_SNSENRData;
		private string m_SNSSerialNumber = "";
		private string m_SNSModelID = "";
		private double[] m_SNSLastFreqList;
		private double[] m_SNSLastENRList;
		private bool m_SNSReady = false;


		/// <summary>
		/// Setting this goes through the shared parameter, so change handlers in both this class
		/// and NoiseFigureENR can run.
		/// </summary>
		public bool SNSAttached
		{
			get { return m_SNSAttached.Value; }
			set { m_SNSAttached.Value = value; }
		}
		public NoiseFigureEnums.NFNoiseSourceType NoiseSourcePreference
		{
			get { return (NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourcePreference.Value; }
		}
		public bool SNSTColdMode
		{
			get { return m_SNSTColdMode.Value; }
		}
		public double SNSTColdValue
		{
			get { return m_SNSTColdValue.Value; }
			set { m_SNSTColdValue.Value = value; }
		}
		/// <summary>
		/// Null until ReadENR succeeds; row 0 holds frequencies and row 1 ENR values. The array
		/// itself is returned, so callers share it with this class.
		/// </summary>
		public double[][] SNSENRData
		{
			get { return m_SNSENRData; }
		}
		public string SNSSerialNumber
		{
			get { return m_SNSSerialNumber; }
		}
		public string SNSModelID
		{
			get { return m_SNSModelID; }
		}
		public double NoiseSourceSettlingTime
		{
			get { return m_NoiseSourceSettlingTime.Value; }
		}
	}
}

using System.Collections;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Radio standard dependent parameter values(TXP)
	/// Creates separate hashtable for parameters corresponding to each radio standard
    /// </summary>

	public class RadioStandardTxp
	{
		#region Hashtable initial string names

		public static readonly string InfoBwName = "TXP_InfoBw";
		public static readonly string SweepTimeName = "TXP_SweepTime";
		public static readonly string BurstWidthName = "TXP_BurstWidth";
		public static readonly string ThresholdLvlName = "TXP_ThresholdLevel";
		public static readonly string MeasMethodName = "TXP_MeasMethod";
		/// <summary>
		/// Unlike the other keys this one has no "TXP_" prefix, so readers must look it up as
		/// "FrameLength" exactly.
		/// </summary>
		public static readonly string FrameLengthName = "FrameLength";

		#endregion

		#region Private variables

		//The below hashtable stores dependent variables for radio standards 
		private Hashtable  m_RadioStdHashNone = new Hashtable();
		private Hashtable  m_RadioStdHashIs95a = new Hashtable();
		private Hashtable  m_RadioStdHashWcdma = new Hashtable();
		private Hashtable  m_RadioStdHashGsmEdge = new Hashtable();
		private Hashtable  m_RadioStdHashNadcBts = new Hashtable();
		private Hashtable  m_RadioStdHashNadcMs = new Hashtable();
		private Hashtable  m_RadioStdHashPdcBts = new Hashtable();
		private Hashtable  m_RadioStdHashPdcMs = new Hashtable();
        private Hashtable m_RadioStdHashBlueToothDH1 = new Hashtable();
		private Hashtable  m_RadioStdHashBlueToothDH3 = new Hashtable();
        private Hashtable m_RadioStdHashBlueToothDH5 = new Hashtable();
		//To hold parameter values based on RadioStd
		RadioStdDependentParams	 m_NoneParams;
		RadioStdDependentParams	 m_Is95aParams;
		RadioStdDependentParams	 m_WcdmaParams;
		RadioStdDependentParams	 m_GsmEdgeParams;
		RadioStdDependentParams	 m_NadcBtsParams;
		RadioStdDependentParams	 m_NadcMsParams;
		RadioStdDependentParams	 m_PdcBtsParams;
		RadioStdDependentParams	 m_PdcMsParams;
		RadioStdDependentParams	 m_BlueToothDH1Params;
		RadioStdDependentParams	 m_BlueToothDH3Params;
		RadioStdDependentParams	 m_BlueToothDH5Params;

		#endregion
		/// <summary>
		/// hashtable for None radio standard
		/// </summary>
		public Hashtable RadioStdHashtableNone
		{
			// The live table is returned, so any change a caller makes to it is seen by every
			// later reader of this instance.
			get{return m_RadioStdHashNone;}
		}

		/// <summary>
		/// hashtable for is95a radio standard
		/// </summary>
		public Hashtable RadioStdHashtableIs95a
		{
			get{return m_RadioStdHashIs95a;}
		}

		/// <summary>
		/// hashtable for WCDMA radio standard
		/// </summary>
		public Hashtable RadioStdHashtableWcdma
		{
			get{return m_RadioStdHashWcdma;}
		}

		/// <summary>
		/// hashtable for Gsm radio standard
		/// </summary>
		public Hashtable RadioStdHashGsmEdge
		{
			get{return m_RadioStdHashGsmEdge;}
		}

		/// <summary>
		/// hashtable for NadcBts radio standard
		/// </summary>
		public Hashtable RadioStdHashNadcBts
		{
			get{return m_RadioStdHashNadcBts;}
		}

		/// <summary>
		/// hashtable for NadcMs radio standard
		/// </summary>
		public Hashtable RadioStdHashNadcMs
		{
			get{return m_RadioStdHashNadcMs;}
		}

		/// <summary>
		/// hashtable for PdcBts radio standard
		/// </summary>
		public Hashtable RadioStdHashPdcBts
		{
			get{return m_RadioStdHashPdcBts;}
		}

		/// <summary>
		/// hashtable for PdcMs radio standard
		/// </summary>
		public Hashtable RadioStdHashPdcMs
		{
			get{return m_RadioStdHashPdcMs;}
		}

		/// <summary>
		/// hashtable for BlueToothDH1 radio standard
		/// </summary>
		public Hashtable RadioStdHashBlueToothDH1
		{
			get{return m_RadioStdHashBlueToothDH1;}
		}

		/// <summary>
		/// hashtable for BlueToothDH3 radio standard
		/// </summary>
		public Hashtable RadioStdHashBlueToothDH3
		{
			get{return m_RadioStdHashBlueToothDH3;}
		}

		/// <summary>
		/// hashtable for BlueToothDH5 radio standard
		/// </summary>
		public Hashtable RadioStdHashBlueToothDH5
		{
			get{return m_RadioStdHashBlueToothDH5;}
		}

		#region Constructor

		/// <summary>
		/// Every instance builds its own eleven tables with the same fixed defaults, each holding
		/// all six keys.
		/// </summary>
		public RadioStandardTxp()
		{
			// The params objects must be built before the tables are filled; if this call moved
			// below, AddDefaultSettingsToHash would get null params and throw on the first
			// property read.
			InitializeEachRadioStdParamValues();

			//Populate hashtable for None
			AddDefaultSettingsToHash(m_RadioStdHashNone, m_NoneParams);
			//Populate hashtable for Is95a
			AddDefaultSettingsToHash(m_RadioStdHashIs95a, m_Is95aParams);
			
			//Populate hashtable for Wcdma
			AddDefaultSettingsToHash(m_RadioStdHashWcdma, m_WcdmaParams);

			//Populate hashtable for GsmEdge
			AddDefaultSettingsToHash(m_RadioStdHashGsmEdge, m_GsmEdgeParams);

			//Populate hashtable for NadcBts
			AddDefaultSettingsToHash(m_RadioStdHashNadcBts, m_NadcBtsParams);

			//Populate hashtable for NadcMs
			AddDefaultSettingsToHash(m_RadioStdHashNadcMs, m_NadcMsParams);

			//Populate hashtable for PdcBts
			AddDefaultSettingsToHash(m_RadioStdHashPdcBts, m_PdcBtsParams);

			//Populate hashtable for PdcMs
			AddDefaultSettingsToHash(m_RadioStdHashPdcMs, m_PdcMsParams);

			//Populate hashtable for BlueToothDH1
			AddDefaultSettingsToHash(m_RadioStdHashBlueToothDH1, m_BlueToothDH1Params);

			//Populate hashtable for BlueToothDH3
			AddDefaultSettingsToHash(m_RadioStdHashBlueToothDH3, m_BlueToothDH3Params);

			//Populate hashtable for BlueToothDH5
			AddDefaultSettingsToHash(m_RadioStdHashBlueToothDH5, m_BlueToothDH5Params);
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Sets the default settings for RadioStd dependant measurement parameters
		/// </summary>
		private void InitializeEachRadioStdParamValues()
		{
			//RadioStd None
			m_NoneParams = new RadioStdDependentParams();
			m_NoneParams.InfoBw = 3000000;
			m_NoneParams.SweepTime = 0.00064;
			// -999.999 is used as the burst width for every standard except GSM/EDGE, which alone
			// gets a real width in seconds.
			m_NoneParams.BurstWidth = -999.999;
			m_NoneParams.ThresholdLvl = -30;
			m_NoneParams.MeasMethodTxp = MeasMethod.AboveAvgTh;
			m_NoneParams.FrameLength = 0.001;//1 ms

			//RadioStd Is95a
			m_Is95aParams = new RadioStdDependentParams();
			m_Is95aParams.InfoBw = 3000000;
			m_Is95aParams.SweepTime = 0.002;
			m_Is95aParams.BurstWidth = -999.999;
			m_Is95aParams.ThresholdLvl = -30;
			m_Is95aParams.MeasMethodTxp = MeasMethod.AboveAvgTh;
			m_Is95aParams.FrameLength = 0.001;//1 ms

			// GSMEDGE
			m_GsmEdgeParams = new RadioStdDependentParams();
			// Bandwidths are in Hz: 510000.0 is 510 kHz, against 3 MHz for None, IS-95A and
			// Bluetooth and 6 MHz for WCDMA.
			m_GsmEdgeParams.InfoBw = 510000.0;
			m_GsmEdgeParams.SweepTime = 0.00064;
			// Burst width in seconds: 0.0005428 s is about 542.8 microseconds, just under the
			// 0.00064 s sweep time set above it.
			m_GsmEdgeParams.BurstWidth = 0.0005428;
			m_GsmEdgeParams.ThresholdLvl = -20;
			m_GsmEdgeParams.MeasMethodTxp = MeasMethod.MeasBwidth;			
			m_GsmEdgeParams.FrameLength = 0.005;//5 ms
			
			//WCDMA
			m_WcdmaParams = new RadioStdDependentParams();
		    m_WcdmaParams.InfoBw = 6000000;
			m_WcdmaParams.SweepTime = 0.002;
			m_WcdmaParams.BurstWidth = -999.999;
			m_WcdmaParams.ThresholdLvl = -30;
			m_WcdmaParams.MeasMethodTxp = MeasMethod.AboveAvgTh;	
			m_WcdmaParams.FrameLength = 0.001;//1 ms
			
			//NADC BTS
			m_NadcBtsParams = new RadioStdDependentParams();
			m_NadcBtsParams.InfoBw = 75000.0;
			m_NadcBtsParams.SweepTime = 0.01;
			m_NadcBtsParams.BurstWidth = -999.999;
			m_NadcBtsParams.ThresholdLvl = -30;
			m_NadcBtsParams.MeasMethodTxp = MeasMethod.MeasBwidth;	
			m_NadcBtsParams.FrameLength = 0.001;//1 ms

			//NADC MS
			m_NadcMsParams = new RadioStdDependentParams();
			m_NadcMsParams.InfoBw = 75000.0;
			m_NadcMsParams.SweepTime = 0.006;
			m_NadcMsParams.BurstWidth = -999.999;
			m_NadcMsParams.ThresholdLvl = -30;
			m_NadcMsParams.MeasMethodTxp = MeasMethod.AboveAvgTh;	
			// The MS variants of NADC and PDC use a 40 ms frame and a 0.006 s sweep, while their
			// BTS variants use 1 ms and 0.01 s.
			m_NadcMsParams.FrameLength = 0.040;//40 ms
			
			//PDC BTS
			m_PdcBtsParams = new RadioStdDependentParams();
			m_PdcBtsParams.InfoBw = 68000.0;
			m_PdcBtsParams.SweepTime = 0.01;
			m_PdcBtsParams.BurstWidth = -999.999;
			m_PdcBtsParams.ThresholdLvl = -30;
			m_PdcBtsParams.MeasMethodTxp = MeasMethod.MeasBwidth;	
			m_PdcBtsParams.FrameLength = 0.001;//1 ms

			//PDC MS
			m_PdcMsParams = new RadioStdDependentParams();
			m_PdcMsParams.InfoBw = 68000.0;
			m_PdcMsParams.SweepTime = 0.006;
			m_PdcMsParams.BurstWidth = -999.999;
			m_PdcMsParams.ThresholdLvl = -30;
			m_PdcMsParams.MeasMethodTxp = MeasMethod.AboveAvgTh;	
			m_PdcMsParams.FrameLength = 0.040;//40 ms

			//Bluetooth DH1
			m_BlueToothDH1Params = new RadioStdDependentParams();
			m_BlueToothDH1Params.InfoBw = 3000000;
			m_BlueToothDH1Params.SweepTime = 0.00064;
			m_BlueToothDH1Params.BurstWidth = -999.999;
			// Bluetooth uses a -3 threshold, where every other standard uses -30 or, for GSM/EDGE,
			// -20.
			m_BlueToothDH1Params.ThresholdLvl = -3;
			m_BlueToothDH1Params.MeasMethodTxp = MeasMethod.MeasBwidth;
			// All three Bluetooth packet types share the 1.2 ms frame length; only the sweep time
			// differs between them.
			m_BlueToothDH1Params.FrameLength = 0.0012;

			//Bluetooth DH3
			m_BlueToothDH3Params = new RadioStdDependentParams();
			m_BlueToothDH3Params.InfoBw = 3000000;
			// Sweep time grows with packet length: 0.00064 s for DH1, 0.00188 s for DH3, 0.00316 s
			// for DH5.
			m_BlueToothDH3Params.SweepTime = 0.00188;
			m_BlueToothDH3Params.BurstWidth = -999.999;
			m_BlueToothDH3Params.ThresholdLvl = -3;
			m_BlueToothDH3Params.MeasMethodTxp = MeasMethod.MeasBwidth;
			m_BlueToothDH3Params.FrameLength = 0.0012;

			//Bluetooth DH5
			m_BlueToothDH5Params = new RadioStdDependentParams();
			m_BlueToothDH5Params.InfoBw = 3000000;
			m_BlueToothDH5Params.SweepTime = 0.00316;
			m_BlueToothDH5Params.BurstWidth = -999.999;
			m_BlueToothDH5Params.ThresholdLvl = -3;
			m_BlueToothDH5Params.MeasMethodTxp = MeasMethod.MeasBwidth;
			m_BlueToothDH5Params.FrameLength = 0.0012;
		}

		/// <summary>
		/// Adds the default settings for RadioStdParams to their corresponding Hashtable
		/// </summary>
		/// <param name="radioStdHash">Hashtable for one of the RadioStd</param>
		/// <param name="radioStdParams">Dependent measurement parameters for one of the RadioStd</param>
		private void AddDefaultSettingsToHash(Hashtable radioStdHash, RadioStdDependentParams radioStdParams)
		{
			// Hashtable.Add throws ArgumentException on a duplicate key, so each table must be
			// filled only once; calling this again on the same table fails on the first key.
			radioStdHash.Add(InfoBwName, radioStdParams.InfoBw);
			radioStdHash.Add(SweepTimeName, radioStdParams.SweepTime);
			radioStdHash.Add(BurstWidthName, radioStdParams.BurstWidth);
			radioStdHash.Add(ThresholdLvlName, radioStdParams.ThresholdLvl);
			// The MeasMethod value is stored boxed as the enum, and every double is stored boxed
			// as double, so readers must unbox to exactly those types (an int cast on a stored
			// double throws InvalidCastException).
			radioStdHash.Add(MeasMethodName, radioStdParams.MeasMethodTxp);
			radioStdHash.Add(FrameLengthName, radioStdParams.FrameLength);
		}

		#endregion
	}
}

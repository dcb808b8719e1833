namespace BriroDor.Measurements.TxPower
{
	/// <summary>
	/// This class stores parameter values for various radio standards(TXP)
	/// </summary>
	public class RadioStdDependentParams
	{
		#region Private variables

		/// <summary>
		/// To hold the measurement method of TXP
		/// </summary>
		private MeasMethod m_MeasMethod;
		/// <summary>
		/// Each numeric field starts at -1.0 and keeps it until a setter runs, so -1.0 is what a
		/// reader gets for a value never assigned.
		/// </summary>
		private double  m_InfoBw = -1.0; // in hz
		private double m_SweepTime = -1.0; //in secs
		private double m_BurstWidth = -1.0; // in secs
		private double m_ThresholdLvl = -1.0; // in dB
		private double m_frameLength = -1.0; // in seconds
		#endregion

		#region Constructor
		public RadioStdDependentParams()
		{
		}
		#endregion

		#region Properties
		/// <summary>
		/// Info BW of different Radio Std
		/// </summary>
		public double InfoBw
		{
			get {return m_InfoBw;}
			set {m_InfoBw = value;}
		}

		/// <summary>
		/// Sweep time of different Radio Std
		/// </summary>
		public double SweepTime
		{
			get {return m_SweepTime;}
			set {m_SweepTime = value;}
		}

		/// <summary>
		/// Burst width of different Radio Std
		/// </summary>
		public double BurstWidth
		{
			get {return m_BurstWidth;}
			set {m_BurstWidth = value;}
		}

		/// <summary>
		/// Threshold level of different Radio Std
		/// </summary>
		public double ThresholdLvl
		{
			get {return m_ThresholdLvl;}
			set {m_ThresholdLvl = value;}
		}

		/// <summary>
		/// Measurement method of Txp for different radio stds
		/// </summary>
		public MeasMethod MeasMethodTxp
		{
			get {return m_MeasMethod;}
			set {m_MeasMethod = value;}
		}

		/// <summary>
		/// Frame length of different Radio Std
		/// </summary>
		public double FrameLength
		{
			get {return m_frameLength;}
			set {m_frameLength = value;}
		}
		#endregion

	}
}

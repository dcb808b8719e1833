using System;
using System.Collections;

namespace BriroDor.Measurements
{
    #region
    /// <summary>
    /// SignalList record represents a signal. <see cref="BriroDor.Measurements.SignalListRecord"/>.
    /// </summary>
    /// <SeeAlso>
    ///    <see cref="BriroDor.Measurements.SignalListRecord"/>.
    ///    <see cref="BriroDor.Measurements.EMCData"/>.
    /// </SeeAlso>
	public class SignalListRecord
	{
		#region Private member variable

		/// <summary>
		/// The index is a double, not an int, so fractional values can be stored here.
		/// </summary>
		private double			m_signalIndex;
		private bool			m_select;
		private int				m_whichTrace;
		/// <summary>
		/// Tie-breaker for the frequency sort among records that share a frequency.
		/// </summary>
		private int				m_sameFreqIndex;
		private double			m_amptd1;				// Amplitude from Detecter 1
		private double			m_amptd2;				// Amplitude from Detecter 2
		private double			m_amptd3;				// Amplitude from Detecter 3
		private double			m_delta1;				// limit line for detector 1
		private double			m_delta2;				// limit line for detector 2
		private double			m_delta3;				// limit line for detector 3
		private bool			m_useAntennaUnit;		// Use antenna factor unit
		private double			m_comAmpcor;			// AmpCor adjustment
		private string			m_Det1LISN;				// LISN setup
		private string			m_Det2LISN;				// LISN setup
		private string			m_Det3LISN;				// LISN setup
		private double			m_rbw;
		/// <summary>
		/// RBW is this factor times an EMC bandwidth, e.g. a factor of 10 on a 9 kHz bandwidth
		/// gives 90 kHz.
		/// </summary>
		private double			m_rbwx;					// RBW Factor, RBW = EMCBit * RBWX
		private SignalListEMCStd m_rbwType;				// the RBW type, CISPR or MIL
		/// <summary>
		/// Date and time are separate fields; sorting by timestamp compares the date first and the
		/// time only when dates match.
		/// </summary>
		private int				m_timeStampDate;		// Date - YYYY:MM:DD
		private double			m_timeStampTime;		// Time - 23:59:59.99999
		private string			m_comment;				// user comment

		private bool			m_mark;
		private double			m_frequency;
		private double			m_amptd;
		private bool			m_signalOnTrace;
		
		//----------------
		// APD
		//----------------
		private bool			m_apdOnLimitLine;
		private bool			m_apdMark;
		private int				m_apdWhichTrace;
		private double			m_apdDistLevel;
		/// <summary>
		/// Stored in percent, so 1% is held as 1, not 0.01.
		/// </summary>
		private double			m_apdPrblty;
		private APDMethod		m_apdMethod;
		private double			m_apdDistLevelDelta;
		private double			m_apdPrbltyDelta;
		private int				m_apdTimeStampDate;		// Date - YYYY:MM:DD
		private double			m_apdTimeStampTime;		// Time - 23:59:59.99999
		private string			m_apdComment;			// APD user comment
		private double			m_apdRbw;				// APD RBW

		#endregion

		#region Properties

		/// <summary>
		/// Signal List Index
		/// </summary>
		public double SignalListIndex
		{
			get { return m_signalIndex; }
			set { m_signalIndex = value; }
		}

		/// <summary>
		/// Select 
		/// </summary>
		public bool Select
		{
			get { return m_select; }
			set { m_select = value; }
		}

		/// <summary>
		/// Which trace the signal was picked from. 
		/// </summary>
		public int WhichTrace
		{
			get { return m_whichTrace; }
			set { m_whichTrace = value; }
		}

		/// <summary>
		/// Order of this record among records with the same Frequency; it only matters when
		/// frequencies compare equal.
		/// </summary>
		public int SameFreqIndex
		{
			get { return m_sameFreqIndex; }
			set { m_sameFreqIndex = value; }
		}

		/// <summary>
		/// The amplitude of detector 1.
		/// </summary>
		public double Amplitude1
		{
			get { return m_amptd1; }
			set { m_amptd1 = value; }
		}


		/// <summary>
		/// The amplitude of detector 2.
		/// </summary>
		public double Amplitude2
		{
			get { return m_amptd2; }
			set { m_amptd2 = value; }
		}
		
		/// <summary>
		/// The amplitude of detector 3.
		/// </summary>
		public double Amplitude3
		{
			get { return m_amptd3; }
			set { m_amptd3 = value; }
		}

		/// <summary>
		/// The limit offset limit for detector 1.
		/// </summary>
		public double Delta1
		{
			get { return m_delta1; }
			set { m_delta1 = value; }
		}

		/// <summary>
		/// The limit offset limit for detector 2.
		/// </summary>
		public double Delta2
		{
			get { return m_delta2; }
			set { m_delta2 = value; }
		}

		/// <summary>
		/// The limit offset limit for detector 3.
		/// </summary>
		public double Delta3
		{
			get { return m_delta3; }
			set { m_delta3 = value; }
		}


		/// <summary>
		/// The LISN corrections for detector 1.
		/// </summary>
		public string Det1LISN
		{
			get { return m_Det1LISN; }
			set { m_Det1LISN = value; }
		}

		/// <summary>
		/// The LISN corrections for detector 2.
		/// </summary>
		public string Det2LISN
		{
			get { return m_Det2LISN; }
			set { m_Det2LISN = value; }
		}
		
		/// <summary>
		/// The LISN corrections for detector 3.
		/// </summary>
		public string Det3LISN
		{
			get { return m_Det3LISN; }
			set { m_Det3LISN = value; }
		}

		/// <summary>
		/// RBW
		/// </summary>
		public double RBW
		{
			get { return m_rbw; }
			set { m_rbw = value; }
		}

		/// <summary>
		/// RBW Factor, RBW = EMCBit * RBWX
		/// </summary>
		public double RBWX
		{
			get { return m_rbwx; }
			set { m_rbwx = value; }
		}

		/// <summary>
		/// The RBW type, CISPR or MIL
		/// </summary>
		public SignalListEMCStd RBWType
		{
			get { return m_rbwType; }
			set { m_rbwType = value; }
		}

		/// <summary>
		/// compact date format Y:M:D
		/// </summary>
		public int TimeStampDate
		{
			get { return m_timeStampDate; }
			set { m_timeStampDate = value; }
		}

		/// <summary>
		/// compact time format H:M:S
		/// </summary>
		public double TimeStampTime
		{
			get { return m_timeStampTime; }
			set { m_timeStampTime = value; }
		}

		/// <summary>
		/// Comment
		/// </summary>
		public string Comment
		{
			get { return m_comment; }
			set { m_comment = value; }
		}

		/// <summary>
		/// Use Antenna Unit. 
		/// </summary>
		public bool UseAntennaUnit
		{
			get { return m_useAntennaUnit; }
			set { m_useAntennaUnit = value; }
		}

		/// <summary>
		/// Composite Ampcor. 
		/// </summary>
		public double CompositeAmpcor
		{
			get { return m_comAmpcor; }
			set { m_comAmpcor = value; }
		}


		/// <summary>
		/// Mark On
		/// </summary>
		public bool Mark
		{
			get { return m_mark; }
			set { m_mark = value; }
		}

		/// <summary>
		/// The frequency of the signal.
		/// </summary>
		public double Frequency
		{
			get { return m_frequency; }
			set { m_frequency = value; }
		}

		/// <summary>
		/// The amplitude of the signal.
		/// </summary>
		public double Amplitude
		{
			get { return m_amptd; }
			set { m_amptd = value; }
		}

		/// <summary>
		/// If the signal is on trace
		/// </summary>
		public bool SiganlOnTrace
		{
			// The property name is spelled SiganlOnTrace; callers must use that spelling.
			get { return m_signalOnTrace; }
			set { m_signalOnTrace = value; }
		}

		//---------------
		// APD
		//---------------
		/// <summary>
		/// If the signal is on APD limit line
		/// </summary>
		public bool APDOnLimitLine
		{
			get { return m_apdOnLimitLine; }
			set { m_apdOnLimitLine = value; }
		}

		/// <summary>
		/// Mark On
		/// </summary>
		public bool APDMark
		{
			get { return m_apdMark; }
			set { m_apdMark = value; }
		}

		/// <summary>
		/// On which trace is the signal.
		/// APD can only have one trace
		/// <see cref="BriroDor.Measurements.EMCData"/>.
		/// </summary>
		public int APDWhichTrace
		{
			// APD has a single trace, so this is kept separate from WhichTrace, which can refer to
			// several traces.
			get { return m_apdWhichTrace; }
			set { m_apdWhichTrace = value; }
		}

		/// <summary>
		/// The distance level in dB
		/// </summary>
		public double APDDistLevel
		{
			get { return m_apdDistLevel; }
			set { m_apdDistLevel = value; }
		}

		/// <summary>
		/// The probability in %
		/// </summary>
		public double APDPrblty
		{
			get { return m_apdPrblty; }
			set { m_apdPrblty = value; }
		}

		/// <summary>
		/// What fit function is used for this signal
		/// </summary>
		public APDMethod APDMethod
		{
			get { return m_apdMethod; }
			set { m_apdMethod = value; }
		}

		/// <summary>
		/// The distance level delta
		/// </summary>
		public double APDDistLevelDelta
		{
			get { return m_apdDistLevelDelta; }
			set { m_apdDistLevelDelta = value; }
		}


		/// <summary>
		/// The probability delta
		/// </summary>
		public double APDPrbltyDelta
		{
			get { return m_apdPrbltyDelta; }
			set { m_apdPrbltyDelta = value; }
		}

		/// <summary>
		/// APD compact date format Y:M:D
		/// </summary>
		public int APDTimeStampDate
		{
			get { return m_apdTimeStampDate; }
			set { m_apdTimeStampDate = value; }
		}

		/// <summary>
		/// APD compact time format H:M:S
		/// </summary>
		public double APDTimeStampTime
		{
			get { return m_apdTimeStampTime; }
			set { m_apdTimeStampTime = value; }
		}

		/// <summary>
		/// APD Comment
		/// </summary>
		public string APDComment
		{
			get { return m_apdComment; }
			set { m_apdComment = value; }
		}

		/// <summary>
		/// APD RBW
		/// </summary>
		public double APDRbw
		{
			get { return m_apdRbw; }
			set { m_apdRbw = value; }
		}


		#endregion
	}

	/// <summary>
	/// The Signal list compare class
	/// </summary>
	public class CompareClass : IComparer
	{
		/// <summary>
		/// Frequency is the default key, used when the parameterless constructor is called.
		/// </summary>
		private CompareField sortBy = CompareField.Frequency;
       
		public CompareClass ()
		{}

		public CompareClass (CompareField pSortBy)
		{
			sortBy = pSortBy;
		}
       
		/// <summary>
		/// Every comparison is ascending; a descending order has to be produced by the caller, for
		/// example by reversing the sorted list.
		/// </summary>
		public int Compare (object pFirstObject, object pObjectToCompare)
		{
			// Only the first argument is type-checked; the second is cast directly, so a mixed
			// list throws InvalidCastException rather than returning 0.
			if (pFirstObject is SignalListRecord)
			{
				switch (sortBy)
				{
					case CompareField.Mark:
						// Booleans order false before true, so unmarked signals come first in
						// ascending order.
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Mark, ((SignalListRecord)pObjectToCompare).Mark);

					case CompareField.Frequency:
						// Equal frequencies fall back to SameFreqIndex, so signals at one
						// frequency keep a fixed order between them instead of being left in
						// whatever order the sort produces.
						if (Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Frequency, ((SignalListRecord)pObjectToCompare).Frequency) == 0)
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).SameFreqIndex, ((SignalListRecord)pObjectToCompare).SameFreqIndex);
						}
						else
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Frequency, ((SignalListRecord)pObjectToCompare).Frequency);
						}

					case CompareField.Amptd:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Amplitude, ((SignalListRecord)pObjectToCompare).Amplitude);

					case CompareField.Amptd1:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Amplitude1, ((SignalListRecord)pObjectToCompare).Amplitude1);

					case CompareField.Amptd2:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Amplitude2, ((SignalListRecord)pObjectToCompare).Amplitude2);

					case CompareField.Amptd3:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Amplitude3, ((SignalListRecord)pObjectToCompare).Amplitude3);

					case CompareField.Delta1:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Delta1, ((SignalListRecord)pObjectToCompare).Delta1);

					case CompareField.Delta2:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Delta2, ((SignalListRecord)pObjectToCompare).Delta2);

					case CompareField.Delta3:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Delta3, ((SignalListRecord)pObjectToCompare).Delta3);

					case CompareField.RBW:
						// Equal RBW falls back to frequency, so a list sorted by RBW is grouped by
						// bandwidth and ascending in frequency within each group.
						if (Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).RBW, ((SignalListRecord)pObjectToCompare).RBW) == 0)
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).Frequency, ((SignalListRecord)pObjectToCompare).Frequency);
						}
						else
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).RBW, ((SignalListRecord)pObjectToCompare).RBW);
						}

					case CompareField.TimeStamp:
						// The date is the major key and the time only breaks ties; comparing time
						// alone would put a late signal from one day after an early signal from
						// the next.
						if (Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).TimeStampDate, ((SignalListRecord)pObjectToCompare).TimeStampDate) == 0)
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).TimeStampTime, ((SignalListRecord)pObjectToCompare).TimeStampTime);
						}
						else
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).TimeStampDate, ((SignalListRecord)pObjectToCompare).TimeStampDate);
						}

					case CompareField.APDDistLevel:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).APDDistLevel, ((SignalListRecord)pObjectToCompare).APDDistLevel);

					case CompareField.APDPrblty:
						return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).APDPrblty, ((SignalListRecord)pObjectToCompare).APDPrblty);

					case CompareField.APDTimeStamp:
						// Same date-then-time ordering as the main timestamp, applied to the APD
						// fields.
						if (Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).APDTimeStampDate, ((SignalListRecord)pObjectToCompare).APDTimeStampDate) == 0)
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).APDTimeStampTime, ((SignalListRecord)pObjectToCompare).APDTimeStampTime);
						}
						else
						{
							return Comparer.DefaultInvariant.Compare (((SignalListRecord)pFirstObject).APDTimeStampDate, ((SignalListRecord)pObjectToCompare).APDTimeStampDate);
						}

					default:
						break;
				}
			}

			// Non-record first arguments and any CompareField without a case compare as equal, so
			// sorting by such a field leaves the relative order up to the sort algorithm.
			return 0;
		}

		/// <summary>
		/// Set the field to sort
		/// </summary>
		public CompareField SortBy
		{
			get	{ return sortBy;}
			set	{ sortBy = value;}
		}
	};
	#endregion
}

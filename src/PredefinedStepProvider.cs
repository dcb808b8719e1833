using System;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Step provider which has a setup rule developer provides directly
	/// Provider will find a value from the rule closest to the current value
	/// and then step up or down by specified steps on the number array.
	/// For example the rule could be 1 3 10, and the func could be
	/// 3.3, 3 -1 -> 1
	/// 3.3, 3 1 -> 10
	/// </summary>
	public class PredefinedStepProvider: INumericSequenceProvider, INumericStepProvider, INumericSequenceProvider<Int32>, INumericStepProvider<Int32>
	{
		protected double[] m_StepRule = new double[1];

		/// <summary>
		/// Default constructor, the rule is a single value of 0.
		/// </summary>
		public PredefinedStepProvider() {}

		public PredefinedStepProvider(params double[] stepRule)
		{
			m_StepRule = stepRule;
		}

		#region INumericStepProvider members
		public double GetNextValue(double currentValue, int stepCount)
		{
			//check to see if the value is close to the rule.
			double diff = double.PositiveInfinity;
			// Finds the rule entry nearest to the current value; on a tie the earlier entry wins
			// because the comparison is strict.
			int index = 0;
			for(int i=0; i<m_StepRule.Length; i++)
			{
				double delta = m_StepRule[i] - currentValue;
				if(Math.Abs(delta)<diff)
				{
					diff = Math.Abs(delta);
					index = i;
				}
			}
			// The step is counted in rule positions from the nearest entry, and the result is
			// clamped to the first or last entry instead of wrapping.
			int newpos = index + stepCount;
			if (newpos < 0)
				newpos = 0;
			else if (newpos >= m_StepRule.Length)
				newpos = m_StepRule.Length-1;

			return m_StepRule[newpos];
		}

		#region INumericStepProvider<Int32> Members

		public Int32 GetNextValue(Int32 currentValue, Int32 stepCount)
		{
			// The integer value is routed through the double rule, so the result is truncated
			// toward zero when cast back.
			return (Int32)GetNextValue((double)currentValue, stepCount);
		}

		#endregion

		#endregion
	}

	#region Steps following 1 3 10 (0 1 3 10 30 100 ...)
	/// <summary>
	/// Base step provider stepping along a points-per-decade sequence.
	/// </summary>
	public class BasePPDStepProvider: INumericStepProvider, INumericSequenceProvider
	{
		private StepProviderType m_spt;

		/// <summary>
		/// Constructor that sets the step size
		/// </summary>
		/// <param name="spt"></param>
		public BasePPDStepProvider(StepProviderType spt) 
		{
			this.m_spt = spt;
			// Constructed only for its side effect of refilling the shared static sequences.
			new CommonPPDSequence();
		}

	    #region INumericStepProvider members

        /// <summary>
        /// This is the main method to get a new value
        /// based on the value and whether we are stepping
        /// up or down.
        /// </summary>
	    public virtual double GetNextValue(double curVal, int stepCount)
		{
			double newVal = 0;
			// At exactly 1 a step down uses resolution 0.1, so it continues into the lower decade,
			// while a step up uses 1.
			double res = curVal > 1.0 ? 1 : 0.1;			// initial res = 1 if curVal > 1
            if (stepCount > 0)                              // increase res at first step so it steps to 0
                res = curVal >= 1.0 ? 1 : 0.1;
			
			StepDirection dir = StepDirection.StepDown;
			// A step count of zero is treated as a step up, and only one step is taken regardless
			// of the magnitude of the step count.
			if (stepCount>=0)
				dir = StepDirection.StepUp;

	    	switch (m_spt) {
	    		case StepProviderType.Two:
                    newVal = CommonPPDSequence.NextVal(curVal, res, CommonPPDSequence.twoPPD, dir);
	    			break;
	    		case StepProviderType.Three:
                    newVal = CommonPPDSequence.NextVal(curVal, res, CommonPPDSequence.threePPD, dir);
	    			break;
	    		case StepProviderType.Six:
                    newVal = CommonPPDSequence.NextVal(curVal, res, CommonPPDSequence.sixPPD, dir);
	    			break;
                default:
                    newVal = CommonPPDSequence.NextVal(curVal, res, CommonPPDSequence.sixPPD, dir);
                    break;
	    	}
			return newVal;
        }
	    #endregion
	}

    /// <summary>
    /// Two point per decade step provider
    /// </summary>
    public class TwoPPDStepProvider : BasePPDStepProvider
    {
        /// <summary>
        /// Fairly straightforward
        /// </summary>
        public TwoPPDStepProvider() : base(StepProviderType.Two) { }
	}

    /// <summary>
    /// Three point per decade step provider
    /// </summary>
	public class ThreePPDStepProvider : BasePPDStepProvider
    {
        /// <summary>
        /// Fairly straightforward
        /// </summary>
		public ThreePPDStepProvider() : base(StepProviderType.Three) {}
	}
	
    /// <summary>
    /// Six point per decade step provider
    /// </summary>
	public class SixPPDStepProvider : BasePPDStepProvider
    {
        public SixPPDStepProvider() : base(StepProviderType.Six) {}
	}

    public class SixPPDRpgProvider : BasePPDStepProvider
    {
        public SixPPDRpgProvider() : base(StepProviderType.Six) { }

        public override double GetNextValue(double curVal, int stepCount)
        {
            double newVal = base.GetNextValue(curVal, stepCount);
            // The sequence step only sets the size of the change: the value moves by a tenth of
            // the next sequence value, giving fine knob control.
            double delta = newVal * 0.1;

            if (stepCount < 0)
                delta = delta * -1;

            newVal = curVal + delta;

            return newVal;
        }
    }

	#endregion

	#region Steps RBW
    /// <summary>
    /// Step provideer for resolution bandwidth.
    /// </summary>
	public class RbwStepProvider : INumericSequenceProvider, INumericStepProvider
	{
        // The current state
        protected IDataDictionary m_state;
        private IEnumParameter m_resBwType = null;

        private static readonly double[] m_upTable = new double[]{1, 3, 10, 30, 100, 300, 1000, 3000, 10000, 30000, 100000, 300000, 1000000, 3000000, 8000000};
        private static readonly double[] m_cisprUpTable = new double[] {10, 30, 100, 200, 300, 1000, 3000, 9000, 30000, 120000, 300000, 1000000, 3000000, 10000000};
        private static readonly double[] m_milUpTable = new double[] {10, 30, 100, 300, 1000, 3000, 10000, 30000, 100000, 300000, 1000000, 3000000, 10000000};

        private static readonly double[] m_downTable = new double[]{8000000, 3000000, 1000000, 300000, 100000, 30000, 10000, 3000, 1000, 300, 100, 30, 10, 3, 1};
        private static readonly double[] m_cisprDownTable = new double[] {10000000, 3000000, 1000000, 300000, 120000, 30000, 9000, 3000, 1000, 300, 200, 100, 30, 10 };
        private static readonly double[] m_milDownTable = new double[] {10000000, 3000000, 1000000, 300000, 100000, 30000, 10000, 3000, 1000, 300, 100, 30, 10 };

        /// <summary>
        /// Simple constructor gets the state
        /// </summary>
		public RbwStepProvider(IDataDictionary data) 
		{  
			this.m_state = data;
		}

        /// <summary>
        /// Steps through the SA table and limits the result by the filter shape.
        /// </summary>
        public virtual double GetNextValue(double currentValue, int stepCount)
        {
			if (m_resBwType == null)
			{
				// The shape parameter is looked up once and cached; if it is absent the value is
				// returned unchanged on every call until it appears.
				m_resBwType = m_state["Resolution Bandwidth Shape"] as IEnumParameter;

				if (m_resBwType == null)
				{
					return currentValue;
				}
			}

			if (stepCount < 0)
            {
                // Each step moves one table entry, so a multi-step count walks the table
                // repeatedly and stops at its ends.
                for (int ii = 0; ii < -1 * stepCount; ii++)
                {
                    currentValue = GetNextValueDown(currentValue);
                }
            }
            else if (stepCount > 0)
            {
                for (int ii = 0; ii < stepCount; ii++)
                {
                    currentValue = GetNextValueUp(currentValue);
                }                
            }

			// Clamping to the filter shape limits is applied after stepping, so the Gaussian
			// maximum and Flattop minimum hold whatever table was walked.
			if (((FilterType)m_resBwType.Value) == FilterType.Gaussian)
			{
				if (currentValue > 8.0e6)
				{
					currentValue = 8.0e6;
				}
				return currentValue;
			}
			else if (((FilterType)m_resBwType.Value) == FilterType.Flattop)
			{
				if (currentValue < 3.0)
				{
					currentValue = 3.0;
				}

				return currentValue;
			}

			return currentValue;
         }

        /// <summary>
        /// Get a element one higher on the sequency table
        /// </summary>
		protected double GetNextValueUp(double currentValue)
        {
            return GetNextValueUp(currentValue, EmcStandard.Sa);
        }

        /// <summary>
        /// Simple method which returns the next rbw value above currentValue.
        /// It realizes that the table is ordered and this should be affectively be fast.
        /// </summary>
        /// <param name="currentValue">Value to start searching the table</param>
        /// <param name="emcStd">EMC standard or SA standard.</param>
        /// <returns>The next rbw value to use</returns>
        protected double GetNextValueUp(double currentValue, EmcStandard emcStd)
        {

            double[] table;

            if (emcStd == EmcStandard.Cispr)
            {
                table = m_cisprUpTable;
            }
            else if (emcStd != EmcStandard.Sa)
            {
                table = m_milUpTable; 
            }
            else
            {      		 
                table = m_upTable;
            }

            int jj = 0;
            // Finds the first entry strictly above the value; at or above the last entry it stays
            // on the last entry.
            while (jj < table.Length && currentValue >= table[jj])
            {
                jj++;
            }
            if (jj == table.Length)
            {
                jj--;
            }

            return table[jj];
        }

        /// <summary>
        /// Get a element one lower on the sequency table
        /// </summary>
        protected double GetNextValueDown(double currentValue)
        {
            return GetNextValueDown(currentValue, EmcStandard.Sa);
        }

        /// <summary>
        /// Simple method which returns the next rbw value below currentValue.
        /// It realizes that the table is ordered and this should be affectively be fast.
        /// Note that there are different up/down tables
        /// </summary>
        /// <param name="currentValue">Value to start searching the table</param>
        /// <param name="emcStd">EMC standard or SA standard.</param>
        /// <returns>The next rbw value to use</returns>
        protected double GetNextValueDown(double currentValue, EmcStandard emcStd)
        {
            double[] table;

            if (emcStd == EmcStandard.Cispr)
            {
                table = m_cisprDownTable;
            }
            else if (emcStd != EmcStandard.Sa)
            {
                table = m_milDownTable;
            }
            else
            {
                table = m_downTable;
            }

            int jj = 0;
            // The down table is descending, so this finds the first entry strictly below the
            // value, staying on the smallest entry at the bottom.
            while (jj < table.Length && currentValue <= table[jj])
            {
                jj++;
            }
            if (jj == table.Length)
            {
                jj--;
            }

            return table[jj];
        }
        
        /// <summary>
        /// Get the position in the data
        /// </summary>
        public static int GetIndexOfRbwTable(double[] table, double val)
        {
            int ret= -1;
            // values above the midpoint of the last two entries map to the last entry
            double maxSaBw = (table[table.Length-2]+table[table.Length-1])/2;
            if (val >= maxSaBw)
            {
				ret = table.Length-1;
				return ret;
            }

            if (val <= table[0])
            {
                ret = 0;
				return ret;
            }
            for (int i=0; i<table.Length-1; i++)
            {
                // E.g. with entries 100 and 300 the boundary is 200, so 199 maps to 100 and 200
                // maps to 300.
                double min = (table[i] + table[i+1])/2;
                if (val < min)
                {
                    ret = i;
					return ret;
                }
            }

			ret = table.Length-1;

			return ret;
        }
	}




    /// <summary>
    /// Step provider for resolution bandwidth that uses gpsa database and keeps up with EMC/wideBandwidth/Gaussian change.
    /// </summary>
	public class GpsaRbwStepProvider : RbwStepProvider
	{
		private System.Collections.Hashtable m_gpsadb;

		private double [] m_rbw3dBTable;
		private double [] m_rbw6dBTable;
		private double [] m_rbwNoiseTable;
		private double [] m_rbwImpulseTable;
		private double [] m_rbwFlattopTable;
		private double [] _channelTable;
        private double m_MaxGauss3dB;
        private double m_MinGauss3dB;
		private double m_MaxGauss6dB;
		private double m_MinGauss6dB;
        private double m_MaxGaussNoise;
        private double m_MinGaussNoise;
        private double m_MaxGaussImpulse;
        private double m_MinGaussImpulse;
        private double m_MaxFlattop;
        private double m_MinFlattop;

		/// <summary>
		/// Simple constructor gets the emc state and the platform database
		/// </summary>
		public GpsaRbwStepProvider(IDataDictionary state): base(state)
		{
			this.m_gpsadb = this.m_state.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
			this.m_rbw3dBTable  = (double[])  m_gpsadb["RbwSetTenPercent"];
			this.m_rbw6dBTable  = (double[])  m_gpsadb["RbwSixdBTable"];
			this.m_rbwNoiseTable  = (double[])  m_gpsadb["RbwNoiseTable"];
			this.m_rbwImpulseTable	 = (double[]) m_gpsadb["RbwImpulseTable"];
			this.m_rbwFlattopTable  = (double[])  m_gpsadb["RbwFlattopTable"];
			this._channelTable  = (double[])  m_gpsadb["RbwChannelTable"];
			// The Gaussian 3 dB maximum is taken from the third-to-last entry, unlike the other
			// tables, which use their last entry.
			this.m_MaxGauss3dB = m_rbw3dBTable[m_rbw3dBTable.Length-3];
			this.m_MinGauss3dB = m_rbw3dBTable[0];
			this.m_MaxGauss6dB = m_rbw6dBTable[m_rbw6dBTable.Length-1];
			this.m_MinGauss6dB = m_rbw6dBTable[0];
			this.m_MaxGaussNoise = m_rbwNoiseTable[m_rbwNoiseTable.Length-1];
			this.m_MinGaussNoise = m_rbwNoiseTable[0];
			this.m_MaxGaussImpulse = m_rbwImpulseTable[m_rbwImpulseTable.Length-1];
			this.m_MinGaussImpulse = m_rbwImpulseTable[0];
			this.m_MaxFlattop = m_rbwFlattopTable[m_rbwFlattopTable.Length-1];	
			this.m_MinFlattop = m_rbwFlattopTable[0];	
		}

		// Return a value based on whether EMC is enabled and wideBW is requested
		// and the resolution 3dB Rbw User value - otherwise the default RBW provider
		#region ProviderState Members

		public override double GetNextValue(double currentValue, int stepCount)
		{
			IEnumParameter prefBandwidth = m_state.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
			IFrequencyParameter userBandwidth = m_state.SafeGet<IFrequencyParameter>("Resolution Band Width");
			IFrequencyParameter gaussianBandwidth = m_state.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
			IEnumParameter rbwShape = m_state.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
			double newRBW = currentValue;
			EmcStandard emcStd = (EmcStandard)m_state.SafeGet<IEnumParameter>(Names.EmcStandard).Value;
			IBooleanParameter wideBw = m_state["WideBandwidth"] as IBooleanParameter;
			// With an EMC standard active the result is returned straight from the EMC tables,
			// skipping the shape and filter-bandwidth mapping below.
			if (emcStd != EmcStandard.Sa)
			{
				double gaussRBW = 0;
                if (wideBw != null && wideBw.Value)
				{
					double[] channel;
					if (emcStd == EmcStandard.Cispr)
					{
						channel = (double[])this.m_gpsadb["RbwChannelTableCispr"];
					}
					else
					{
						channel = (double[])this.m_gpsadb["RbwChannelTableMil"];
					}
					//internal table
					int ii=0;
					// This search assumes the current value is no greater than the last channel
					// entry; a larger value runs past the array.
					while (currentValue > channel[ii])
					{
						ii++;
					}
					int newpos = ii + stepCount;
					newpos = Math.Min(Math.Max(newpos, 0), channel.Length-1);
					// The value is snapped to the nearest entry at or above it before the step
					// count is applied.
					currentValue = channel[newpos];		// back to index number
					gaussRBW = currentValue;
				}
				else
				{
					if (stepCount < 0)
					{
						for (int ii = 0; ii < -1 * stepCount; ii++)
						{
							gaussRBW = currentValue = base.GetNextValueDown(currentValue, emcStd);
						}
					}
					else if (stepCount > 0)
					{
						for (int ii = 0; ii < stepCount; ii++)
						{
							gaussRBW = currentValue = base.GetNextValueUp(currentValue, emcStd);
						}                
					}
				}
				return gaussRBW;
			}
			// Flattop

			if (((BriroDor.GPSA.RbwShape)rbwShape.Value) == BriroDor.GPSA.RbwShape.Flattop)
			{
				double[] flattop = (double[])this.m_gpsadb["RbwFlattopTable"];
				int ii=0;
				while (currentValue > flattop[ii])
				{
					ii++;
				}
				// One step moves seven entries in the flattop table, so each tick jumps a full
				// group of flattop selections.
				int newpos = ii + stepCount*7;	// 7 bandwidth selections are available for flattop
				newpos = Math.Max(newpos, 0);
				newpos = Math.Min(newpos, flattop.Length-1);
				currentValue = flattop[newpos];		// back to index number
				return currentValue;
			}
			// Narrow Bandwidth 
			if (((BriroDor.GPSA.RbwShape)rbwShape.Value) == BriroDor.GPSA.RbwShape.Chan)
			{
				int ii=0;
				while (currentValue > _channelTable[ii])
				{
					ii++;
				}
				int newpos = ii + stepCount;
				newpos = Math.Min(Math.Max(newpos, 0), _channelTable.Length-1);
				currentValue = _channelTable[newpos];		// back to index number
				return currentValue;
			}
			// Gaussian Bandwidth - increment/decrement from current value up to
			double gaussCurrent = ((IParameter<double>)gaussianBandwidth).Value;
			// The Gaussian branch steps from the stored Gaussian 3 dB bandwidth, not from the
			// value passed in.
			currentValue = gaussCurrent;

			if (stepCount < 0)
			{
				for (int ii = 0; ii < -1 * stepCount; ii++)
				{
					currentValue = base.GetNextValueDown(currentValue);
				}
			}
			else if (stepCount > 0)
			{
				for (int ii = 0; ii < stepCount; ii++)
				{
					currentValue = base.GetNextValueUp(currentValue);
				}                
			}

			if (((BriroDor.GPSA.RbwFilterBw)prefBandwidth.Value) == BriroDor.GPSA.RbwFilterBw.FairlyNarrow)
			{
				if (currentValue > m_MaxGauss3dB)
				{
					newRBW = m_MaxGauss6dB;
				}
				else if(currentValue < m_MinGauss3dB)
				{
					newRBW = m_MinGauss6dB;
				}
				else
				{
					// The stepped 3 dB value picks a table position, and the same position is read
					// from the matching filter-bandwidth table, so these tables must be
					// index-aligned.
					int index = GetIndexOfRbwTable(m_rbw3dBTable, currentValue);
					newRBW = m_rbw6dBTable[index];
				}
				return newRBW;
			}
			if (((BriroDor.GPSA.RbwFilterBw)prefBandwidth.Value) == BriroDor.GPSA.RbwFilterBw.Noise)
			{
				if (currentValue > m_MaxGauss3dB)
				{
					newRBW = m_MaxGaussNoise;
				}
				else if(currentValue < m_MinGauss3dB)
				{
					newRBW = m_MinGaussNoise;
				}
				else
				{
					int index = GetIndexOfRbwTable(m_rbw3dBTable, currentValue);
					newRBW = m_rbwNoiseTable[index];
				}
				return newRBW;		
			}
			if (((BriroDor.GPSA.RbwFilterBw)prefBandwidth.Value) == BriroDor.GPSA.RbwFilterBw.FastPulse)
			{
				if (currentValue > m_MaxGauss3dB)
				{
					newRBW = m_MaxGaussImpulse;
				}
				else if(currentValue < m_MinGauss3dB)
				{
					newRBW = m_MinGaussImpulse;
				}
				else
				{
					int index = GetIndexOfRbwTable(m_rbw3dBTable, currentValue);
					newRBW = m_rbwImpulseTable[index];
				}
				return newRBW;
			}		
			// With no specific filter-bandwidth choice the stepped 3 dB value is used directly,
			// only clamped to the Gaussian range.
			if (currentValue > m_MaxGauss3dB)
			{
				newRBW = m_MaxGauss6dB;
			}
			else if(currentValue < m_MinGauss3dB)
			{
				newRBW = m_MinGauss6dB;
			}
			else
			{
				newRBW = currentValue;
			}
			return newRBW;
		}
		#endregion

	}
	#endregion

	#region Steps RBW RPG
	public class RbwRpgProvider : INumericSequenceProvider, INumericStepProvider
	{
        // The current state
		private IDataDictionary m_data;

        // The database of legal values
        private System.Collections.Hashtable m_platformDatabase = null;

        private IEnumParameter m_resBwType = null;

        /// <summary>
        /// Simple constructor
        /// </summary>
		public RbwRpgProvider(IDataDictionary data)
		{
			this.m_data = data;
		}

        /// <summary>
        /// Entry point for RbwRpg provider.
        /// </summary>
        public double GetNextValue(double currentValue, int numTicks)
        {
            // get the database for the values
			if (m_platformDatabase == null)
			{
                m_platformDatabase = m_data["PlatformDatabase"] as System.Collections.Hashtable;

                if (m_platformDatabase == null)
                {
                    return currentValue;
                }
			}
            // Get the shape param for GPSA (not filter type)
            // If shape is flattop, we need to grab a different database
			if (m_resBwType == null)
			{
				m_resBwType = m_data["Resolution Bandwidth Shape"] as IEnumParameter;

				if (m_resBwType == null)
				{
					return currentValue;
				}
			}

            // This is the main behavior, will be modified by flattop below
			double[] table = (double[])m_platformDatabase["RbwSetTenPercent"];

			if (((FilterType)m_resBwType.Value) == FilterType.Flattop)
			{
				table = (double[])m_platformDatabase["RbwFlattopTable"];
			}

            // This figures out the current position in the step array
            int tableIndex = 0;
			// The table is ascending; a value not in the table lands on the next entry above it,
			// or on the last entry.
			while (tableIndex < table.Length - 1 && currentValue > table[tableIndex])
			{
				tableIndex++;
			}

            // Figure out the new index into the table
            int newPos = tableIndex + numTicks;
            if (numTicks >= 0)
            {
                // Cant shoot over the end of the step array
                // Return the value
                if (newPos >= table.Length)
                {
                    newPos = table.Length - 1;                  
                }
            }
            else
            {
                // Cant go below 0 of the step array
                if (newPos < 0)
                {
                    newPos = 0;
                }
            }

            // Return the value which is at that array position.
			return table[newPos];
        }
    }
	#endregion

	#region RbwEntryQuantizer

    /// <summary>
    /// Simple quantizer for rbw
    /// </summary>
    public class RbwEntryQuantizer: INumericQuantizationProvider
    {
        /// <summary>
        /// Storage of the legal stepping values from the platform database
        /// </summary>
        private static ExplicitSequenceProvider s_steps;

        /// <summary>
        /// simple constructor, reads the platform database into our static array
        /// </summary>
        /// <param name="data"></param>
		public RbwEntryQuantizer(IDataDictionary data)
		{
            // The legal values are loaded once per process and shared; later instances return
            // immediately and ignore their data.
            lock (typeof(RbwEntryQuantizer))
            {
                if (s_steps != null)
                {
                    return;
                }

                System.Collections.Hashtable gpsadb = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                
                double[] steps = (double[])gpsadb["RbwSetTenPercent"];

                s_steps = new ExplicitSequenceProvider(new ExplicitSequence(steps));
            }

		}

        /// <summary>
        /// Simple method to adjust the value to be in the databse.
        /// </summary>
        public double AdjustValue(double currentValue)
        {
            return s_steps.AdjustValue(currentValue);
        }
	}
	#endregion

	#region Steps VBW
	public class VbwStepProvider: INumericSequenceProvider, INumericStepProvider
	{
		private IDataDictionary m_state;

		public VbwStepProvider(IDataDictionary state)
		{
			this.m_state = state;
		}

		private double GetNextValueUp(double currentValue)
		{
			double[] table = new double[]{1, 3, 10, 30, 100, 300, 1000, 3000, 10000, 30000, 100000, 300000, 1000000, 3000000, 50000000};
			int ii=0;
			// Finds the first entry strictly above the value; values at or above the last entry
			// stay on the last entry.
			while (ii < table.Length && currentValue >= table[ii])
			{
				ii++;
			}
			if (ii == table.Length)
			{
				ii--;
			}

			return table[ii];
		}

		private double GetNextValueDown(double currentValue)
		{
			double[] table = new double[]{50000000, 3000000, 1000000, 300000, 100000, 30000, 10000, 3000, 1000, 300, 100, 30, 10, 3, 1};
			int ii=0;
			while (ii < table.Length && currentValue <= table[ii])
			{
				ii++;
			}
			if (ii == table.Length)
			{
				ii--;
			}
			return table[ii];
		}

        public double GetNextValue(double currentValue, int stepCount)
        {
            if (stepCount < 0)
            {
                for (int ii = 0; ii < -1 * stepCount; ii++)
                {
                    currentValue = GetNextValueDown(currentValue);
                }
            }
            else if (stepCount > 0)
            {
                for (int ii = 0; ii < stepCount; ii++)
                {
                    currentValue = GetNextValueUp(currentValue);
                }                
            }

            return currentValue;
        }
	}
	#endregion

	#region Steps VBW RPG
	public class VbwRpgProvider : INumericSequenceProvider, INumericStepProvider
	{
		private IDataDictionary m_parms;
		private System.Collections.Hashtable m_gpsadb;

		public VbwRpgProvider(IDataDictionary state)
		{
			this.m_parms = state;
			this.m_gpsadb = state.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
		}

		public double GetNextValue(double curVal, int numTicks)
		{
			IFrequencyParameter vbw = m_parms["Video Bandwidth"] as IFrequencyParameter;

			double[] setVbw = (double[]) m_gpsadb["VbwSetRpgTenPercent"];

			int ixExactVbw = 0;
			// The current value must exactly match an entry of the set; otherwise the search runs
			// past the array.
			while (curVal != setVbw[ixExactVbw])
				ixExactVbw++;

			double epsilon = setVbw[ixExactVbw];
			double newVBW =0;
			for (int ii = 0; ii < Math.Abs(numTicks); ii++)
			{
				if (numTicks < 0)
				{
					// Stepping down from position one or zero jumps to the first entry.
					if (ixExactVbw > 1)
					{
						newVBW = setVbw[--ixExactVbw];
					}
					else
					{
						newVBW = setVbw[0];
					}
				}
				else
				{
					if ( ixExactVbw < setVbw.Length-1)
					{
						newVBW = setVbw[++ixExactVbw];
					}
					else
					{
						// At the top of the set a further step up keeps the incoming value.
						newVBW = curVal;
					}
				}
			}
			return newVBW;
		}
	}
	#endregion

	#region VbwEntryQuantizer
	public class VbwEntryQuantizer : INumericQuantizationProvider
	{
		  private static ExplicitSequenceProvider s_steps;

		  public VbwEntryQuantizer(IDataDictionary data)
		  {
				lock (typeof(VbwEntryQuantizer))
				{
					 if (s_steps != null)
					 {
						  return;
					 }

					 System.Collections.Hashtable gpsadb = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
					 double[] steps = (double[])gpsadb["VbwSetRpgTenPercent"];

					 s_steps = new ExplicitSequenceProvider(new ExplicitSequence(steps));
				}

		  }

		  public double AdjustValue(double currentValue)
		  {
				return s_steps.AdjustValue(currentValue);
		  }
	}
	#endregion

	#region RefValueRpgProvider
    /// <summary>
    /// Generic use of step provider for RPG for number changing
    /// </summary>
    public class RefValueRpgProvider : INumericStepProvider
    {
        private string m_scaleDivKey;
        private IRelativeAmplitudeParameter m_scaleDiv = null;
        private IDataDictionary m_data;

        public RefValueRpgProvider(IDataDictionary data, string scaleDivKey)
        {
            m_data = data;
            m_scaleDivKey = scaleDivKey;
        }

        /// <summary>
        /// Returns a modified vlaue by dividing by 10 the scaleDiv
        /// Makes sure not less than 0.1 though.
        /// </summary>
        public double GetNextValue(double curVal, int numTicks)
        {
            if (m_scaleDiv == null)
            {
                m_scaleDiv = m_data[m_scaleDivKey] as IRelativeAmplitudeParameter;
                if (m_scaleDiv == null)
                {
                    return curVal;
                }
            }

            // Each tick moves the reference by a tenth of the scale per division, never less than
            // 0.1, e.g. 10 per division gives steps of 1.
            double stepVal = m_scaleDiv.Value / 10;
            if (stepVal < 0.1)
            {
                stepVal = 0.1;
            }

            return curVal + (numTicks*stepVal);
        }
    }
	#endregion

	#region RefValueStepProvider
    /// <summary>
    /// Generic use of step provider changing number directly
    /// </summary>
    public class RefValueStepProvider : INumericStepProvider
    {
		private string m_scaleDivKey;
		private IParameter m_scaleDiv = null;
        private IDataDictionary m_data;

        public RefValueStepProvider(IDataDictionary data, string scaleDivKey)
        {
            m_data = data;
            m_scaleDivKey = scaleDivKey;
        }

        public double GetNextValue(double curVal, int stepCount)
		{
			if (m_scaleDiv == null)
			{
				m_scaleDiv = m_data[m_scaleDivKey] as IParameter;
				if (m_scaleDiv == null)
				{
					return curVal;
				}
			}

			// A step count of any size moves by exactly one scale division; zero counts as a step
			// up.
			if (stepCount < 0)
				return curVal - (double)m_scaleDiv.Value;

			return curVal + (double)m_scaleDiv.Value;
		}
	}
	#endregion
}

/*
 * Supplies the increment rules used when spurious emission frequency, RBW and VBW values are
 * stepped, each class turning a current value and a signed count into the next value through
 * GetNextValue. The Rpg classes scale the move by the count: the frequency classes multiply an
 * increment derived from the span, and the RBW and VBW classes move that many entries along a
 * table read from the data dictionary's "PlatformDatabase" hashtable. The Step classes make at
 * most one move in the direction of the count, using either a step derived from the span or fixed
 * ascending and descending tables. The RBW classes also read their range's filter type from the
 * range filter-type array and cache it after the first successful lookup.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Utils;

namespace BriroDor.Measurements.SpuriousEmission
{
	[DesignerCategory("")]
	public class StartStopFrequencyRpgProvider : INumericSequenceProvider
	{
		/// <summary>
		/// Kept as parameter references, so every call reads the current start and stop values.
		/// </summary>
		protected Keysight.SA.Data.IFrequencyParameter m_startFrequency;
		protected Keysight.SA.Data.IFrequencyParameter m_stopFrequency;

		public StartStopFrequencyRpgProvider(
			Keysight.SA.Data.IFrequencyParameter start, 
			Keysight.SA.Data.IFrequencyParameter stop
			)
		{
			m_startFrequency = start;
			m_stopFrequency = stop;
		}

		/// <summary>
		/// The increment per count is one two-hundredth of stop minus start, with a floor of 10
		/// kHz; for example start 1 GHz and stop 3 GHz give 10 MHz, so 3 counts add 30 MHz and -2
		/// counts subtract 20 MHz.
		/// </summary>
		public virtual double GetNextValue(double  curVal, int stepCount)
		{
			// Get the span
			double span = (m_stopFrequency.Value - m_startFrequency.Value) / 200;

			// The floor also applies when stop is below start, because the negative quotient is
			// under 10 kHz.
			if (span < 10000.0)
			{
				span = 10000.0;
			}

			return curVal + (span * stepCount);
		}
	}

	[DesignerCategory("")]
	public class CenterFreqAndSpanStepProvider : INumericSequenceProvider
	{
		protected Keysight.SA.Data.IFrequencyParameter _span;

		public CenterFreqAndSpanStepProvider(
			Keysight.SA.Data.IFrequencyParameter span)
		{
			_span = span;
		}
		
		/// <summary>
		/// Moves by one tenth of the current span, at least 50 kHz, and ignores how large stepCount
		/// is; for example a 2 MHz span moves 200 kHz, and a 100 kHz span gives 10 kHz, which is
		/// raised to 50 kHz.
		/// </summary>
		public virtual double GetNextValue(double curVal, int stepCount)
		{
			double step = _span.Value/10;

			if (step < 50000.0) //in hardware min step size is 50 000
			{
				step = 50000.0;
			}

			// Only negative counts move down; a zero count falls to the else branch and moves up
			// one step.
			if (stepCount < (Int32)0)
			{
				curVal = curVal - step;
			}
			else
			{
				curVal = curVal + step;
			}
			return curVal;
		}
	}

	[DesignerCategory("")]
	public class CenterFreqAndSpanRpgProvider : INumericSequenceProvider
	{
		protected Keysight.SA.Data.IFrequencyParameter _span;

		public CenterFreqAndSpanRpgProvider(
			Keysight.SA.Data.IFrequencyParameter span)
		{
			_span = span;
		}

		/// <summary>
		/// Uses the same per-count rule as StartStopFrequencyRpgProvider but takes the span
		/// parameter alone; a 100 MHz span gives 500 kHz per count, so -2 counts subtract 1 MHz.
		/// </summary>
		public virtual double GetNextValue(double curVal, int stepCount)
		{
			// Get the span
			double newSpan = _span.Value / 200;

			if (newSpan < 10000.0)
			{
				newSpan = 10000.0;
			}

			return curVal + (newSpan * stepCount);
		}
	}

	[DesignerCategory("")]
	public class RbwStepProvider : INumericSequenceProvider
	{
		/// <summary>
		/// m_index selects this provider's element in the range filter-type array, and m_filterType
		/// caches that element after the first successful lookup.
		/// </summary>
		int m_index;
		IDataDictionary m_data;
		Keysight.SA.Data.IEnumParameter m_filterType;

		public RbwStepProvider(int index, IDataDictionary data)
		{
			m_index = index;
			m_data = data;
		}

		/// <summary>
		/// Steps one table entry in the direction of stepCount and then limits the result by filter
		/// type; a zero count leaves the value unchanged apart from that limit.
		/// </summary>
		public double GetNextValue(double currentValue, int stepCount)
		{
			// Until the filter type is found, each call retries the lookup and returns the value
			// unchanged if the lookup fails.
			if(m_filterType == null)
			{
				Keysight.SA.Data.IEnumParameterArray filterTypeArrayDataObject = FilterTypeArrayDataObject;
				if(filterTypeArrayDataObject == null)
				{
					return currentValue;
				}
				m_filterType = filterTypeArrayDataObject[m_index];
				if(m_filterType == null)
				{
					return currentValue;
				}
			}
			if (stepCount < 0)
			{
				currentValue = GetNextValueDown(currentValue);
			}
			else if (stepCount > 0)
			{
				currentValue = GetNextValueUp(currentValue);
			}

			// SEGMENT caps the result at 8 MHz and FFT raises it to at least 3 Hz; any other type
			// trips a debug assertion and returns the stepped value with no limit applied.
			if ((BriroDor.MAC.PhysicsEnums.RBWType)(m_filterType.Value) == BriroDor.MAC.PhysicsEnums.RBWType.SEGMENT)
			{
				if (currentValue > 8000000.0)
				{
					currentValue = 8000000.0;
				}
			}
			else if((BriroDor.MAC.PhysicsEnums.RBWType)(m_filterType.Value) == BriroDor.MAC.PhysicsEnums.RBWType.FFT)
			{
				if (currentValue < 3.0)
				{
					currentValue = 3.0;
				}
			}
			else
			{
				AssertUtil.DebugAssert("RbwStepProvider::GetNextValue", false, "Unknown filter type", "Unsupported filter type: "+((BriroDor.MAC.PhysicsEnums.RBWType)(m_filterType.Value)).ToString());
			}

			return currentValue;
		}

		/// <summary>
		/// Returns the first entry strictly above the current value, or the top entry when there is
		/// none; for example 300 gives 1000, 450 gives 1000 and 9 MHz gives 8 MHz.
		/// </summary>
		private double GetNextValueUp(double currentValue)
		{
			int i = 0;

			while (i < m_upTable.Length && currentValue >= m_upTable[i])
			{
				i++;
			}

			if (i == m_upTable.Length)
			{
				i--;
			}

			return m_upTable[i];
		}

		/// <summary>
		/// Returns the first entry strictly below the current value, or the bottom entry when there
		/// is none; for example 300 gives 100, 450 gives 300 and 0.5 gives 1.
		/// </summary>
		private double GetNextValueDown(double currentValue)
		{
			int i = 0;

			while (i < m_downTable.Length && currentValue <= m_downTable[i])
			{
				i++;
			}

			if (i == m_downTable.Length)
			{
				i--;
			}

			return m_downTable[i];
		}

		/// <summary>
		/// Looks up the range filter-type array by key; the result is null, with a debug assertion,
		/// when the entry is missing or is not an enum parameter array.
		/// </summary>
		private Keysight.SA.Data.IEnumParameterArray FilterTypeArrayDataObject
		{
			get
			{
				Keysight.SA.Data.IEnumParameterArray enumParameter = m_data.SafeGet(SpuriousEmissionNameStrings.RangeFilterTypeArray) as Keysight.SA.Data.IEnumParameterArray;
				AssertUtil.DebugAssert("RbwStepProvider::FilterTypeArrayDataObject", enumParameter != null, "Couldn't get DataObject: SpuriousEmissionNameStrings.RangeFilterTypeArray", "");
				return enumParameter;
			}
		}

		/// <summary>
		/// These are the ascending steps searched by GetNextValueUp, and m_downTable holds the same
		/// values in descending order for GetNextValueDown.
		/// </summary>
		static private readonly double[] m_upTable = { 1.0
													 , 3.0
													 , 10.0
													 , 30.0
													 , 100.0
													 , 300.0
													 , 1000.0
													 , 3000.0
													 , 10000.0
													 , 30000.0
													 , 100000.0
													 , 300000.0
													 , 1000000.0
													 , 3000000.0
													 , 8000000.0
													 };
		static private readonly double[] m_downTable = { 8000000.0
													   , 3000000.0
													   , 1000000.0
													   , 300000.0
													   , 100000.0
													   , 30000.0
													   , 10000.0
													   , 3000.0
													   , 1000.0
													   , 300.0
													   , 100.0
													   , 30.0
													   , 10.0
													   , 3.0
													   , 1.0
													   };
	}

	[DesignerCategory("")]
	public class RbwRpgProvider : INumericSequenceProvider
	{
		int m_index;
		IDataDictionary m_data;
		Hashtable m_platformDatabase;
		Keysight.SA.Data.IEnumParameter m_filterType;

		public RbwRpgProvider(int index, IDataDictionary data)
		{
			m_index = index;
			m_data = data;
		}

		/// <summary>
		/// Moves numTicks entries along an RBW table chosen by filter type, stopping at the ends of
		/// the table.
		/// </summary>
		public double GetNextValue(double currentValue, int numTicks)
		{
			// HACK:  get around possibility that state factory is still calling this stuff
			// during validation after the apply.
			if (m_platformDatabase == null)
			{
				// The database is cached after the first successful fetch; while it is missing,
				// each call returns the value unchanged and tries again on the next call.
				m_platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
				AssertUtil.DebugAssert("RbwRpgProvider::GetNextValue", m_platformDatabase != null,  "Couldn't get PlatformDatabase", "");
				if (m_platformDatabase == null)
				{
					return currentValue;
				}
			}

			if(m_filterType == null)
			{
				Keysight.SA.Data.IEnumParameterArray filterTypeArrayDataObject = FilterTypeArrayDataObject;
                if(filterTypeArrayDataObject == null)
                {
                    return currentValue;
                }
				m_filterType = filterTypeArrayDataObject[m_index];
                if(m_filterType == null)
                {
                    return currentValue;
                }
			}

			// FFT filters use the "RbwFlattopTable" entry, and every other filter type uses
			// "RbwSetTenPercent".
			double [] rbwTable = (double [])m_platformDatabase["RbwSetTenPercent"];
			if ((BriroDor.MAC.PhysicsEnums.RBWType)(m_filterType.Value) == BriroDor.MAC.PhysicsEnums.RBWType.FFT)
			{
				rbwTable = (double [])m_platformDatabase["RbwFlattopTable"];
			}

			// Find the current RBW in the table
			Int32 i = 0;
			// The table is ascending; a value not in the table lands on the next entry above it,
			// or on the last entry.
			while (i < rbwTable.Length - 1 && currentValue > rbwTable[i])
			{
				i++;
			}
			// Increment/decrement as needed
			Int32 sum = i + numTicks;
			// The target index is clamped to the table; for example index 4 with +3 ticks in a
			// 10-entry table gives 7, with +8 ticks gives 9, and with -6 ticks gives 0.
			if (numTicks >= 0)
			{
				if (sum >= rbwTable.Length)
				{
					sum = rbwTable.Length - 1;
				}
			}
			else
			{
				if (sum < 0)
				{
					sum = 0;
				}
			}

			return rbwTable[sum];
		}

		private Keysight.SA.Data.IEnumParameterArray FilterTypeArrayDataObject
		{
			get
			{
				Keysight.SA.Data.IEnumParameterArray enumParameter = m_data.SafeGet(SpuriousEmissionNameStrings.RangeFilterTypeArray) as Keysight.SA.Data.IEnumParameterArray;
				AssertUtil.DebugAssert("RbwRpgProvider::FilterTypeArrayDataObject", enumParameter != null, "Couldn't get DataObject: SpuriousEmissionNameStrings.RangeFilterTypeArray", "");
				return enumParameter;
			}
		}
	}

	[DesignerCategory("")]
	public class VbwStepProvider : INumericSequenceProvider
	{
		/// <summary>
		/// These are the descending and ascending VBW steps from 50 MHz down to 1 Hz, searched by
		/// GetNextValueDown and GetNextValueUp.
		/// </summary>
		static private readonly double [] m_downTable = { 50e6
													   , 30e6
													   , 10e6
													   , 3e6
													   , 1e6
													   , 300e3
													   , 100e3
													   , 30e3
													   , 10e3
													   , 3e3
													   , 1e3
													   , 300.0
													   , 100.0
													   , 30.0
													   , 10.0
													   , 3.0
													   , 1.0
													   };

		static private readonly double [] m_upTable = { 1.0
													, 3.0
													, 10.0
													, 30.0
													, 100.0
													, 300.0
													, 1e3
													, 3e3
													, 10e3
													, 30e3
													, 100e3
													, 300e3
													, 1e6
													, 3e6
													, 10e6
													, 30e6
													, 50e6
													};

		public VbwStepProvider()
		{

		}

		/// <summary>
		/// Makes one table move in the direction of stepCount and applies no other limit; a zero
		/// count returns the value unchanged.
		/// </summary>
		public double GetNextValue(double currentValue, int stepCount)
		{
			if (stepCount < 0)
			{
				currentValue = GetNextValueDown(currentValue);
			}
			else if (stepCount > 0)
			{
				currentValue = GetNextValueUp(currentValue);
			}
			return currentValue;
		}

		/// <summary>
		/// Returns the first entry strictly below the current value, or 1 Hz when there is none;
		/// for example 5 kHz gives 3 kHz and 3 kHz gives 1 kHz.
		/// </summary>
		private double GetNextValueDown(double currentValue)
		{
			int i = 0;

			while (i < m_downTable.Length && currentValue <= m_downTable[i])
			{
				i++;
			}

			if (i == m_downTable.Length)
			{
				i--;
			}

			return m_downTable[i];
		}

		/// <summary>
		/// Returns the first entry strictly above the current value, or 50 MHz when there is none;
		/// for example 3 kHz gives 10 kHz and 40 MHz gives 50 MHz.
		/// </summary>
		private double GetNextValueUp(double currentValue)
		{
			int i = 0;

			while (i < m_upTable.Length && currentValue >= m_upTable[i])
			{
				i++;
			}

			if (i == m_upTable.Length)
			{
				i--;
			}

			return m_upTable[i];
		}
	}

	[DesignerCategory("")]
	public class VbwRpgProvider : INumericSequenceProvider
	{
		IDataDictionary m_data;
		Hashtable m_platformDatabase;

		public VbwRpgProvider(IDataDictionary data)
		{
			m_data = data;
		}

		/// <summary>
		/// Follows the same table walk as RbwRpgProvider but always uses the "VbwSetRpgTenPercent"
		/// table from the platform database, with no filter-type lookup.
		/// </summary>
		public double GetNextValue(double currentValue, int stepCount)
		{
			// HACK:  get around possibility that state factory is still calling this stuff
			// during validation after the apply.
			if (m_platformDatabase == null)
			{
				// The database is cached once found; when the entry is missing, the value is
				// returned unchanged and the fetch is retried on the next call.
				m_platformDatabase = m_data.SafeGet<Hashtable>("PlatformDatabase");
				AssertUtil.DebugAssert("VbwRpgProvider::GetNextValue", m_platformDatabase != null,  "Couldn't get PlatformDatabase", "");
				if (m_platformDatabase == null)
				{
					return currentValue;
				}
			}

			double [] vbwTable = (double [])m_platformDatabase["VbwSetRpgTenPercent"];

			// Find the current VBW in the table
			Int32 i = 0;
			// The table is ascending; a value not in the table lands on the next entry above it,
			// or on the last entry.
			while (i < vbwTable.Length - 1 && currentValue > vbwTable[i])
			{
				i++;
			}
			// Increment/decrement as needed
			Int32 sum = i + stepCount;
			// The index is clamped to the ends of the table, so large counts stop at the smallest
			// or largest VBW.
			if (stepCount >= 0)
			{
				if (sum >= vbwTable.Length)
				{
					sum = vbwTable.Length - 1;
				}
			}
			else
			{
				if (sum < 0)
				{
					sum = 0;
				}
			}
			return vbwTable[sum];
		}
	}
}

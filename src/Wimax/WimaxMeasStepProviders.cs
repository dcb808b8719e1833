using System;
using Agilent.Physics;

namespace BriroDor.Measurements.Wimax
{
	/// <summary>
	/// Used by subcarrier offset Step keys.  Skips the value 0
	/// </summary>
	public class SubCarrierStepProvider : BriroDor.Measurements.VSA.VsaStepBase
	{
		public SubCarrierStepProvider() {}

		/// <summary>
		/// Moves by stepCount but never lands on 0. From -1 with a step of +1 the sum is 0, so it
		/// is nudged on to 1; from 1 with -1 it goes to -1.
		/// </summary>
		public override double GetNextValue(double curVal, int stepCount)
		{
			// always increment by at least one to step past 0
			curVal+=stepCount;
			if(curVal == 0)
			{
				// Pushes one further in the direction of travel so 0 is skipped over and never
				// returned.
				curVal+=(stepCount<0?-1:1);
			}
			return curVal;
		}
	}

	/// <summary>
	/// Step provider based on a double table.  units in the table should match those of the parameter,
	/// and there are options for an epsilon value to use when matching parameter values to table values
	/// </summary>
	public class TableStepProvider : VSA.VsaStepBase
	{
		private double[] _table;
		private double _epsilon;

		public TableStepProvider(double[] table)
		{
			_table = table;
		}

		public TableStepProvider(double[] table, double epsilon) : this(table)
		{
			_epsilon = epsilon;
		}

		/// <summary>
		/// Finds the table entry within _epsilon of curVal and moves stepCount entries, clamped to
		/// the ends. With the table {1,2,5}, curVal 2 and a step of +5 the result is 5. A value
		/// with no match gives index = Length, so an upward step returns the last entry.
		/// </summary>
		public override double GetNextValue(double curVal, int stepCount)
		{
			int index = 0;
			for ( ; index < _table.Length; index++)
			{
				if (Math.Abs(_table[index] - curVal) <= _epsilon)
				{
					break;
				}
			}

			// Summed as long before clamping; an empty table would make the clamp yield -1 and
			// fail on indexing.
			long newIndex = checked(index + stepCount);
			newIndex = Math.Min(newIndex, _table.Length - 1);
			newIndex = Math.Max(newIndex, 0);

			return _table[newIndex];

		}
	}
}

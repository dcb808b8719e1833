using System;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// YAutoScaling class.
	/// </summary>
	/// <date>7/24/2014</date>
	public class YAutoScalingUtilities
	{
		private static readonly double[] PossibleYScaleDivs = new[] { 1d, 1.5, 2, 3, 5, 7.5 };

		/// <summary>
		/// Calculate the Y Scale Reference value according to y scale division and reference position
		/// </summary>
		/// <param name="scaleDiv">y scale division value</param>
		/// <param name="yScaleRefPos">y scale refrence position </param>
		/// <date>7/24/2014</date>
		public static double CalculateRefValue( double scaleDiv, IEnumParameter yScaleRefPos )
		{
			// The screen has 10 divisions. Reference positions are counted as 10 minus the enum
			// value, so the default position fixes where the zero line falls. For example, with a
			// default enum of 5 and a division of 2, the top line is -10 and the bottom line is
			// +10.
			int topScaleDivRefVal	= 10 - ( int ) yScaleRefPos.DefaultValue;
			int refPosVal			= 10 - ( int ) yScaleRefPos.Value;
			double topRefValLine	= -topScaleDivRefVal * scaleDiv;
			double bottomRefValLine	= ( 10 - topScaleDivRefVal ) * scaleDiv;
			// This interpolates between the top and bottom values by the current position. For
			// example, with a current enum of 10, refPosVal is 0 and the result is the top line
			// value.
			double calcRefValue		= ( topRefValLine * (10-refPosVal) + bottomRefValLine * refPosVal ) / 10.0;

			return calcRefValue;
		}

		/// <summary>
		/// Calculate the range based on the given y scale reference position
		/// </summary>
		/// <param name="traceVec">current trace vector</param>
		/// <param name="refPos">Y scale reference position. top or bottom </param>
		/// <returns></returns>
		/// <date>7/24/2014</date>
		public static double CalculateRange( SAListValue<float> traceVec, IEnumParameter refPos )
		{
			// Seeded with element 0, so an empty vector throws. If every point is NaN or invalid,
			// the seed value is returned as is.
			double minValue = traceVec[0];
			double maxValue = traceVec[0];
			bool validFound = false;

			for( int i = 0; i < traceVec.Length; i++ )
			{
				if( !float.IsNaN( traceVec[i] ) && traceVec[i] != Constants.INVALID_RESULT_VALUE )
				{
					if( !validFound || traceVec[i] > maxValue )
						maxValue = traceVec[i];

					if( !validFound || traceVec[i] < minValue )
						minValue = traceVec[i];

					validFound = true;
				}
			}

			double topValue = maxValue;

			// Only the peak magnitude matters. A trace from -8 to 3 gives a range of 8.
			if( Math.Abs( minValue ) > Math.Abs( maxValue ) )
				maxValue = Math.Abs( minValue );
			else
				maxValue = Math.Abs( maxValue );

			// With a top reference the full span shows the magnitude. At any other position the
			// span is doubled so negative values fit as well. For example, 8 becomes 16.
			if( refPos.Value.Equals( YRefPosition.Top ) )
				topValue = maxValue;
			else
				topValue = maxValue * 2;

			return topValue;
		}

		/// <summary>
		/// Calculate the y scale division according to the current range value
		/// </summary>
		/// <param name="range">A given range</param>
		/// <returns></returns>
		/// <date>7/24/2014</date>
		public static double CalculateScaleDiv( double range )
		{
			bool divFound		= false;
			double scaleDiv		= 1;
			double scaleFactor	= 0.1;

			// This tries mantissas 1, 1.5, 2, 3, 5 and 7.5 at decades starting at 0.1 and takes
			// the first one whose 10 divisions cover the range. For example, a range of 16 gives 2
			// per division, since 1.5 × 10 = 15 falls short.
			while( !divFound && scaleDiv <= 100000000000.0 )
			{
				for( int j = 0; !divFound && j < PossibleYScaleDivs.Length; j++ )
				{
					scaleDiv = PossibleYScaleDivs[j] * scaleFactor;

					// Zero or negative ranges match the first candidate, 0.1. Past the upper limit
					// the last candidate tried is returned.
					if( range <= ( scaleDiv * 10 ) )
						divFound = true;
				}

				scaleFactor *= 10;
			}

			return scaleDiv;
		}
		
		/// <summary>
		/// Checks whether the range lies outside the span covered by the current
		/// y scale division.
		/// </summary>
		/// <param name="range">current range value</param>
		/// <param name="yScaleDiv">retrieve scale division value</param>
		/// <returns></returns>
		/// <date>7/24/2014</date>
		public static bool CheckIfAdjustNeeded( double range, IDoubleParameter yScaleDiv )
		{
			// Adjustment is needed when the trace overflows 10 divisions or fills fewer than 5, so
			// it does not rescale on every small change.
			bool isHigh		= range > ( yScaleDiv.Value * 10 );
			bool isLow		= range < ( yScaleDiv.Value * 5 );
			bool adjustNeeded = isHigh | isLow;

			return adjustNeeded;
		}
	}
}

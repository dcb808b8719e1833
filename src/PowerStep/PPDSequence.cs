/*
 * Steps a value up or down through a table of 1 to 10 mantissas that repeats in every decade, for
 * example 1, 2, 5, 10, 20, 50. The constructor fills three shared static tables, which NextVal
 * reads through the properties. An instance must therefore be created before the properties are
 * used, and each new construction replaces the lists.
 */
using System;
using System.Collections;

namespace BriroDor.Measurements.PowerStep
{
	internal class PPDSequence
	{
		private static ArrayList twoPointsPerDecade;
		private static ArrayList threePointsPerDecade;
		private static ArrayList sixPointsPerDecade;

		public PPDSequence()
		{
			twoPointsPerDecade = new ArrayList();
			double[] array1 = { 1.0, 3.0, 10.0 };
			foreach (double val in array1)
			{
				twoPointsPerDecade.Add(val);
			}

			threePointsPerDecade = new ArrayList();
			double[] array2 = { 1.0, 2.0, 5.0, 10.0 };
			foreach (double val in array2)
			{
				threePointsPerDecade.Add(val);
			}

			sixPointsPerDecade = new ArrayList();
			double[] array6 = { 1, 1.5, 2.0, 3.0, 5.0, 7.5, 10.0 };
			foreach (double val in array6)
			{
				sixPointsPerDecade.Add(val);
			}
		}

		public static ArrayList twoPPD
		{
			get { return twoPointsPerDecade; }
		}

		public static ArrayList threePPD
		{
			get { return threePointsPerDecade; }
		}

		public static ArrayList sixPPD
		{
			get { return sixPointsPerDecade; }
		}

		/// <summary>
		/// Scales val into a single decade, recording the factor in decprt, then picks the
		/// neighbouring table entry and scales it back. For 250 on threePPD the mantissa is 2.5 and
		/// decprt is 100, giving 500 up and 200 down.
		/// </summary>
		public static double NextVal(
			double val,
			double res,
			ArrayList sequence,
			StepDirection dir)
		{
			int MAX_PTR = sequence.Count - 1;
			double STEPSEQUENCE_MINVALUE = (double)sequence[0];

			double nxval = val;
			double decprt = 1.0;
			bool upward = (dir.Equals(StepDirection.StepUp)) ? true : false;

			// Zero has no decade, so stepping up returns res times the first table entry, while
			// stepping down stays at zero.
			if (val == 0)
			{
				decprt = res;
				if (upward)
				{
					nxval = (res * ((double)sequence[0]));
				}
				else
				{
					nxval = val;
				}

				return nxval;
			}

			if (val >= STEPSEQUENCE_MINVALUE)
			{
				while (val > (double)sequence[MAX_PTR])
				{
					val /= 10;
					decprt = (double)(decprt * 10);
				}
			}
			else
			{
				while (val < STEPSEQUENCE_MINVALUE)
				{
					val = (double)(val * 10);
					decprt /= 10;
				}

			}

			// Rounding lets a mantissa produced by repeated division by ten compare exactly equal
			// to a table entry.
			val = System.Math.Round(val, 3);

			// A boundary entry moves the step into the neighbouring decade. For example, 1 stepped
			// down on threePPD gives 0.1 times 5, which is 0.5, and 100 stepped up gives 10 times
			// 10 times 2, which is 200.
			if (val == (double)sequence[0])
			{
				if (upward)
				{
					nxval = (decprt * (double)sequence[1]);
				}
				else
				{
					nxval = ((decprt / 10) * (double)sequence[MAX_PTR - 1]);
				}
			}
			else if (val == (double)sequence[MAX_PTR])
			{
				if (upward)
				{
					nxval = (decprt * 10 * (double)sequence[1]);
				}
				else

					nxval = (decprt * (double)sequence[MAX_PTR - 1]);
			}
			else if (upward)
			{
				int ptr;
				for (ptr = 0; (val >= (double)sequence[ptr]) && (ptr < sequence.Count); ptr++)
				{
				}

				nxval = decprt * (double)sequence[ptr];
			}
			else
			{
				int ptr;
				for (ptr = MAX_PTR; (val <= (double)sequence[ptr]) && (ptr < sequence.Count); ptr--)
				{
				}

				nxval = decprt * (double)sequence[ptr];
			}

			// Rounds to twelve fractional digits to remove binary artefacts left by the scaling.
			string nxvalStr = nxval.ToString("F12"); // Maximum single display precision
			nxval = Double.Parse(nxvalStr);
			return nxval;
		}   // NextVal
	}   // class PPDSequence
} // namespace BriroDor.Measurements.PowerStep

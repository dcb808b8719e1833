using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using System.Collections;
using System.Globalization;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Helper class for PPD step provider.
    /// This is much like the CommonPPDSequence object in GPSA
    /// </summary>
    public class CommonPPDSequence
    {
		// Private and static: The property accessers provide public access
		private static ArrayList twoPointsPerDecade;
		private static ArrayList threePointsPerDecade;
		private static ArrayList sixPointsPerDecade;

        /// <summary>
        /// Simple constructor, set up the three common arrays
        /// </summary>
        public CommonPPDSequence()
        {
			// Each instance rebuilds all three static lists, so constructing one resets every
			// sequence shared through the static properties.
			twoPointsPerDecade = new ArrayList();
			CreatePointsPerDecade(twoPointsPerDecade, new double []{1,3,10});

            threePointsPerDecade = new ArrayList();
            CreatePointsPerDecade(threePointsPerDecade, new double[] { 1, 2, 5, 10 });

            sixPointsPerDecade = new ArrayList();
            CreatePointsPerDecade(sixPointsPerDecade, new double []{1,1.5,2,3,5,7.5,10});
        }

        /// <summary>
        /// Helper to put values in the step arays
        /// </summary>
        private static void CreatePointsPerDecade(ArrayList list, double[] sequences)
        {
            foreach (double val in sequences) 
                list.Add(val);
        }

        /// <summary>
        /// Return a static singleton of two-number-per-decade values
        /// </summary>
        public static ArrayList twoPPD
        {
            get
            {
                if (twoPointsPerDecade ==null)
                {
                    twoPointsPerDecade= new ArrayList();
					CreatePointsPerDecade(twoPointsPerDecade, new double []{1,3,10});
                }
                return twoPointsPerDecade;
            }
        }

        /// <summary>
        /// Return a static singleton of three-number-per-decade values 
        /// </summary>
        public static ArrayList threePPD
        {
            get
            {
                if (threePointsPerDecade == null)
                {
                    threePointsPerDecade = new ArrayList();
                    CreatePointsPerDecade(threePointsPerDecade, new double[] { 1, 2, 5, 10 });
                }
                return threePointsPerDecade;
            }
        }

        /// <summary>
        /// Return a static singleton of six-number-per-decade values
        /// </summary>
        public static ArrayList sixPPD
        {
            get
            {
                if (sixPointsPerDecade == null)
                {
                    sixPointsPerDecade = new ArrayList();
                    CreatePointsPerDecade(sixPointsPerDecade, new double[] {1, 1.5, 2, 3, 5, 7.5, 10 });
                }
                return sixPointsPerDecade;
            }
        }

        /// <summary>
        /// Steps the value along the sequence, allowing a step down from zero.
        /// </summary>
        public static double NextVal(double val, double res, ArrayList sequence, StepDirection dir)
        {
            return NextVal(val, res, sequence, dir, true);
        }

        /// <summary>
        /// Steps the value along the sequence with no matching tolerance.
        /// </summary>
        public static double NextVal(double val, double res, ArrayList sequence, StepDirection dir,
            bool canStepDownFromZero)
        {
            return NextVal(val, res, sequence, dir, canStepDownFromZero, 0.0);
        }

        /// <summary>
        /// Helper to get a value starting with val, then step up or down according to the values in
        /// the sequence array.
        /// </summary>
        /// <param name="val">Current value</param>
        /// <param name="res">Resolution used when stepping away from zero</param>
        /// <param name="sequence">Array of possible step up or down values </param>
        /// <param name="dir">Direction to step, up or down</param>
        /// <param name="canStepDownFromZero">Whether stepping down from zero gives a negative value</param>
        /// <param name="tolerance">Tolerance for snapping to a sequence value</param>
        /// <returns>The stepped value</returns>
        public static double NextVal(double val, double res, ArrayList sequence, StepDirection dir,
            bool canStepDownFromZero, double tolerance)
        {
            // The sequence must hold at least two entries, ascending, starting at the decade base
            // and ending at ten times it; the stepping below relies on that shape.
            int numIndex = sequence.Count - 1;
            double shiftVal = (double)sequence[0];

            for (int j = 1; j <= numIndex; j++)
            {
                shiftVal = (double)sequence[j];
            }

            const double ORIG_EXP = 1.0;
            double exp = ORIG_EXP;
            bool stepUp = (dir == StepDirection.StepUp);
            bool negative = (val < 0);
            double returnVal;

            // Zero has no decade, so the step away from it is the resolution times the first
            // entry, e.g. res 0.1 with {1,3,10} steps up to 0.1.
            if (val == 0)
            {
                exp = res;
                // Some PPD rpgs are not bi-derectional and hence limit to start from 0
                // If we hit 0, need to query if negative values are allowed to get started
                if (stepUp)
                {
                    returnVal = res * (double)sequence[0];
                } 
                else
                {
                    // When stepping below zero is not allowed, zero is returned unchanged, so the
                    // value stays pinned at zero.
                    if (canStepDownFromZero)
                    {
                        
                        returnVal = res * (double)sequence[0] * -1;
                    } 
                    else
                    {
                        returnVal = val;
                    }
                }				
                return(returnVal);
            }

            // more than this range and the value won't change,
            if ((res >= 1) && ((val == 1 && !stepUp) || (val == -1 && stepUp)))
            {
                return 0;
            }

            // The sign is recorded in negative above and reapplied through exp, so the search
            // below works only on the magnitude.
            val = Math.Abs(val);

            // Normalise the magnitude into the first decade and track the power of ten in exp,
            // e.g. 3000 with {1,3,10} becomes 3 with exp 1000.
            if (val >= (double)sequence[0])
            { 
                while (val > (double)sequence[numIndex])
                {
                    val = val / 10;
                    exp = exp * 10;
                }
            }
            else
            {
                while (val < (double)sequence[0])
                {
                    val = val * 10;
                    exp = exp / 10;
                }
            }

            // Rounding to three decimals absorbs drift from the repeated divide or multiply by
            // ten, so a value such as 2.9999999 is treated as 3.
            val = Math.Round(val, 3);
            // Make sure that if this an exact match to one of the possible values, 
            // it's reset to that value
            foreach (double thisPPD in sequence)
            {
                // With zero tolerance this test can never succeed, so only an exact match after
                // rounding counts as a sequence value.
                if ((val > thisPPD - tolerance) &&
                    (val < thisPPD + tolerance)) 
                    val = thisPPD;
            }
            if (negative)
            {
                exp *= -1;
            }

            // The first and last entries are the same point in adjacent decades, so stepping past
            // either crosses into the next or previous decade.
            if (val == (double)sequence[0])
            {
                // For negative values a step down moves the magnitude up, so the direction is
                // inverted before choosing an entry.
                if ((stepUp && !negative) || (!stepUp && negative))
                {
                    returnVal = exp * (double)sequence[1];
                }
                else
                {
                    // From the bottom of the decade, stepping down lands on the second-to-last
                    // entry of the decade below, e.g. 1 with {1,3,10} goes to 0.3.
                    returnVal = exp / 10 * (double)sequence[numIndex - 1];
                }
            }
            else if (val == (double)sequence[numIndex])
            {
                if ((stepUp && !negative) || (!stepUp && negative))
                {
                    // From the top of the decade, stepping up lands on the second entry of the
                    // decade above, e.g. 10 with {1,3,10} goes to 30.
                    returnVal = exp * 10 * (double)sequence[1];
                }
                else
                {
                    returnVal = exp * (double)sequence[numIndex - 1];
                }
            }
            else
            {
                if ((stepUp && !negative) || (!stepUp && negative))
                {
                    int i;
                    // Finds the first entry greater than the value; a value between entries moves
                    // to the next larger one, e.g. 4 with {1,3,10} goes to 10.
                    for (i = 0; ((val >= (double)sequence[i]) && (i < sequence.Count)); i++)
                    {
                        ;
                    }
                    returnVal = exp * (double)sequence[i];
                }
                else
                {
                    int i;
                    // Finds the last entry smaller than the value, e.g. 4 with {1,3,10} goes to 3.
                    for (i = numIndex; ((val <= (double)sequence[i]) && (i < sequence.Count)); i--)
                    {
                        ;
                    }
                    returnVal = exp * (double)sequence[i];
                }
            }

            // round the value to eliminates floating-point errors with a span of 0
            string quickRound = returnVal.ToString("F12", CultureInfo.InvariantCulture);
            // Formatting with twelve decimals and parsing back removes binary noise from the exp
            // scaling, e.g. 0.30000000000000004 becomes 0.3.
            returnVal = double.Parse(quickRound, CultureInfo.InvariantCulture);

            return (returnVal);
        }
    }
}

/*
 * Computes the uncertainty of a noise figure measurement for a device with noise figure F1 and
 * gain G1, followed by a receiver with noise figure F2, all given in dB. Match values may be given
 * as VSWR, return loss or reflection coefficient. The constructor stores the inputs and runs
 * calculate at once, so the public contr1 to contr4 and noiseFigUncert fields hold their results
 * right after construction. calculate runs a fixed chain: linear conversion, cascaded noise
 * figure, sensitivity ratios, mismatch limits, root-sum-square combinations of dB errors, weighted
 * contributions and a final root-sum-square.
 */
using System;

namespace BriroDor.Measurements.NoiseFigure
{
	using System;

	internal class SetFundamentals
	{
		private double F1;
		private double F2;
		private double G1;
		private double NSmatch;
		private double InputMatch;
		private double OutputMatch;
		private double InstrMatch;
		private double NFuncert;
		private double GainUncert;
		private double ENRuncert;
		private double ENRampUncert;
		private double ENRrecUncert;
		private double linearF1;
		private double linearF2;
		private double linearG1;
		private double NSmatchReflCoef;
		private double InputMatchReflCoef;
		private double OutputMatchReflCoef;
		private double InstrMatchReflCoef;
		private double linCombNF;
		private double dBCombNF;
		private double ratio1;
		private double ratio2;
		private double ratio3;
		private double ratio4;


		private double negNSInputMatch;
		private double posNSInputMatch;
		private double maxNSInputMatch;
		private double negNS_InstrMatch;
		private double posNS_InstrMatch;
		private double maxNS_InstrMatch;
		private double negOutputInstrMatch;
		private double posOutputInstrMatch;
		private double maxOutputInstrMatch;
		private double deltaNF12;
		private double deltaNF2;
		private double deltaG1;
		/// <summary>
		/// Per-term contributions in dB, each being a sensitivity ratio times its dB error term, in
		/// the order ratio1 to ratio4.
		/// </summary>
		public double contr1;
		public double contr2;
		public double contr3;
		public double contr4;
		/// <summary>
		/// Overall uncertainty in dB, the root-sum-square of the four ratio-weighted terms; it is 0
		/// when all four error terms are 0.
		/// </summary>
		public double noiseFigUncert;
		private double negUncert;
		private double posUncert;
		private double maxUncert;


		public SetFundamentals(double _F1, double _F2, double _G1, double _NSmatch,
			double _InputMatch, double _OutputMatch, double _InstrMatch, double _NFuncert,
			double _GainUncert, double _ENRUncert, double _ENRampUncert, double _ENRrecUncert)
		{
			F1 = _F1;
			F2 = _F2;
			G1 = _G1;
			NSmatch = _NSmatch;
			InputMatch = _InputMatch;
			OutputMatch = _OutputMatch;
			InstrMatch = _InstrMatch;
			NFuncert = _NFuncert;
			GainUncert = _GainUncert;
			ENRuncert = _ENRUncert;
			ENRampUncert = _ENRampUncert;
			ENRrecUncert = _ENRrecUncert;
			calculate();
		}


		/// <summary>
		/// Converts a power ratio from dB to linear: 3 dB gives about 1.995, 20 dB gives 100, and 0
		/// dB gives exactly 1.
		/// </summary>
		private double dBtolinear(double dBvalue)
		{
			double logarithm, powerval;

			if (dBvalue == 0)
			{
				powerval = 1;
			}
			else
			{
				logarithm = dBvalue / 10.0;
				powerval = (Math.Pow(10, logarithm));
			}
			return powerval;
		}

		private double convert_match(double match_val)
		{
			double match;

			// The three input forms are told apart by range. Values of 1 or more are VSWR,
			// negative values are return loss in dB, and values from 0 up to below 1 are already
			// reflection coefficients. For example, 1.5 becomes 0.2, -20 becomes 0.1, and 0.3
			// stays 0.3.
			if (match_val >= 1)
			{ // VSWR
				match = VSWRtoReflCoef(match_val);
			}
			else if (match_val < 0)
			{  // return loss (neg value)
				match = ReturnLosstoReflCoef(match_val);
			}
			else
			{  // refl coef (0 to 1)
				match = match_val;
			}
			return match;
		}

		private double VSWRtoReflCoef(double VSWRvalue)
		{
			double reflval;

			if (VSWRvalue == 0)
			{
				reflval = 0; // VSWR can't be zero
			}
			else
			{  // vswr can't be zero
				// Uses the VSWR conversion (S-1)/(S+1): 1.5 gives 0.5/2.5 = 0.2, and a perfect
				// match of 1 gives 0.
				reflval = (VSWRvalue - 1.0) / (VSWRvalue + 1.0);
			}
			return reflval;
		}

		private double ReturnLosstoReflCoef(double ReturnLossValue)
		{
			double refl_val;

			// Return loss arrives as a negative dB value, so 10^(RL/20) gives a magnitude below 1;
			// for example, -20 dB gives 0.1.
			double logarithm = ReturnLossValue / 20.0;
			refl_val = Math.Pow(10, logarithm);
			return refl_val;
		}

		private void linearCombinedNF()
		{
			if (0 == linearG1)
			{
				linCombNF = linearF1;
			}
			else
			{
				// Applies the Friis cascade formula in linear terms. With F1 = 3 dB (1.995), F2 =
				// 10 dB (10) and G1 = 20 dB (100), the result is 1.995 + 9/100 = 2.085.
				linCombNF = linearF1 + ((linearF2 - 1) / linearG1);
			}
		}
		private void dBCombinedNF()
		{
			if (linCombNF == 0)
			{
				dBCombNF = 0;
			}
			else
			{
				// Converts back to dB, so 2.085 becomes about 3.19 dB.
				dBCombNF = 10 * Math.Log10(linCombNF);
			}
		}
		private void ratios()
		{
			// These are the sensitivities of the cascaded noise figure to each term; with the
			// example above, ratio1 = 2.085/1.995 ≈ 1.045.
			ratio1 = linCombNF / linearF1;

			if (linearF2 == 0)
			{
				ratio2 = 0;
				ratio3 = 0;
			}
			else
			{
				// In the example, ratio2 = F2/(F1*G1) ≈ 10/199.5 ≈ 0.050 and ratio3 =
				// (F2-1)/(F1*G1) ≈ 0.045.
				double value = linearF1 * linearG1;
				ratio2 = linearF2 / value;
				ratio3 = (linearF2 - 1) / value;
			}
			// In the example, ratio4 ≈ 1.045 - 0.050 ≈ 0.995; it weights the ENRampUncert term.
			ratio4 = ratio1 - ratio2;
		}

		/// <summary>
		/// Computes the mismatch uncertainty limits between two reflection coefficients and returns
		/// them through the shared negUncert, posUncert and maxUncert fields instead of a return
		/// value.
		/// </summary>
		private void uncertainty(double value1, double value2)
		{
			double a, b;

			negUncert = posUncert = maxUncert = 0;
			// With coefficients 0.2 and 0.1, the product is 0.02. That gives -20·log10(0.98) ≈
			// 0.175 dB below and 20·log10(1.02) ≈ 0.172 dB above, and the larger value, 0.175,
			// becomes maxUncert.
			a = 1 - (value1 * value2);
			b = 1 + (value1 * value2);
			negUncert = -20 * Math.Log10(a);
			posUncert = 20 * Math.Log10(b);
			if (negUncert > posUncert)
			{
				maxUncert = negUncert;
			}
			else
			{
				maxUncert = posUncert;
			}
		}

		/// <summary>
		/// Combines up to five dB errors. Each is made linear, its excess over 1 is squared, the
		/// squares are summed and rooted, and the result is converted back to dB. A 0 dB argument
		/// adds nothing because it linearizes to exactly 1.
		/// </summary>
		private double delta(double v, double w, double x, double y, double z)
		{
			double r1, r2, r3, r4, r5, s1, rsum;

			r1 = dBtolinear(v);
			r2 = dBtolinear(w);
			r3 = dBtolinear(x);
			r4 = dBtolinear(y);
			r5 = dBtolinear(z);
			s1 = square(r1 - 1) + square(r2 - 1) + square(r3 - 1) + square(r4 - 1) + square(r5 - 1);
			rsum = Math.Sqrt(s1);
			// For example, a single 0.2 dB error gives linear 1.0471 and an excess of 0.0471, and
			// 10·log10(1.0471) returns 0.2 dB, so a lone error passes through unchanged.
			return 10 * Math.Log10(rsum + 1);
		}

		private double square(double value)
		{
			double sq;

			if (value == 0)
			{
				sq = 0;
			}
			else
			{
				sq = value * value;
			}
			return sq;
		}

		private void NoiseFigUncert()
		{
			double d_NF, t;

			d_NF = noiseFigUncert = 0;
			// convert each contribution to linear, combine them as root sum of squares and convert back to dB
			if (deltaNF12 == 0 && deltaNF2 == 0 && deltaG1 == 0 && ENRampUncert == 0)
			{
				noiseFigUncert = 0;
			}
			else
			{
				// This is the same root-sum-square as in delta, except that each dB error is first
				// scaled by its sensitivity ratio. A term with a small ratio, such as the receiver
				// term in the example, therefore contributes little.
				t = dBtolinear(deltaNF12 * ratio1);
				double one = square(t - 1);
				t = dBtolinear(deltaNF2 * ratio2);
				double two = square(t - 1);
				t = dBtolinear(deltaG1 * ratio3);
				double three = square(t - 1);
				t = dBtolinear(ENRampUncert * ratio4);
				double four = square(t - 1);
				double d1 = one + two + three + four;
				t = Math.Sqrt(d1);
				d_NF = 10 * Math.Log10(t + 1);
				noiseFigUncert = d_NF;
			}

			return;
		}

		/// <summary>
		/// The order matters here: the linear values and reflection coefficients must exist before
		/// the ratios and mismatch limits, and those must exist before delta and the contributions.
		/// </summary>
		private void calculate()
		{
			linearF1 = dBtolinear(F1);
			linearF2 = dBtolinear(F2);
			linearG1 = dBtolinear(G1);

			NSmatchReflCoef = convert_match(NSmatch);        // need fundamentals that are in reflection coefficients
			InputMatchReflCoef = convert_match(InputMatch);
			OutputMatchReflCoef = convert_match(OutputMatch);
			InstrMatchReflCoef = convert_match(InstrMatch);

			linearCombinedNF();
			dBCombinedNF();
			ratios();

			// uncertainty overwrites its shared result fields on every call, so each result is
			// copied out before the next call.
			uncertainty(NSmatchReflCoef, InputMatchReflCoef);
			negNSInputMatch = negUncert;
			posNSInputMatch = posUncert;
			maxNSInputMatch = maxUncert;

			uncertainty(NSmatchReflCoef, InstrMatchReflCoef);
			negNS_InstrMatch = negUncert;
			posNS_InstrMatch = posUncert;
			maxNS_InstrMatch = maxUncert;

			uncertainty(OutputMatchReflCoef, InstrMatchReflCoef);
			negOutputInstrMatch = negUncert;
			posOutputInstrMatch = posUncert;
			maxOutputInstrMatch = maxUncert;

			// deltaNF12 and deltaNF2 pair the source mismatch with the input match and the
			// instrument match respectively, each with NFuncert and ENRrecUncert. deltaG1 also
			// folds in the output mismatch and GainUncert.
			deltaNF12 = delta(maxNSInputMatch, NFuncert, ENRrecUncert, 0, 0);
			deltaNF2 = delta(maxNS_InstrMatch, NFuncert, ENRrecUncert, 0, 0);
			deltaG1 = delta(maxNSInputMatch, maxNS_InstrMatch, maxOutputInstrMatch, GainUncert, ENRrecUncert);

			// Each contribution is a dB error scaled by its sensitivity ratio; these are exposed
			// publicly alongside the total.
			contr1 = ratio1 * deltaNF12;
			contr2 = ratio2 * deltaNF2;
			contr3 = ratio3 * deltaG1;
			contr4 = ratio4 * ENRampUncert;

			NoiseFigUncert();
		}


	}
}

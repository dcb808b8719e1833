using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	///	IFrequencyResolveRule is an interface which has to be implemented by all the 
	/// rule classes of NoiseFigureFrequencyResolver. This interface helps to update the
	/// frequency value of contexts dependent on each other w.r.t any number of parameters.
	/// e.g DownConvertorFreqResolveRule works with ExtLOMode, FreqContext and Side band types.
	/// </summary>
	public interface IFreqResolveRule
	{
		//Resolves the frequency param accroding to the parameters.
		double Resolve(double inputFreq, double fixedFreq, params object[] parameters);
	}

	/// <summary>
	///	This class define the most common way of updating frequency, i.e, Frequency[Target] = Frequency[Changed].
	/// </summary>
	public class AmplifierFreqResolveRule : IFreqResolveRule
	{
		/// <summary>
		/// Amplifiers keep the same frequency on input and output, so the target equals the changed
		/// frequency and fixedFreq is ignored.
		/// </summary>
		public double Resolve(double inputFreq, double fixedFreq, object[] parameters)
		{
			return inputFreq;
		}
	}

	/// <summary>
	///	This class performs frequency resolution based on ExtLOMode, FreqContext and Side band types
	///	This class is used by downconvertors.
	/// </summary>
	public class DownConvertorFreqResolveRule : IFreqResolveRule
	{
		/// <summary>
		/// Expects parameters as ExtLOMode, FrequencyContext and SideBandTypes, in that order. A
		/// missing entry throws IndexOutOfRangeException and a wrong type throws
		/// InvalidCastException.
		/// </summary>
		public double Resolve(double inputFreq, double fixedFreq, object[] parameters)
		{
			ExtLOMode extLOMode = (ExtLOMode)parameters[0];
			FrequencyContext context = (FrequencyContext)parameters[1];
			SideBandTypes sideBand = (SideBandTypes)parameters[2];
			double targetFreq;
			switch (sideBand)
			{
				case SideBandTypes.High:
					// High side band from the DUT path: target is input minus fixed, for example 5
					// GHz minus a 4 GHz LO gives 1 GHz. Any other context adds them.
					if (context == FrequencyContext.DutPath)
					{
						targetFreq = inputFreq - fixedFreq;
					}
					else
					{
						targetFreq = fixedFreq + inputFreq;
					}
					break;
				default:
					// With one LO and a side band other than High the result is fixed minus input,
					// for example a 6 GHz LO with a 2 GHz input gives 4 GHz. The result can be
					// negative when input exceeds fixed.
					if (extLOMode == ExtLOMode.OneLO)
					{
						targetFreq = fixedFreq - inputFreq;
					}
					else if (context == FrequencyContext.DutPath)
					{
						targetFreq = inputFreq + fixedFreq;
					}
					else
					{
						targetFreq = inputFreq - fixedFreq;
					}

					break;
			}

			return targetFreq;
		}
	}

	/// <summary>
	///	This class performs frequency resolution based on ExtLOMode, FreqContext and Side band types
	///	This class is used by upconvertors.
	/// </summary>
	public class UpConvertorFreqResolveRule : IFreqResolveRule
	{
		/// <summary>
		/// Same parameter order and casts as the down converter rule, but the High side band branch
		/// depends on the LO mode first and only then on the context.
		/// </summary>
		public double Resolve(double inputFreq, double fixedFreq, object[] parameters)
		{
			ExtLOMode extLOMode = (ExtLOMode)parameters[0];
			FrequencyContext context = (FrequencyContext)parameters[1];
			SideBandTypes sideBand = (SideBandTypes)parameters[2];
			double targetFreq;
			switch (sideBand)
			{
				case SideBandTypes.High:
					// When the LO mode is not OneLO the context does not matter for the High side
					// band.
					if (extLOMode != ExtLOMode.OneLO)
					{
						targetFreq = fixedFreq - inputFreq;
					}
					else if (context == FrequencyContext.DutPath)
					{
						targetFreq = fixedFreq + inputFreq;
					}
					else
					{
						targetFreq = inputFreq - fixedFreq;
					}
					break;
				default:
					if (extLOMode == ExtLOMode.OneLO)
					{
						targetFreq = fixedFreq - inputFreq;
					}
					else if (context == FrequencyContext.DutPath)
					{
						targetFreq = inputFreq + fixedFreq;
					}
					else
					{
						targetFreq = inputFreq - fixedFreq;
					}
					break;
			}

			return targetFreq;
		}
	}
}

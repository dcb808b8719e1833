/*
 * Holds the outcome for one candidate signal path: which path it is, the attenuation chosen, and
 * flags for overload, best accuracy and availability, with each path starting available, not
 * overloaded and not best.
 */
namespace BriroDor.Measurements.NoiseFigure
{
	public class SignalPath
	{
		//***************************************************************
		////////////////////////////////
		// Public Functions			
		///////////////////////////////
		//***************************************************************
		public SignalPath(NoiseFigureEnums.NfigSignalPath signalPath)
		{
			Path = signalPath;
			Overload = false;
			BestAccuracy = false;
			Available = true;
		}

		//***************************************************************
		////////////////////////////////
		// Public Properties			
		///////////////////////////////
		//***************************************************************
		public NoiseFigureEnums.NfigSignalPath Path { get; private set; }
		public double Attenuation { get; set; }
		public bool Overload { get; set; }
		public bool BestAccuracy { get; set; }
        /// <summary>
        /// The constructor leaves FreqIndex at 0 until it is assigned.
        /// </summary>
        public int FreqIndex { get; set; }
		public bool Available { get; set; }
	}
}

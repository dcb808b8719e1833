using Agilent.Physics;
using BriroDor.MAC;
using BriroDor.Types;


namespace BriroDor.Measurements
{
	/// <summary>
	/// Encapsulates an input atten database.
	/// </summary>
	public interface IAttenDatabase
	{
		/// <summary>
		/// Get the flag indicating database availability.  True if available.
		/// </summary>
		bool Available{get;}

		/// <summary>
		/// The maximum atten value in this database.
		/// </summary>
		double MaxAtten{get;}

		/// <summary>
		/// The minimum atten value in this database.
		/// </summary>
		double MinAtten{get;}

		/// <summary>
		/// The minimum frequency for which this database is defined.
		/// </summary>
		double MinFreq{get;}

		/// <summary>
		/// The maximum frequency for which this database is defined.
		/// </summary>
		double MaxFreq{get;}

		/// <summary>
		/// The steps as a list of values.
		/// </summary>
		System.Collections.Generic.List<double> AttenSteps{get;}

		/// <summary>
		/// The inputs this is defined for.
		/// </summary>
		System.Collections.Generic.List<SignalInput> InputPath{get;}
	}
}

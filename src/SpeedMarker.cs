using BriroDor.InstInterfaces;
using CodeTimer;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Forwards profiling marks to the Timer service. The service must be registered before Mark is
	/// called.
	/// </summary>
	public class SpeedMarker
	{
				/// <summary>
		/// Functions used for inline profiling
		/// </summary>
		/// <param name="entry">A string to identify the entry</param>
		static public void Mark( string entry )
		{
			Timer timer = InstrumentServiceProvider.GetService<Timer>();
			timer.Mark( entry );
		}
	}
}

/*
 * Static methods return fixed numeric factors; only the Ts factor varies, chosen by an index.
 */
namespace BriroDor.Measurements.Sem
{
	public class TdscdmaSweepTimeUtility
	{	
	    public static double GetFactorDw()
		{
			return 10;
		}

		public static double GetFactorTs(int index)
		{
			// Index 0 gives 25 and 1 gives 50; any other value, including negatives, falls through
			// to 30.
			if(index == 0)
				return 25;
			else if(index == 1)
				return 50;
			else return 30;
		}

		public static double GetFactorUp()
		{
			return 10;
		}
	}
}

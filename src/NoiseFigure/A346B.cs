/*
 * Fills the inherited spec arrays with 20 entries each, lined up by position with the frequency
 * points 1e7 to 18e9.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// A346B noise source spec table  
    /// </summary>
   public class A346B : NoiseSourceSpecBase
   {
       public A346B()
      {
         m_FreqList = new []{1e7, 1e8, 1e9, 2e9, 3e9, 4e9, 5e9, 6e9, 7e9, 8e9, 9e9, 10e9, 11e9, 12e9, 13e9, 14e9, 15e9, 16e9, 17e9, 18e9};
         // These are the only values that differ from A346A. The frequency list and match values
         // are identical.
         m_EnrUncertaintyTable = new float[]{0.151f, 0.137f, 0.122f, 0.131f, 0.120f, 0.111f, 0.120f, 0.139f, 0.134f, 0.137f, 0.145f, 0.142f, 0.200f, 0.176f, 0.156f, 0.135f, 0.150f, 0.168f, 0.139f, 0.144f};
         m_MatchTable = new float[]{0.13f, 0.07f, 0.07f, 0.07f, 0.07f, 0.07f, 0.07f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f};
      }
   }

}

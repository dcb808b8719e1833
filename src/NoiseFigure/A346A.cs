/*
 * Fills the three spec arrays inherited from NoiseSourceSpecBase. Each holds 20 entries that line
 * up by position with the frequency points 1e7 to 18e9.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// A346A noise source spec table  
    /// </summary>
   public class A346A : NoiseSourceSpecBase
   {
       public A346A()
      {
         m_FreqList = new []{1e7, 1e8, 1e9, 2e9, 3e9, 4e9, 5e9, 6e9, 7e9, 8e9, 9e9, 10e9, 11e9, 12e9, 13e9, 14e9, 15e9, 16e9, 17e9, 18e9};
         

         m_EnrUncertaintyTable = new float[]{0.152f, 0.139f, 0.114f, 0.116f, 0.116f, 0.110f, 0.115f, 0.127f, 0.118f, 0.137f, 0.144f, 0.139f, 0.189f, 0.175f, 0.153f, 0.138f, 0.164f, 0.161f, 0.151f, 0.146f};
         // By position: 0.13 at 1e7, 0.07 from 1e8 to 5e9, and 0.11 from 6e9 up.
         m_MatchTable = new float[]{0.13f, 0.07f, 0.07f, 0.07f, 0.07f, 0.07f, 0.07f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f};
      }
   }
}

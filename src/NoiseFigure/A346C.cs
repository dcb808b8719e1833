/*
 * Fills the inherited spec arrays for 29 frequency points, from 1e7 up to 26.5e9. All three arrays
 * hold 29 entries and line up by position.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// A346C noise source spec table  
    /// </summary>
   public class A346C : NoiseSourceSpecBase
   {
       public A346C()
      {
         // The last step is only 0.5e9, from 26e9 to 26.5e9, unlike the 1e9 steps before it.
         m_FreqList = new[] {1e7, 1e8, 1e9, 2e9, 3e9, 4e9, 5e9, 6e9, 7e9, 8e9, 9e9, 10e9, 11e9, 12e9, 13e9, 14e9, 15e9, 16e9, 17e9, 18e9,
                             19e9, 20e9, 21e9, 22e9, 23e9, 24e9, 25e9, 26e9, 26.5e9};
                               
                               
         m_EnrUncertaintyTable = new float[]{0.160f, 0.144f, 0.136f, 0.133f, 0.123f, 0.12f, 0.126f, 0.138f, 0.132f, 0.142f, 0.149f, 0.151f, 0.208f, 0.195f, 0.165f, 0.159f, 0.192f, 0.187f, 0.169f, 0.138f,
                                             0.206f, 0.214f, 0.215f, 0.224f, 0.242f, 0.226f, 0.209f, 0.217f, 0.239f};  

         // The first 20 points, up to 18e9, get 0.11. The nine points from 19e9 to 26.5e9 get
         // 0.15.
         m_MatchTable = new float[]{0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f, 0.11f,
                                    0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f, 0.15f};
      }
   }
}

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// A346CK01 noise source spec table  
    /// </summary>
   public class A346CK01 : NoiseSourceSpecBase
   {
       public A346CK01()
       {
         // Fifty-one points from 1 GHz to 50 GHz in 1 GHz steps, with an extra 26.5 GHz point
         // between 26 and 27 GHz. There is no point below 1 GHz. Both tables below are indexed by
         // position here, so adding or removing a frequency means editing all three arrays
         // together.
         m_FreqList = new[] {
               1.0e+9,  
               2.0e+9,  
               3.0e+9,
               4.0e+9,
               5.0e+9,
               6.0e+9,
               7.0e+9,
               8.0e+9,
               9.0e+9,
               1.0e+10,
               1.1e+10,
               1.2e+10,
               1.3e+10,
               1.4e+10,
               1.5e+10,
               1.6e+10,
               1.7e+10,
               1.8e+10,
               1.9e+10,
               2.0e+10,
               2.1e+10,
               2.2e+10,
               2.3e+10,
               2.4e+10,
               2.5e+10,
               2.6e+10,
               2.65e+10,
               2.7e+10,
               2.8e+10,
               2.9e+10,
               3.0e+10,
               3.1e+10,
               3.2e+10,
               3.3e+10,
               3.4e+10,
               3.5e+10,
               3.6e+10,
               3.7e+10,
               3.8e+10,
               3.9e+10,
               4.0e+10,
               4.1e+10,
               4.2e+10,
               4.3e+10,
               4.4e+10,
               4.5e+10,
               4.6e+10,
               4.7e+10,
               4.8e+10,
               4.9e+10,
               5.0e+10};


         // One entry per frequency above, in the same order; the trailing comments give the
         // matching frequency.
         m_EnrUncertaintyTable = new float[]{
            0.125f,   //   1 GHz 
            0.142f,   //   2 GHz 
            0.141f,   //   3 GHz 
            0.138f,   //   4 GHz 
            0.142f,   //   5 GHz 
            0.149f,   //   6 GHz 
            0.145f,   //   7 GHz 
            0.168f,   //   8 GHz 
            0.172f,   //   9 GHz 
            0.163f,   //  10 GHz 
            0.213f,   //  11 GHz 
            0.198f,   //  12 GHz 
            0.174f,   //  13 GHz 
            0.157f,   //  14 GHz 
            0.180f,   //  15 GHz 
            0.194f,   //  16 GHz 
            0.174f,   //  17 GHz 
            0.174f,   //  18 GHz 
            0.183f,   //  19 GHz 
            0.192f,   //  20 GHz 
            0.202f,   //  21 GHz 
            0.226f,   //  22 GHz 
            0.245f,   //  23 GHz 
            0.226f,   //  24 GHz 
            0.202f,   //  25 GHz 
            0.193f,   //  26 GHz 
            0.234f,   //  26.5 GHz 
            0.251f,   //  27 GHz 
            0.239f,   //  28 GHz 
            0.229f,   //  29 GHz 
            0.228f,   //  30 GHz 
            0.214f,   //  31 GHz 
            0.232f,   //  32 GHz 
            0.215f,   //  33 GHz 
            0.205f,   //  34 GHz 
            0.206f,   //  35 GHz 
            0.205f,   //  36 GHz 
            0.214f,   //  37 GHz 
            0.211f,   //  38 GHz 
            0.220f,   //  39 GHz 
            0.296f,   //  40 GHz 
            0.256f,   //  41 GHz 
            0.244f,   //  42 GHz 
            0.274f,   //  43 GHz 
            0.242f,   //  44 GHz 
            0.308f,   //  45 GHz 
            0.270f,   //  46 GHz 
            0.294f,   //  47 GHz 
            0.287f,   //  48 GHz 
            0.332f,   //  49 GHz 
            0.338f,   //  50 GHz 
         };


         // Match is stepped: 0.149 through 20 GHz, 0.167 from 21 to 26.5 GHz, and 0.2 from 27 to
         // 50 GHz. Its length must equal the frequency list's length.
         m_MatchTable = new float[]{
            0.149f,   //   1 GHz 
            0.149f,   //   2 GHz 
            0.149f,   //   3 GHz 
            0.149f,   //   4 GHz 
            0.149f,   //   5 GHz 
            0.149f,   //   6 GHz 
            0.149f,   //   7 GHz 
            0.149f,   //   8 GHz 
            0.149f,   //   9 GHz 
            0.149f,   //  10 GHz 
            0.149f,   //  11 GHz 
            0.149f,   //  12 GHz 
            0.149f,   //  13 GHz 
            0.149f,   //  14 GHz 
            0.149f,   //  15 GHz 
            0.149f,   //  16 GHz 
            0.149f,   //  17 GHz 
            0.149f,   //  18 GHz 
            0.149f,   //  19 GHz 
            0.149f,   //  20 GHz 
            0.167f,   //  21 GHz 
            0.167f,   //  22 GHz 
            0.167f,   //  23 GHz 
            0.167f,   //  24 GHz 
            0.167f,   //  25 GHz 
            0.167f,   //  26 GHz 
            0.167f,   //  26.5 GHz 
            0.2f,     //  27 GHz 
            0.2f,     //  28 GHz 
            0.2f,     //  29 GHz 
            0.2f,     //  30 GHz 
            0.2f,     //  31 GHz 
            0.2f,     //  32 GHz 
            0.2f,     //  33 GHz 
            0.2f,     //  34 GHz 
            0.2f,     //  35 GHz 
            0.2f,     //  36 GHz 
            0.2f,     //  37 GHz 
            0.2f,     //  38 GHz 
            0.2f,     //  39 GHz 
            0.2f,     //  40 GHz 
            0.2f,     //  41 GHz 
            0.2f,     //  42 GHz 
            0.2f,     //  43 GHz 
            0.2f,     //  44 GHz 
            0.2f,     //  45 GHz 
            0.2f,     //  46 GHz 
            0.2f,     //  47 GHz 
            0.2f,     //  48 GHz 
            0.2f,     //  49 GHz 
            0.2f,     //  50 GHz 

         };
       }
   }
}

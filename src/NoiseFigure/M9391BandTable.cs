namespace BriroDor.Measurements.NoiseFigure
{
   /// <summary>
   /// M9391BandTable  
   /// This class defines the M9391 band table.
   /// </summary>
   public class M9391BandTable : IBandTable
   {
      /// <summary>
      /// Created once by the static constructor and shared by every caller, so the table must never
      /// be changed after construction.
      /// </summary>
      private static readonly IBandTable m_Instance;
      private readonly BandInfo[]        m_Table;

      /// <summary>
      /// Static constructor
      /// </summary>
      static M9391BandTable()
      {
         m_Instance = new M9391BandTable();
      }

      private M9391BandTable()
      {
         // Bands are contiguous and ascending: each stop frequency equals the next start, from 1
         // MHz to 6 GHz. The array order must match the Band enum order used by the band lists.
         m_Table = new BandInfo[]{ new BandInfo(NoiseFigureEnums.Band.Band0, 1e6,   2.7e9),    // Band 0
                                   new BandInfo(NoiseFigureEnums.Band.Band1, 2.7e9, 3.4e9),    // Band 1
                                   new BandInfo(NoiseFigureEnums.Band.Band2, 3.4e9, 4.2e9),    // Band 2
                                   new BandInfo(NoiseFigureEnums.Band.Band3, 4.2e9, 5.2e9),    // Band 3
                                   new BandInfo(NoiseFigureEnums.Band.Band4, 5.2e9, 6.0e9)};   // Band 4
      }

      /// <summary>
      /// Instance. Singleton object.
      /// </summary>
      public static IBandTable Instance
      {
         get { return m_Instance; }
      }

      /// <summary>
      /// Table
      /// </summary>
      public BandInfo[] Table
      {
         get { return m_Table; }
      }


   }
}

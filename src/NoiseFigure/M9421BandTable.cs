/*
 * Provides one shared table of 16 frequency bands, Band0 to Band15, spanning 60e6 to 6e9, through
 * IBandTable. The static constructor builds the single instance before first use.
 * InstrumentNoiseFigureData selects it for M9421 databases and pairs it with a 16-entry band list.
 */
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// M9421BandTable  
    /// This class defines the M9421A band table.
    /// </summary>
    public class M9421BandTable : IBandTable
    {
        /// <summary>
        /// The single instance. Being static readonly, it is assigned only in the static
        /// constructor.
        /// </summary>
        private static readonly IBandTable m_Instance;
        private readonly BandInfo[] m_Table;

        /// <summary>
        /// Static constructor
        /// </summary>
        static M9421BandTable()
        {
            // Runs once, before the first access to Instance, so every caller gets the same
            // object.
            m_Instance = new M9421BandTable();
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain this table.
        /// </summary>
        private M9421BandTable()
        {
            // Each band starts where the previous one ends: Band1 runs from 1e9 to 1.425e9, and
            // Band2 starts at 1.425e9. Which band gets a shared edge is decided by the code that
            // reads the table.
            m_Table = new BandInfo[]{new BandInfo(NoiseFigureEnums.Band.Band0, 60e6,  1e9),      // Band 0
                                     new BandInfo(NoiseFigureEnums.Band.Band1, 1e9,   1.425e9),  // Band 1
                                     new BandInfo(NoiseFigureEnums.Band.Band2, 1.425e9, 1.56e9),  // Band 2
                                     new BandInfo(NoiseFigureEnums.Band.Band3, 1.56e9 , 1.62e9),  // Band 3
                                     new BandInfo(NoiseFigureEnums.Band.Band4, 1.62e9 , 2.03e9),  // Band 4
                                     new BandInfo(NoiseFigureEnums.Band.Band5, 2.03e9 , 2.1e9),   // Band 5
                                     new BandInfo(NoiseFigureEnums.Band.Band6, 2.1e9 ,  2.2e9),   // Band 6
                                     new BandInfo(NoiseFigureEnums.Band.Band7, 2.2e9 ,  2.3e9),   // Band 7
                                     new BandInfo(NoiseFigureEnums.Band.Band8, 2.3e9 ,  2.7e9),   // Band 8
                                     new BandInfo(NoiseFigureEnums.Band.Band9, 2.7e9 ,  3.2e9),   // Band 9
                                     new BandInfo(NoiseFigureEnums.Band.Band10, 3.2e9 , 3.31e9),  // Band 10
                                     new BandInfo(NoiseFigureEnums.Band.Band11, 3.31e9, 3.4e9),   // Band 11
                                     new BandInfo(NoiseFigureEnums.Band.Band12, 3.4e9 , 3.9e9),   // Band 12
                                     new BandInfo(NoiseFigureEnums.Band.Band13, 3.9e9 , 4.9e9),   // Band 13
                                     new BandInfo(NoiseFigureEnums.Band.Band14, 4.9e9 , 5.65e9),  // Band 14
                                     new BandInfo(NoiseFigureEnums.Band.Band15, 5.65e9, 6e9)};    // Band 15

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
            // Returns the stored array rather than a copy.
            get { return m_Table; }
        }


    }
}

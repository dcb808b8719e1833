using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Defines a band for band dependent (3rd gen) specifications.
    /// </summary>
    /// <remarks>
    /// The band number is enough to retrieve the correct data from a platform database (makes it clear which sub-table to use)
    /// </remarks>
    public class BandInfo
    {
        /// <summary>
        /// The band value is the key into the platform database sub-table. The frequency range only
        /// places a frequency in that band.
        /// </summary>
        private readonly NoiseFigureEnums.Band _band;

        private BriroDor.PlatformDatabase.FreqRange _freqRange;

        /// <summary>
        /// Create a new band entry
        /// </summary>
        /// <param name="band"></param>
        /// <param name="startFreq"></param>
        /// <param name="stopFreq"></param>
        public BandInfo(NoiseFigureEnums.Band band, double startFreq, double stopFreq)
        {
            _band = band;
            _freqRange = new BriroDor.PlatformDatabase.FreqRange(startFreq, stopFreq);
        }

        /// <summary>
        /// Start freq
        /// </summary>
        public double StartFreq
        {
            get { return _freqRange.Start; }
        }

        /// <summary>
        /// End freq
        /// </summary>
        public double StopFreq
        {
            get { return _freqRange.Stop; }
        }

        /// <summary>
        /// the band
        /// </summary>
        public NoiseFigureEnums.Band Band
        {
            get { return _band; }
        }

    }

    /// <summary>
    /// The default band table as defined in the noise figure specification document.
    /// </summary>
    public class EMPxaBandTable : IBandTable
    {
        private static readonly IBandTable m_Instance;
        private readonly BandInfo[] m_Table;

        static EMPxaBandTable()
        {
            m_Instance = new EMPxaBandTable();
        }

        private EMPxaBandTable()
        {
            // The frequencies are in Hz. Next to each other, the bands overlap by 100 MHz, so a
            // frequency in an overlap matches two entries, and which one is used depends on the
            // lookup.
            m_Table = new[]
                    {
                        new BandInfo(NoiseFigureEnums.Band.Band0, 10e6, 3600e6),
                        new BandInfo(NoiseFigureEnums.Band.Band1, 3500e6, 8400e6),
                        new BandInfo(NoiseFigureEnums.Band.Band2, 8300e6, 13600e6),
                        new BandInfo(NoiseFigureEnums.Band.Band3, 13500e6, 17100e6),
                        new BandInfo(NoiseFigureEnums.Band.Band4, 17000e6, 26500e6),
                        new BandInfo(NoiseFigureEnums.Band.Band5, 26400e6, 34500e6),
                        new BandInfo(NoiseFigureEnums.Band.Band6, 34400e6, 50000e6)
                    };
        }

        /// <summary>
        /// The singleton instance of the band table
        /// </summary>
        public static IBandTable Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// The actual table
        /// </summary>
        public BandInfo[] Table
        {
            get { return m_Table; }
        }
    }

    /// <summary>
    /// The 7GHz band table.
    /// </summary>
    /// <remarks>
    /// Copied from the frequency plan
    /// </remarks>
    public class Cxa7GHzBandTable : IBandTable
    {
        private static readonly IBandTable m_Instance;
        private readonly BandInfo[] m_Table;

        static Cxa7GHzBandTable()
        {
            m_Instance = new Cxa7GHzBandTable();
        }

        private Cxa7GHzBandTable()
        {
            // The start is 9 kHz. Bands are numbered from Band0 here even where the frequency plan
            // counts from 1. Neighbouring bands overlap by 50 MHz.
            m_Table = new[]
                      {
                          new BandInfo(NoiseFigureEnums.Band.Band0, 9000, 3e9),   // START_SEL 9kHz for the first section. This note 
                          new BandInfo(NoiseFigureEnums.Band.Band1, 2.95e9, 3.800e9),  // in here so I don't think people is confuse if 
                          new BandInfo(NoiseFigureEnums.Band.Band2, 3.7e9, 4.550e9),  // somehow the bands shows bands starts from 0  
                          new BandInfo(NoiseFigureEnums.Band.Band3, 4.45e9, 5.300e9),  // while it's label as band1 in the frequency plan
                          new BandInfo(NoiseFigureEnums.Band.Band4, 5.2e9, 6.050e9),
                          new BandInfo(NoiseFigureEnums.Band.Band5, 5.95e9, 6.800e9),
                          new BandInfo(NoiseFigureEnums.Band.Band6, 6.7e9, 7.50e9)
                      };
        }

        /// <summary>
        /// The singleton instance of the band table
        /// </summary>
        public static IBandTable Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// The actual table
        /// </summary>
        public BandInfo[] Table
        {
            get { return m_Table; }
        }


    }

    /// <summary>
    /// The 26 GHz band table.
    /// </summary>
    /// <remarks>
    /// Copied from the frequency plan
    /// </remarks>
    public class Cxa26GHzBandTable : IBandTable
    {
        private static readonly IBandTable m_Instance;
        private readonly BandInfo[] m_Table;

        static Cxa26GHzBandTable()
        {
            m_Instance = new Cxa26GHzBandTable();
        }

        private Cxa26GHzBandTable()
        {
            // Band0 starts at -80 MHz, below zero. Band4 and Band5 meet exactly at 13.6 GHz, while
            // the other neighbours overlap by 100 MHz.
            m_Table = new[]
                      {
                          new BandInfo(NoiseFigureEnums.Band.Band0, -80e6, 3.050e9),
                          new BandInfo(NoiseFigureEnums.Band.Band1, 2.95e9, 7.550e9),
                          new BandInfo(NoiseFigureEnums.Band.Band2, 7.45e9, 9.55e9),
                          new BandInfo(NoiseFigureEnums.Band.Band3, 9.45e9, 12.35e9),
                          new BandInfo(NoiseFigureEnums.Band.Band4, 12.25e9, 13.600e9),
                          new BandInfo(NoiseFigureEnums.Band.Band5, 13.600e9, 15.550e9),
                          new BandInfo(NoiseFigureEnums.Band.Band6, 15.45e9, 19.35e9),
                          new BandInfo(NoiseFigureEnums.Band.Band7, 19.25e9, 21.050e9),
                          new BandInfo(NoiseFigureEnums.Band.Band8, 20.95e9, 22.850e9),
                          new BandInfo(NoiseFigureEnums.Band.Band9, 22.75e9, 24.55e9),
                          new BandInfo(NoiseFigureEnums.Band.Band10, 24.45e9, 26.55e9)
                      };
        }

        /// <summary>
        /// The singleton instance of the band table
        /// </summary>
        public static IBandTable Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// The actual table
        /// </summary>
        public BandInfo[] Table
        {
            get { return m_Table; }
        }


    }
}

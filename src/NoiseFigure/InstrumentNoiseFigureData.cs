/*
 * Answers instrument noise-figure questions by reading tables held in the
 * InstrumentNoiseFigureDatabase passed to the constructor. These cover noise figure, match, NFE
 * improvement, gain uncertainty and NF uncertainty. The constructor stores the maximum frequency
 * and database, then picks a band list and band table from the database's runtime type. The
 * band-based lookups rely on that setup. Match and NFE improvement clip the frequency to the
 * maximum, map it to a band and look the band up. Noise figure is looked up by frequency directly,
 * and NF uncertainty by ENR.
 */
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using System.Diagnostics.CodeAnalysis;

namespace BriroDor.Measurements.NoiseFigure
{
   /// <summary>
   /// InstrumentNoiseFigureData provides access to noise figure data from
   /// the instrument database.
   /// </summary>
   public class InstrumentNoiseFigureData : IInstrumentNoiseFigureData
   {
      /// <summary>
      /// Upper frequency limit. Only GetInstMatch and GetInstNfeImprovement use it, to clip
      /// requests.
      /// </summary>
      protected double m_MaxFreq;
      /// <summary>
      /// Band edges used to turn a frequency into a band. InitializeBandinfo sets it to a shared
      /// singleton such as M9421BandTable.Instance.
      /// </summary>
      protected IBandTable m_BandTable;
      /// <summary>
      /// Bands handed, together with the match or NFE improvement table, to the lookup. Its length
      /// depends on the instrument branch, from 5 to 16 entries.
      /// </summary>
      protected NoiseFigureEnums.Band[] m_BandList;
      /// <summary>
      /// Source of every table and limit this class reads. It is assigned once, in the constructor.
      /// </summary>
      private readonly InstrumentNoiseFigureDatabase m_InstNoiseFigureDatabase;

      public FreqRange[] ImageResponseFreqRanges
      {
         // Returned directly from the database property on each read.
         get { return m_InstNoiseFigureDatabase.ImageResponseFreqRanges; }
      }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="instNFDatabase"></param>
      /// <param name="maxFreq"></param>
      public InstrumentNoiseFigureData(BriroDor.PlatformDatabase.InstrumentNoiseFigureDatabase instNFDatabase, double maxFreq)
      {
         m_MaxFreq = maxFreq;
         m_InstNoiseFigureDatabase = instNFDatabase;
         // Band setup depends only on the database's runtime type, so the band list and table are
         // chosen once, here.
         InitializeBandinfo(instNFDatabase);
      }

      /// <summary>
      /// Tests the database's runtime type branch by branch in order, and the first matching branch
      /// wins. Each branch sets both the band list and the band table, which GetInstMatch and
      /// GetInstNfeImprovement use together.
      /// </summary>
      private void InitializeBandinfo(BriroDor.PlatformDatabase.InstrumentNoiseFigureDatabase instNFDatabase)
      {
         if (instNFDatabase is BriroDor.PlatformDatabase.Cxa26GHzInstNFDatabase)
         {
            // Cxa26GHz databases list 11 bands, Band0 to Band10.
            m_BandList = new NoiseFigureEnums.Band[]{NoiseFigureEnums.Band.Band0,
                                                    NoiseFigureEnums.Band.Band1, 
                                                    NoiseFigureEnums.Band.Band2,
                                                    NoiseFigureEnums.Band.Band3, 
                                                    NoiseFigureEnums.Band.Band4,
                           				                   NoiseFigureEnums.Band.Band5,
                           				                   NoiseFigureEnums.Band.Band6,
                           				                   NoiseFigureEnums.Band.Band7,
                           				                   NoiseFigureEnums.Band.Band8,
                           				                   NoiseFigureEnums.Band.Band9,
                           				                   NoiseFigureEnums.Band.Band10};
            // Cxa26GHz has its own band table, separate from the EMPxaBandTable used by several
            // later branches.
            m_BandTable = Cxa26GHzBandTable.Instance;
         }
         else if (instNFDatabase is BriroDor.PlatformDatabase.Cxa7GHzInstNFDatabase)
         {
            // Cxa7GHz databases list 7 bands, Band0 to Band6.
            m_BandList = new NoiseFigureEnums.Band[]{NoiseFigureEnums.Band.Band0,
                                                    NoiseFigureEnums.Band.Band1, 
                                                    NoiseFigureEnums.Band.Band2,
                                                    NoiseFigureEnums.Band.Band3, 
                                                    NoiseFigureEnums.Band.Band4,
                                                    NoiseFigureEnums.Band.Band5,
                                                    NoiseFigureEnums.Band.Band6};
            // Cxa7GHz has its own band table as well.
            m_BandTable = Cxa7GHzBandTable.Instance;
         }
         else if (instNFDatabase is BriroDor.PlatformDatabase.ExaInstNFDatabase)
         {
            // Exa lists five bands, Band0 to Band4, against EMPxaBandTable.
            m_BandList = new NoiseFigureEnums.Band[]{NoiseFigureEnums.Band.Band0,
                                                    NoiseFigureEnums.Band.Band1, 
                                                    NoiseFigureEnums.Band.Band2,
                                                    NoiseFigureEnums.Band.Band3, 
                                                    NoiseFigureEnums.Band.Band4};
            // This branch shares its band table with the 50 GHz branch and the Mxa/Pxa/Uxa/M9393
            // branch.
            m_BandTable = EMPxaBandTable.Instance;
         }
         else if (instNFDatabase is BriroDor.PlatformDatabase.Pxa50GHzInstNFDatabase || instNFDatabase is BriroDor.PlatformDatabase.Exa50GHzInstNFDatabase || 
            instNFDatabase is BriroDor.PlatformDatabase.Uxa50GHzInstNFDatabase)
         {
            // The three 50 GHz database types list seven bands, two more than the other
            // EMPxaBandTable branches, against the same table.
            m_BandList = new NoiseFigureEnums.Band[]{NoiseFigureEnums.Band.Band0,
                                                    NoiseFigureEnums.Band.Band1, 
                                                    NoiseFigureEnums.Band.Band2,
                                                    NoiseFigureEnums.Band.Band3, 
                                                    NoiseFigureEnums.Band.Band4,
                                                    NoiseFigureEnums.Band.Band5,
                                                    NoiseFigureEnums.Band.Band6};
            // Same singleton table as the Exa branch; only the band list differs.
            m_BandTable = EMPxaBandTable.Instance;
         }
         else if (instNFDatabase is BriroDor.PlatformDatabase.MxaInstNFDatabase
                  || instNFDatabase is BriroDor.PlatformDatabase.PxaInstNFDatabase
                  || instNFDatabase is BriroDor.PlatformDatabase.UxaInstNFDatabase
                  || instNFDatabase is BriroDor.PlatformDatabase.M9393InstNFDatabase)
         {
            // Four database types share this five-band list, Band0 to Band4.
            m_BandList = new NoiseFigureEnums.Band[]{NoiseFigureEnums.Band.Band0,
                                                    NoiseFigureEnums.Band.Band1, 
                                                    NoiseFigureEnums.Band.Band2,
                                                    NoiseFigureEnums.Band.Band3, 
                                                    NoiseFigureEnums.Band.Band4};
            // These four types also use EMPxaBandTable.
            m_BandTable = EMPxaBandTable.Instance;
         }
         else if (instNFDatabase is BriroDor.PlatformDatabase.M9391InstNFDatabase)
         {
            // M9391 lists five bands, Band0 to Band4.
            m_BandList = new NoiseFigureEnums.Band[]{NoiseFigureEnums.Band.Band0,
                                                    NoiseFigureEnums.Band.Band1, 
                                                    NoiseFigureEnums.Band.Band2,
                                                    NoiseFigureEnums.Band.Band3, 
                                                    NoiseFigureEnums.Band.Band4};
            // M9391 has its own table, with bands running from 1e6 to 6.0e9.
            m_BandTable = M9391BandTable.Instance;
         }
         else if (instNFDatabase is BriroDor.PlatformDatabase.M9421InstNFDatabase)
         {
            // M9421 lists all 16 bands, Band0 to Band15, one for each entry of M9421BandTable.
            m_BandList = new NoiseFigureEnums.Band[]{NoiseFigureEnums.Band.Band0,
                                                    NoiseFigureEnums.Band.Band1, 
                                                    NoiseFigureEnums.Band.Band2,
                                                    NoiseFigureEnums.Band.Band3, 
                                                    NoiseFigureEnums.Band.Band4,
                                                    NoiseFigureEnums.Band.Band5,
                                                    NoiseFigureEnums.Band.Band6,
                                                    NoiseFigureEnums.Band.Band7,
                                                    NoiseFigureEnums.Band.Band8,
                                                    NoiseFigureEnums.Band.Band9,
                                                    NoiseFigureEnums.Band.Band10,
                                                    NoiseFigureEnums.Band.Band11,
                                                    NoiseFigureEnums.Band.Band12,
                                                    NoiseFigureEnums.Band.Band13,
                                                    NoiseFigureEnums.Band.Band14,
                                                    NoiseFigureEnums.Band.Band15 };
            // The M9421 band table is a singleton shared by every instance of this class.
            m_BandTable = M9421BandTable.Instance;
         }
      }

      /// <summary>
      /// GetInstNF.  returns instrument NF in dB
      /// </summary>
      /// <param name="freq"></param>
      /// <param name="preampOn"></param>
      /// <returns></returns>
      public double GetInstNF(double freq, bool preampOn)
      {
         // The preamp flag only chooses which table is read. Both tables are read against the same
         // NFFreqList.
         float[] instNFTable = preampOn ? m_InstNoiseFigureDatabase.InstNFTable : m_InstNoiseFigureDatabase.InstNFNoPATable;
         // Unlike match and NFE improvement, the frequency is neither clipped to m_MaxFreq nor
         // mapped to a band here.
         return UncertCalcUtils.GetSpecValueFromTable<float>(freq, m_InstNoiseFigureDatabase.NFFreqList, instNFTable);
      }


      /// <summary>
      /// GetInstMatch.  returns instrument match 
      /// </summary>
      /// <param name="freq"></param>
      /// <returns></returns>
      public double GetInstMatch(double freq)
      {
         // Clip the freq to the maximum value of the instrument.  If the freq exceeds the max freq
         // of the instrument there is a chance that the match  will not be retrieved. (From PXI ENR table).
         if (freq > m_MaxFreq)
         {
            // Example: with m_MaxFreq at 26.5e9, a request at 30e9 is looked up at 26.5e9.
            // Frequencies at or below the maximum pass unchanged.
            freq = m_MaxFreq;
         }


         // Lookup takes two steps: the band table turns the frequency into a band, then that band
         // is looked up against m_BandList in InstMatchTable.
         NoiseFigureEnums.Band band = UncertCalcUtils.GetBand(freq, m_BandTable);
         // Both m_BandList and the match table come from the setup chosen for this database type.
         return UncertCalcUtils.GetSpecValueFromTable(band, m_BandList, m_InstNoiseFigureDatabase.InstMatchTable);
      }

      /// <summary>
      /// GetInstNfeImprovement.  returns instrument NFE improvement in dB
      /// </summary>
      /// <param name="freq"></param>
      /// <returns></returns>
      public double GetInstNfeImprovement(double freq)
      {
         // Clip the freq to the maximum value of the instrument.  If the freq exceeds the max freq
         // of the instrument there is a chance that the match  will not be retrieved. (From PXI ENR table).
         if (freq > m_MaxFreq)
         {
            // Same clip as GetInstMatch, with the same m_MaxFreq limit.
            freq = m_MaxFreq;
         }

         // Same frequency-to-band step as GetInstMatch.
         NoiseFigureEnums.Band band = UncertCalcUtils.GetBand(freq, m_BandTable);
         // This reads NfeImprovementTable instead of InstMatchTable, with the same band list.
         return UncertCalcUtils.GetSpecValueFromTable(band, m_BandList, m_InstNoiseFigureDatabase.NfeImprovementTable);
      }

      /// <summary>
      /// Instrument gain uncertainty
      /// </summary>
      /// <returns></returns>
      public double GetInstGainUncertainty(double freq)
      {
         // A two-way split with no per-frequency table. A frequency exactly at HighBandStartFreq
         // counts as low band; only frequencies above it get the high-band value.
         return freq <= m_InstNoiseFigureDatabase.HighBandStartFreq ? m_InstNoiseFigureDatabase.LowBandGainUncertainty : m_InstNoiseFigureDatabase.HighBandGainUncertainty;
      }


      /// <summary>
      /// Instrument NF uncertainty
      /// </summary>
      /// <returns></returns>
      public double GetInstNFUncertainty(double enr)
      {
         // The ENR value, not a frequency, is looked up against NFUncertaintyEnrList and
         // NFUncertaintyTable. The trailing false is passed through to the lookup unchanged.
         return UncertCalcUtils.GetSpecValueFromTable<float>(enr, m_InstNoiseFigureDatabase.NFUncertaintyEnrList, m_InstNoiseFigureDatabase.NFUncertaintyTable, false);
      }
   }

}

/*
 * Declares a further set of LTE-TDD channel parameter classes for broadcast, control-format, DCI
 * and multicast channels, together with the DCI settings for downlink and uplink shared channels.
 * Ch_BCH and Ch_CFI here take precedence over the same-named classes imported from LteTddAdvanced,
 * because C# looks up types of the enclosing namespace before types brought in by using
 * directives. Unlike those classes, their Scrambling is a plain bool. Ch_DCI gathers the DCI
 * objects: an array of downlink entries and one object for each other kind. All members are
 * auto-properties with no checks.
 */
namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
    using BriroDor.Vsa;
    using BriroDor.Measurements.Lte.TddScp.LteTddAdvanced;
    using System;
    using System.Web;
    using System.Xml.Serialization;

    public class Ch_BCH : IParam
    {
        public bool State { get; set; }                
        public decimal Power { get; set; }                
        public bool AutoMasterInformationBlock { get; set; }                
        public bool CodingState { get; set; }                
        public string Data { get; set; }    
      
        public bool Scrambling { get; set; }                
        public int SFNStartNumber { get; set; }
    }

    public class Ch_CFI : IParam
    {
        public string Name { get; set; }                
        public ChannelType Type { get; set; }                
        public bool State { get; set; }                
        public decimal Power { get; set; }    
       
        public bool Scrambling { get; set; }
    }

    /// <summary>
    /// DlschDciParam is an array, while the uplink, RACH, uplink power control and user-defined DCI
    /// settings are single objects.
    /// </summary>
    public class Ch_DCI :IDci
    {
        public bool State { get; set; }        
        public decimal Power { get; set; }        
        public bool Scrambling { get; set; }
        public int[] PdcchAllocation { get; set; }        
        public Ch_DLSCH_DCI[] DlschDciParam { get; set; }        
        public Ch_ULSCH_DCI UlschDciParam { get; set; }        
        public Ch_RACH_DCI RachDciParam { get; set; }        
        public Ch_ULPC_DCI UlpcDciParam { get; set; }        
        public Ch_USERDEF_DCI UserDefDciParam { get; set; }
    }  

    /// <summary>
    /// Implements no interface, so it cannot be passed where IParam is expected. AllocBitmap is an
    /// int array whose length nothing here fixes.
    /// </summary>
    public class Ch_MCH
    {
        public bool State { get; set; }        
        public int MBSFNAreaID { get; set; }        
        public decimal MBSFNRSPower { get; set; }        
        public int NumOfPDCCHSymbols { get; set; }        
        public int[] AllocBitmap { get; set; }        
        public decimal PMCHPower { get; set; }
    } 

    /// <summary>
    /// One downlink DCI entry; Ch_DCI.DlschDciParam holds several, each with its own TxParam array.
    /// </summary>
    public class Ch_DLSCH_DCI
    {
        public bool State { get; set; }                
        public int MappingIndex { get; set; }                
        public DciFormat Format { get; set; }                
        public int DataInfoSize { get; set; }                
        public int DataPaddingSize { get; set; }                
        public int RNTI { get; set; }                
        public PdcchUETxAntenna UETxAntenna { get; set; }                
        public PdcchSearchSpace SearchSpace { get; set; }                
        public DciTxCouple DciTxCouple { get; set; }                
        public Ch_DLSCH_PDCCH_Tx[] TxParam { get; set; }
    }

    /// <summary>
    /// Uplink DCI entry. Unlike the downlink entry, it carries the PUSCH hopping mode, type, offset
    /// and subband count alongside the DCI format and sizes.
    /// </summary>
    public class Ch_ULSCH_DCI
    {        
        public bool State { get; set; }                
        public DciFormat Format { get; set; }                
        public int DataInfoSize { get; set; }                
        public int DataPaddingSize { get; set; }                
        public int RNTI { get; set; }                
        public PdcchUETxAntenna UETxAntenna { get; set; }                
        public PdcchSearchSpace SearchSpace { get; set; }                
        public FrequencyHoppingMode PuschHoppingMode { get; set; }                
        public FrequencyHoppingType PuschHoppingType { get; set; }                
        public int PuschHoppingOffset { get; set; }                
        public int PuschHoppingSubbands { get; set; }                
        public Ch_ULSCH_PDCCH_Tx[] TxParam { get; set; }
    }
}

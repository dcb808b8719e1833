/*
 * Gives the base restart logic the RTSA settings and dependencies it ranks below, and adds no
 * behaviour beyond passing that list on.
 */
namespace BriroDor.Measurements.Rtsa
{
    using BriroDor.GPSA.Deps;
    using BriroDor.InstInterfaces;

    /// <summary>
    /// RTSA restart dependencies
    /// </summary>
    public class RestartDepInfo : BaseRestartDepInfo
    {
        /// <summary>
        /// Entries mix dependency names, such as "RBWDepInfo" (the name RbwDepInfo passes to its
        /// base), with parameter keys such as "RtsaRBWs" and "DensityResultState". A setting only
        /// counts here if its exact name appears in this list.
        /// </summary>
        static string[] superiors = 
            {"Continuous Mode", "MaxPersistence", "RtsaRefLevelDepInfo", "RefLevelDepInfo", "RtsaRBWShape", "RtsaRBWs", "RBWDepInfo",
            "RtsaViewMenuDepInfo", "YScalePerDiv", "Persistence", "YScaleTypeDepInfo", "PvtSweepTimeDepInfo", "RtsDetectorDepInfo", 
            "RtsDetectorAutoDepInfo", "PvtDetectorDepInfo", "PvtDetectorAutoDepInfo", "TraceTypeDepInfo", "UpdateFrequencyDepInfo", 
            "UpdateFrequencyAutoDepInfo", "LimitSpectrogramUpdateDepInfo", "DigitalBusWidebandDepInfo", "DigitalBusWidebandDataDepInfo", 
            "DigitalBusMark1DepInfo", "DigitalBusMark2DepInfo", "DigitalBusMark1StateDepInfo", "DigitalBusMark2StateDepInfo", 
            "DigitalBusLvdsOutDepInfo", "DensityResultState", "SpectrogramResultState", "SweptMeasResult", "TraceZoomState", 
            "PvtResultState", "UseWbDuplexDifDepInfo", "PvtSpanDepInfo", "RtsaIfOutDepInfo", "CoupleTrigToNumTracesDepInfo"
            };

        /// <summary>
        /// Constructor sets up dependencies
        /// </summary>
        /// <param name="dict"></param>
        public RestartDepInfo(IDataDictionary dict)
            :
            base(dict, superiors)
        {

        }
    }
}

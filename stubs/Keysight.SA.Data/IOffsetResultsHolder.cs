// Stand-in for the host platform's data model: IOffsetResultsHolder (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public interface IOffsetResultsHolder
    {
        bool CurrentPsdUnitBwIsMHz { get; set; }
        string Filter { get; set; }
        double IntegBw { get; set; }
        double LowerAbsPsd { get; set; }
        double LowerDBc { get; set; }
        double LowerDBm { get; set; }
        double LowerPsdInDBmPerHz { get; }
        double LowerPsdInDBmPerMHz { get; }
        double LowerRefPowerDBm { get; set; }
        double LowerRefPsdDBmPerHz { get; set; }
        double LowerRefPsdDBmPerMHz { get; set; }
        global::System.Collections.Generic.IList<int> LowerReferenceCarrierIndices { get; set; }
        double LowerRelPsdInDB { get; set; }
        bool LowerResultAvailable { get; }
        bool LowerTestPass { get; set; }
        double Offset { get; set; }
        double OffsetFrequency { get; set; }
        global::BriroDor.Types.OffsetGroup OffsetGroup { get; set; }
        global::Keysight.SA.Data.OffsetPowerRefType PowerRefType { get; set; }
        double UpperAbsPsd { get; set; }
        double UpperDBc { get; set; }
        double UpperDBm { get; set; }
        double UpperPsdInDBmPerHz { get; }
        double UpperPsdInDBmPerMHz { get; }
        double UpperRefPowerDBm { get; set; }
        double UpperRefPsdDBmPerHz { get; set; }
        double UpperRefPsdDBmPerMHz { get; set; }
        global::System.Collections.Generic.IList<int> UpperReferenceCarrierIndices { get; set; }
        double UpperRelPsdInDB { get; set; }
        bool UpperResultAvailable { get; }
        bool UpperTestPass { get; set; }
    }
}

using System.Collections.Generic;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr;

/// <summary>
/// The results of an ACP measurement as its results holder keeps them: the carriers and the outer
/// and inner offsets, with the flags that tell whether they are ready.
/// </summary>
public interface IAcpResultsHolder
{
    ICarrierResultsHolder[] CarrierResults { get; set; }
    IOffsetResultsHolder[] InnerOffsetResults { get; set; }
    bool IsDataReady { get; set; }
    bool IsEntireDataReady { get; set; }
    IOffsetResultsHolder[] OffsetResults { get; set; }
}

/// <summary>
/// The results of one offset pair, lower and upper side, with the offset it belongs to.
/// </summary>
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
    IList<int> LowerReferenceCarrierIndices { get; set; }
    double LowerRelPsdInDB { get; set; }
    bool LowerResultAvailable { get; }
    bool LowerTestPass { get; set; }
    Offset Offset { get; set; }
    double OffsetFrequency { get; set; }
    OffsetGroup OffsetGroup { get; set; }
    OffsetPowerRefType PowerRefType { get; set; }
    double UpperAbsPsd { get; set; }
    double UpperDBc { get; set; }
    double UpperDBm { get; set; }
    double UpperPsdInDBmPerHz { get; }
    double UpperPsdInDBmPerMHz { get; }
    double UpperRefPowerDBm { get; set; }
    double UpperRefPsdDBmPerHz { get; set; }
    double UpperRefPsdDBmPerMHz { get; set; }
    IList<int> UpperReferenceCarrierIndices { get; set; }
    double UpperRelPsdInDB { get; set; }
    bool UpperResultAvailable { get; }
    bool UpperTestPass { get; set; }
}

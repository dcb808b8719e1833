namespace BriroDor.Measurements.MarkerDepInfos;

/// <summary>
/// Imported by WcdmaRho/RhoWcdmaMeasurement.cs under a name that none of its code uses; no
/// member is called.
/// </summary>
public delegate void MarkerActionHandler();

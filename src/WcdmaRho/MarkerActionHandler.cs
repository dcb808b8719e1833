namespace BriroDor.Measurements.MarkerDepInfos;

public delegate void MarkerActionHandler();

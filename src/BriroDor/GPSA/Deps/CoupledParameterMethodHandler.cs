namespace BriroDor.Measurements;

/// <summary>
/// Imported by BriroDor/GPSA/Deps/GpsaDeps.cs under a name that none of its code uses; no
/// member is called.
/// </summary>
public delegate void CoupledParameterMethodHandler();

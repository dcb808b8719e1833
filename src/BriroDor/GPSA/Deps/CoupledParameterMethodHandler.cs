namespace BriroDor.Measurements;

public delegate void CoupledParameterMethodHandler();

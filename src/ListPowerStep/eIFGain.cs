namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>Specify IF gain setting</summary>
    public enum eIFGain
    {
        ////<summary>Specify autoranging IF gain</summary>
        Autorange = 0,
        ////<summary>Specify high IF gain</summary>
        High = 1,
        ////<summary>Specify low IF gain</summary>
        Low = 2
    }
}

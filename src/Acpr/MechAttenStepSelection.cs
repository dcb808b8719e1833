namespace BriroDor.Measurements.Acpr
{
    // *************************************************************************
    // Synopsis:            MechAttenStepSelection
    // Description:         Mechanical attenuation step size selection
    // *************************************************************************
    
    /// <summary>
    /// Mechanical Attenuation Step Size Selection
    /// </summary>
    public enum MechAttenStepSelection
    {
        /// <summary>
        /// 2db step size
        /// </summary>
        DB2,

        /// <summary>
        /// 10db step size
        /// </summary>
        DB10
    }
}

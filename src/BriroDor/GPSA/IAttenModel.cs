using BriroDor.GpsaTypes;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Strategy to implement attenuator control.
    /// </summary>
    public interface IAttenModel
    {
        /// <summary>
        /// Determines whether this attenuator control model satisfies the required
        /// attenuation and other criteria relevant to this specific model.  If possible,
        /// will also realize the required attenuation as state in the instrument.
        /// </summary>
        /// <param name="requiredAtten">The attenuation level to satisfy.</param>
        /// <param name="spec">The frequency / trace state to consult in determining
        /// whether the given state satisfies the requirements of the model.</param>
        /// <param name="bandSpec">not used but required for BandAttenControl</param>
        /// <param name="atten">On successful return contains the attenuation settings necessary
        /// to realize the required attenuation</param>
        /// <returns>true if the attenuation settings will satisfy the required atten.
        /// false otherwise.</returns>
        bool RealizeAttenuation(SweepParms spec, AutoLevelCore.BandSpec bandSpec, double requiredAtten, out AttenSettings atten);
    }
}

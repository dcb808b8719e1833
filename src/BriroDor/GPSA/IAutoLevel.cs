using System;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Contract for the AutoLevel class.
    /// </summary>
    public interface IAutoLevel : IDisposable
    {
        /// <summary>
        /// Main autolevel method. IAutolevel assumes ownership of the given <see cref="SweepParms" />
        /// object.
        /// </summary>
        /// <param name="instrumentState">A copy-constructed clone of the desired instrument
        /// frequency and trace state.</param>
        /// <returns>AutoLevelResults</returns>
        AutoLevelResults Execute(SweepParms instrumentState);

        /// <summary>
        /// Aborts an autolevel at extremely unpredictable times.
        /// </summary>
        void Abort();
    }
}

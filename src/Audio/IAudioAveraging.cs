/*
 * Declares a contract that exposes a read-only integer averaging counter.
 */
namespace BriroDor.Measurements.Audio
{
   public interface IAudioAveraging
    {
        int AvgCounter
        {
            get;
        }

    }
}

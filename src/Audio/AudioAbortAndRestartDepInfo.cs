/*
 * Audio dependency info that hands its measurement and superior names unchanged to the general
 * abort-and-restart base.
 */
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.Audio
{
    public class AudioAbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
    {
        public AudioAbortAndRestartDepInfo(IMeasurement meas, string[] m_superiors) : base(meas, m_superiors) { }
    }
}

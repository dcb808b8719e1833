/*
 * Keeps the MirrorSpectrum enum and the boolean Spectrum alias consistent in both directions, with
 * INVert paired with true and everything else with false. FirstChange pushes the enum into the
 * alias. Adjust, run with SpectrumDepInfo as its superior, pushes the alias back into the enum.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// Keeps the MirrorSpectrum setting and its boolean Spectrum alias in step.
    /// </summary>
    public class MirrorSpectrumDepInfo : DataObjDepInfo
    {
        public MirrorSpectrumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.MirrorSpectrum), data, m_superiors)
        {
            // This is the same parameter the base constructor receives as the external object,
            // held here with its enum type.
            m_MirrorSpectrum = _data.SafeGet<IEnumParameter>(NameStrings.MirrorSpectrum);
            m_SpectrumAlias = _data.SafeGet<IBooleanParameter>(NameStrings.Spectrum);
        }

        /// <summary>
        /// Support the First Change function
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Any enum value other than INVert, not only NORMal, sets the alias to false.
            if ((MirrorSpectrum)m_MirrorSpectrum.Value == MirrorSpectrum.INVert)
            {
                m_SpectrumAlias.Value = true;
            }
            else
            {
                m_SpectrumAlias.Value = false;
            }

        }
        /// <summary>
        /// Support the Adjust function
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (m_SpectrumAlias.Value)
            {
                m_MirrorSpectrum.Value = MirrorSpectrum.INVert;
            }
            else
            {
                // A false alias always becomes NORMal, so any non-INVert value set through the
                // enum comes back as NORMal after a round trip.
                m_MirrorSpectrum.Value = MirrorSpectrum.NORMal;
            }
        }
        private static Type[] m_superiors = new Type[] { typeof(SpectrumDepInfo) };
        private IEnumParameter m_MirrorSpectrum;
        private IBooleanParameter m_SpectrumAlias;
    }
}

/*
 * Keeps the WLAN reference-filter options consistent. RefFilterDepInfo wraps the RefFilterType
 * enum, and AlphaBtDepInfo names it as its superior and rescales the EqFilterAlpha range to the
 * chosen filter. AlphaBtDepInfo clamps the alpha once when it is constructed, and each run of
 * Adjust resets the range and the value. FFTLengthDepInfo stands alone with no superiors and snaps
 * FFTLength to one of two sizes.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.CombinedWlan
{
	/// <summary>
    /// RMS measurement ref filter parameter dependency class
    /// </summary>
    public class RefFilterDepInfo : DataObjDepInfo
    {
        public RefFilterDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IEnumParameter>("RefFilterType"), data)
        { }
    }// end of class RefFilterDepInfo

	/// <summary>
    /// RMS measurement alpha bt parameter dependency class
    /// </summary>
    public class AlphaBtDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Cached EqFilterAlpha parameter; Adjust fetches it again from _data at its start instead
        /// of relying on the copy taken in the constructor.
        /// </summary>
        private IDoubleParameter m_AlphaBt = null;

        static Type[] m_superiors = new Type[] { typeof(RefFilterDepInfo) };

        public AlphaBtDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IDoubleParameter>("EqFilterAlpha"), data, m_superiors)
        {
            // Only the current value is clamped here and MaxValue is left alone: Gaussian caps at
            // 100 (150 becomes 100) and raised cosine at 1 (2.0 becomes 1); any other filter type
            // leaves the value unchanged.
            m_AlphaBt = (IDoubleParameter)_data.SafeGet("EqFilterAlpha");
            IEnumParameter refFilterType = (IEnumParameter)_data.SafeGet("RefFilterType");
            if (((SenseStateFactory.RefFilterType)refFilterType.Value) == SenseStateFactory.RefFilterType.GAUSSIAN)
            {
                if (m_AlphaBt.Value > 100)
                    m_AlphaBt.Value = 100;
            }
            else if (((SenseStateFactory.RefFilterType)refFilterType.Value) == SenseStateFactory.RefFilterType.RAISED_COS)
            {
                if (m_AlphaBt.Value > 1)
                    m_AlphaBt.Value = 1;
            }
        }

        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        {
            m_AlphaBt = (IDoubleParameter)_data.SafeGet("EqFilterAlpha");
            IEnumParameter refFilterType = (IEnumParameter)_data.SafeGet("RefFilterType");

            // Unlike the constructor, each matching branch discards the user's alpha and reloads
            // the default 0.5, so a filter change never keeps an old alpha; an unmatched filter
            // type changes nothing.
            if (((SenseStateFactory.RefFilterType)refFilterType.Value) == SenseStateFactory.RefFilterType.GAUSSIAN)
            {
                m_AlphaBt.MaxValue = 100;
                m_AlphaBt.DefaultValue = 0.5;
                m_AlphaBt.Value = m_AlphaBt.DefaultValue;
            }
            else if (((SenseStateFactory.RefFilterType)refFilterType.Value) == SenseStateFactory.RefFilterType.RAISED_COS)
            {
                m_AlphaBt.MaxValue = 1;
                m_AlphaBt.DefaultValue = 0.5;
                m_AlphaBt.Value = m_AlphaBt.DefaultValue;
            }
        }

    }// end of class AlphaBtDepInfo

    /// <summary>
    /// RMS measurement FFT length parameter dependency class
    /// </summary>
    public class FFTLengthDepInfo : DataObjDepInfo
    {
        private IIntParameter m_FFTLength;

        public FFTLengthDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IIntParameter>("FFTLength"), data)
        {
            m_FFTLength = (IIntParameter)_data.SafeGet("FFTLength");
        }

        /// <summary>
        /// First time change function definition.
        /// </summary>
        public override void FirstChange()
        {
            // Values up to 64 become 64 and anything larger becomes 128, e.g. 32 gives 64 and 100
            // gives 128; Adjust below is empty, so this is the only place FFTLength is corrected.
            if (m_FFTLength.Value <= 64)
                m_FFTLength.Value = 64;
            else m_FFTLength.Value = 128;
        }

        /// <summary>
        /// Adjust function definition.
        /// </summary>
        public override void Adjust()
        { }
    }// end of class FFTLengthDepInfo
}

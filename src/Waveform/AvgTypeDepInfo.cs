/*
 * Keeps the waveform average type in step with the band-function markers while its auto flag is
 * set. The constructor looks up the average-type parameter, its auto flag, and the marker state
 * and function-type arrays. It passes the types in m_superiors to the base as superiors. A direct
 * edit goes through FirstChange, which clears auto so that later Adjust calls leave the chosen
 * type alone.
 */
using BriroDor.Application;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Average type DepInfo: selects RMS averaging while any band function marker is on.
    /// </summary>
    public class AvgTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Adjust reads indexes 0 through 11 of both marker arrays, so each array must hold at
        /// least this many elements.
        /// </summary>
        private const int MarkerCount = 12;

        private IEnumParameter m_avgType;
        private IBooleanParameter m_avgTypeAuto;
        private IBooleanParameterArray m_mkrState;
        private IEnumParameterArray m_mkrFunctionType;
        static private System.Type[] m_superiors = new System.Type[] { typeof(AvgTypeAutoDepInfo), typeof(MarkerModeDepInfo), typeof(MarkerFunctionTypeDepInfo) };

        /// <summary>
        ///Constructor
        /// </summary>
        /// <param name="data">The instance containing the externalObject.</param>
        public AvgTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Average Type"), data, m_superiors)
        {
            m_avgType = _externalObj as IEnumParameter;
            m_avgTypeAuto = data.SafeGet<IBooleanParameter>("Average Type Auto");
            m_mkrState = data.SafeGet<IBooleanParameterArray>("WAV_MarkerState");
            m_mkrFunctionType = data.SafeGet<IEnumParameterArray>("WAV_MarkerFunctionType");
            ConnectDataTouchedEvent();
        }

        /// <summary>
        /// A direct change of the average type turns its auto state off.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            m_avgTypeAuto.Value = false;
        }

        /// <summary>
        /// Implement Adjust method
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (m_avgTypeAuto.Value)
            {
                // For example, with auto on and marker 4 on with a band function other than Off,
                // the loop sets Rms and returns at index 4. If every marker is off or set to Off,
                // the loop falls through and the default is restored.
                for (int marker = 0; marker < MarkerCount; marker++)
                {
                    if (m_mkrState[marker].Value && (eBandFunctionType)m_mkrFunctionType[marker].Value != eBandFunctionType.Off)
                    {
                        m_avgType.Value = AverageStateFactory.AverageType.Rms;
                        return;
                    }
                }
                m_avgType.Value = m_avgType.DefaultValue;
            }
        }
    }
}

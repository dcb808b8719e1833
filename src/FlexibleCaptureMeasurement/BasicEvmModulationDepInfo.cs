namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Applies fixed limit and digital IF bandwidth defaults when the modulation format is switched
    /// to EDGE 8PSK or GMSK; other formats leave them as they are.
    /// </summary>
    public class BasicEvmModulationDepInfo : DataObjDepInfo
    {
        #region private members

        private IDoubleParameter m_limitSymbolError;
        private IDoubleParameter m_limitFreqError;
        private IEnumParameter m_RefFilter;
        private IDoubleParameter m_FilterAlpha;
        private IDoubleParameter m_digitalIfBw;

        #endregion

        public BasicEvmModulationDepInfo(IDataDictionary dd)
            : base((IParameter) dd["Basic Evm Modulation Format"], dd)
        {
            m_limitSymbolError = _data.SafeGet<IDoubleParameter>("Basic Evm Limit Symbol Error");
            m_RefFilter = _data.SafeGet<IEnumParameter>("Basic Evm Ref Filter");
            m_FilterAlpha = _data.SafeGet<IDoubleParameter>("Basic Evm Filter Alpha");
            m_limitFreqError = _data.SafeGet<IDoubleParameter>("Basic Evm Limit Freq Error");
            m_digitalIfBw = _data.SafeGet<IDoubleParameter>("Basic Evm Digital IFBW");
        }

        public override void FirstChange()
        {
            // Base processing runs first; the defaults below then overwrite any limit or bandwidth
            // values carried in with the format change.
            base.FirstChange();
            if ((ListSequencerBasicEvmModulationFormat)_externalObj.Value == ListSequencerBasicEvmModulationFormat.EDGE8PSK)
            {
                // fix SD00020852: Limit and IFBW are not set correctly after changing the modulation type
                m_limitSymbolError.Value = 27;
                m_limitFreqError.Value = 27;
                m_digitalIfBw.Value = 600000;
                // code is just refer to upstream code which is the part of MeasCoreModulation measurement
                // attention: if upstream code is changed, corresponding code here should also be changed too.
            }
            else if ((ListSequencerBasicEvmModulationFormat)_externalObj.Value == ListSequencerBasicEvmModulationFormat.GMSK)
            {
                // fix SD00020852: Limit and IFBW are not set correctly after changing the modulation type
                m_limitSymbolError.Value = 40;
                m_limitFreqError.Value = 40;
                m_digitalIfBw.Value = 5000000;

                // code is just refer to upstream code which is the part of MeasCoreModulation measurement
                // attention: if upstream code is changed, corresponding code here should also be changed too.
            }
        }
    }
}

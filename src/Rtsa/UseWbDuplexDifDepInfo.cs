using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This dep checks to see if a reset on this setting is pending via the DefaultEnableState member.
    /// If so, the Value is reset to its Default.
    /// </summary>
    class UseWbDuplexDifDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _useWbDifDuplex;

        public UseWbDuplexDifDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(@"UseWBDIFDuplex"), data, null, "UseWbDuplexDifDepInfo")
        {
            _useWbDifDuplex = data.SafeGet<IBooleanParameter>(@"UseWBDIFDuplex");
        }

        /// <inheritdoc />
        public override void Adjust()
        {
            // Resets only when the default enable state is false and the value is currently true;
            // otherwise it does nothing.
            if (!_useWbDifDuplex.DefaultEnableState && _useWbDifDuplex.Value)
            {
                // Enabled is saved and temporarily forced on because the value is written while
                // the parameter is enabled; it is then restored to its prior state.
                bool isEnabled = _useWbDifDuplex.Enabled;

                if (!_useWbDifDuplex.Enabled)
                    _useWbDifDuplex.Enabled = true;

                // Fires events in the SCPI queue which appends this to the queue.
                _useWbDifDuplex.Value = _useWbDifDuplex.DefaultValue;
                _useWbDifDuplex.Enabled = isEnabled;
            }
        }
    }
}

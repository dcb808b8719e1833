using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace Keysight.SA.Measurements.PAvT
{
    /// <summary>
    /// This <see cref="StateFactoryBase"/> creates the factories associated with the Modulation Analysis Source measurement setup.
    /// </summary>
    [DesignerCategory("")]
    internal class VmaWidebandObtPAvTMeasSetupStateFactory : StateFactoryBase
    {
        // Apollo designs use a 1 MHz offset on the center frequency due to the way IF routing works
        // Note - this is determined by an actual multiplier value in the firmware, and needs to be changed if/when
        //        Apollo is re-visited.
        private const double PAVT_FREQ_SHIFT = 1e6;

        /// <summary>
        /// Read by the measurement under the key "FreqShift".
        /// </summary>
        protected IFrequencyParameter _freqShift;

        /// <summary>
        /// The constructor
        /// </summary>
        public VmaWidebandObtPAvTMeasSetupStateFactory(IDataDictionary state, string measNode)
            : base("VmaWidebandObtPAvTMeasSetupStateFactory")
        {
            CreateParameters();
            ConnectScpi(measNode);
        }   // end of - VmaWidebandObtPAvTMeasSetupStateFactory()

        /// <summary>
        /// Creates the parameters.
        /// </summary>
        protected virtual void CreateParameters()
        {
            // The range is 0 to 10 GHz, with a 1 MHz default. The value is saved with the
            // measurement mode.
            _freqShift = new FrequencyParameter
            {
                DisplayName = "Center Frequency Shift",
                MinValue = 0,
                MaxValue = 10e9,
                DefaultValue = PAVT_FREQ_SHIFT,
                Value = PAVT_FREQ_SHIFT,
                SaveRecallType = SaveRecallType.MeasMode,
                Key = "FreqShift"
            };
        }   // end of - CreateParameters()

        /// <summary>
        /// Connects SCPI
        /// </summary>
        protected virtual void ConnectScpi(string measNode)
        {
            string node = "[:SENSe]:" + measNode;
            // The shift is reachable only through the SERVice production node. The [:SENSe] node
            // built above is not used for it.
            string prodNode = "SERVice[:PRODuction]:" + measNode;
            // Add platform-specific Scpi Command codes
            SetScpiCommand(_freqShift, prodNode + ":FREQuency:SHIFt");
        }   // end of - ConnectScpi
    }
}

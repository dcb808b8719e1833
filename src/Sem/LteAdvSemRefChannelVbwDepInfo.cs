/*
 * Drives one device's reference-channel video bandwidth, chosen by an index into the ChanVideoBW,
 * ChanVideoBWAuto, ChanResBW and ChanVbwRbwRatio arrays. A direct VBW edit switches that device's
 * auto flag off. In auto mode, Adjust recomputes VBW as RBW times the VBW/RBW ratio. Subclasses
 * supply the index, superior names and dependency name.
 */
namespace BriroDor.Measurements.Sem
{
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using global::Common.DR;

    public class LteAdvSemRefChannelVbwDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This index selects the same element in every per-device array read here: 0 for BTS, 1
        /// for MS.
        /// </summary>
        private readonly int _deviceIndex;

        public LteAdvSemRefChannelVbwDepInfo(IDataDictionary dictionary, int deviceIndex, string[] superiors, string depInfoName)
            : 
            base(ExtractExternalObject(dictionary, deviceIndex), dictionary, superiors, depInfoName)
        {
            _deviceIndex = deviceIndex;

            this.ConnectDataTouchedEvent();
        }

        /// <summary>
        /// This method must be static because it is evaluated inside the base constructor call,
        /// where instance members cannot yet be used.
        /// </summary>
        private static IFrequencyParameter ExtractExternalObject(IDataDictionary dictionary, int deviceIndex)
        {
            IFrequencyParameterArray chanVideoBW = dictionary.SafeGet<IFrequencyParameterArray>("ChanVideoBW");
            return chanVideoBW[deviceIndex];
        }

        private static int BoolToDeviceIndex(bool isBts)
        {
            return isBts ? 0 : 1;
        }

        public override void FirstChange()
        {
            // A direct VBW change means the user chose a value, so only this device's auto flag is
            // cleared.
            IBooleanParameterArray chanVideoAuto = _data.SafeGet<IBooleanParameterArray>("ChanVideoBWAuto");

            chanVideoAuto[_deviceIndex].Value = false;
        }

        public override void Adjust()
        {
            IBooleanParameterArray chanVideoAuto = _data.SafeGet<IBooleanParameterArray>("ChanVideoBWAuto");

            if (chanVideoAuto[_deviceIndex].Value)
            {
                IFrequencyParameter extValue = (IFrequencyParameter)ExternalObject;

                IFrequencyParameterArray chanResBw = _data.SafeGet<IFrequencyParameterArray>("ChanResBW");
                IDoubleParameterArray chanVbwRbwRatio = _data.SafeGet<IDoubleParameterArray>("ChanVbwRbwRatio");

                // For example, RBW 30000 and ratio 3 give a VBW of 90000. In manual mode the value
                // is left as set.
                extValue.Value = chanResBw[_deviceIndex].Value * chanVbwRbwRatio[_deviceIndex].Value;
            }
        }
    }
}

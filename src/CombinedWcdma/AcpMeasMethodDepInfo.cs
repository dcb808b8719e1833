/*
 * Applies preset resolution bandwidth and sweep time values when the ACP measurement method
 * parameter is first changed.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using static BriroDor.MAC.CombinedWcdma;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    public class AcpMeasMethodDepInfo : DataObjDepInfo
    {
        public AcpMeasMethodDepInfo(IDataDictionary dic) : base(dic.SafeGet<Keysight.SA.Data.IEnumParameter>("AcpMeasMethod"), dic) { }

        /// <summary>
        /// Each known method writes a fixed pair; for example, Fast sets Resolution Band Width to
        /// 390000 and Sweep Time to 0.0075. Any other enum value leaves both untouched. Both
        /// parameters are looked up before the switch, whichever method is chosen.
        /// </summary>
        public override void FirstChange()
        {
            Keysight.SA.Data.IFrequencyParameter rbw = _data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Resolution Band Width");
            Keysight.SA.Data.ITimeParameter swp = _data.SafeGet<Keysight.SA.Data.ITimeParameter>("Sweep Time");
            switch ((AcpMeasMethod)_externalObj.Value)
            {
                case AcpMeasMethod.IbwSpeed:
                    rbw.Value = 100000;
                    swp.Value = 0.029;
                    break;
                case AcpMeasMethod.IbwRange:
                    rbw.Value = 27000;
                    swp.Value = 0.108;
                    break;
                case AcpMeasMethod.Fast:
                    rbw.Value = 390000;
                    swp.Value = 0.0075;
                    break;
            }
        }
    }
}

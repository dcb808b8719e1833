/*
 * Copies the common view selection back into AcprViewNumSelection, the reverse of
 * McAcpViewSwitchDepInfo.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Dependency switch for View Number Selections
    /// </summary>
    internal class McAcpViewSwitchNselDepInfo : DataObjDepInfo
    {
        public McAcpViewSwitchNselDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IIntParameter>("AcprViewNumSelection"), dic,
            typeof(McAcpViewSwitchDepInfo))
        { }

        public override void Adjust()
        {
            IEnumParameter commonViewSelection = _data.SafeGet<IEnumParameter>("CommonAcprViewSelection");
            IIntParameter acprViewNumSelection = _data.SafeGet<IIntParameter>("AcprViewNumSelection");

            // The view number becomes the enum member's underlying integer, so it falls within the
            // parameter's 1 to 2 range only if the members are numbered that way.
            acprViewNumSelection.Value = (int)commonViewSelection.Value;
        }
    }
}

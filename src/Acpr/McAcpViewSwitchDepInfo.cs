/*
 * Keeps CommonAcprViewSelection in step with AcprViewNumSelection: Adjust maps the current view
 * number onto the common view enum. McAcpViewSwitchNselDepInfo is its pair and maps the other way.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Acpr
{

    /// <summary>
    /// Dependency switch for common view switching 
    /// </summary>
    internal class McAcpViewSwitchDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Passes the common view parameter and the type of the reverse dependency to the base, so
        /// the two classes name each other.
        /// </summary>
        public McAcpViewSwitchDepInfo(IDataDictionary dic)
            : base(dic.SafeGet<IEnumParameter>("CommonAcprViewSelection"), dic,
            typeof(McAcpViewSwitchNselDepInfo))
        { }

        public override void Adjust()
        {
            IEnumParameter commonViewSelection = _data.SafeGet<IEnumParameter>("CommonAcprViewSelection");
            IIntParameter acprViewNumSelection = _data.SafeGet<IIntParameter>("AcprViewNumSelection");

            int viewNumber = acprViewNumSelection.Value;
            switch ( viewNumber )
            {
                // Any number other than 2, including 1, selects the result trace; for example, 2
                // gives CarrierInformation and 1 gives ResultTrace.
                default:
                    {
                        commonViewSelection.Value = CommonAcprViewSelection.ResultTrace;
                        break;
                    }
                case 2:
                    {
                        commonViewSelection.Value = CommonAcprViewSelection.CarrierInformation;
                        break;
                    }
            }

            
        }
    }
}

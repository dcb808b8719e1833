using BriroDor.Application.ResourceCatalog.files;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle the dependency between AnalogFilterBwccState and AnalogFilterBwcc
    /// </summary>
    public class AnalogFilterBwccStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// constructor for analog filter bwcc state dependency info
        /// </summary>
        /// <param name="data">Datadictionary</param>
        public AnalogFilterBwccStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(CE.Acq.AnalogFilterBwccStateTag), data, _superiors)
        {
            // The auto flag drives which filter value Adjust writes.
            _AnalogFilterBwccAuto = data.SafeGet<IBooleanParameter>(CE.Acq.AnalogFilterBwccAutoTag);
            ConnectDataTouchedEvent();
        }
        /// <summary>
        /// if it is first time to change the state, turn auto off
        /// </summary>
        public override void FirstChange()
        {
            // A direct change of the state by the user turns auto off, so the manual choice is not
            // overwritten on the next Adjust.
            base.FirstChange();
            _AnalogFilterBwccAuto.Value = false;
        }

        /// <summary>
        /// Adjust the stateparameter of analog filter bwcc 
        /// </summary>
        public override void Adjust()
        {
            // Auto off selects F36 and auto on selects F80; the state is always rewritten from the
            // auto flag.
            base.Adjust();
            if (_AnalogFilterBwccAuto.Value == false)
            {
                _externalObj.Value = AnalogFilterBwcc.F36;
            }
            else
            {
                _externalObj.Value = AnalogFilterBwcc.F80;
            }
        }

        /// <summary>
        /// auto state parameter of analog filter bwcc
        /// </summary>
        private IBooleanParameter _AnalogFilterBwccAuto;
        /// <summary>
        /// Depending on the AnalogFilterBwccAutoDepInfo
        /// </summary>
        private static System.Type[] _superiors = { typeof(AnalogFilterBwccAutoDepInfo) };
    }
}

using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Rtsa
{/// <summary>
 /// This class is to make the "Peak Table View On/Off" off when  RtsaViewMenu is set to other  input modes.
 /// </summary>
    public class RtsaPeakTableViewDepInfo : PeakTableViewDepInfo
    {
        private IEnumParameter _rtsaViewMenu;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="measInfo"></param>
        public RtsaPeakTableViewDepInfo(IDataDictionary data, IMeasurementInfo measInfo)
            : base(data, measInfo)
        {
            _rtsaViewMenu = data.SafeGet<IEnumParameter>("RtsaViewMenu");
        }

        /// <summary>
        /// When PeakTableView (search, details, normal) is on, display "Peak Table View On/Off"  is disabled 
        /// unless RtsaViewMenu is set to "Power Spectrum".
        /// </summary>

        public override void Adjust()
        {
            // With the display disabled nothing is adjusted, not even the base peak table logic.
            if (!_displayEnable.Value)
                return;
            // The base class sets enablement first; this override may only narrow it further.
            base.Adjust();

            RtsaViewMenu rtsamenuState = (RtsaViewMenu)_rtsaViewMenu.Value;
            // The Power Spectrum view is the only one that keeps the peak table toggle as the base
            // left it.
            if (rtsamenuState == RtsaViewMenu.PowerSpectrum)
                return;

            _peakTableViewOn.Enabled = false;
        }


    }
}

using Keysight.SA.Data;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// This class is to make the "Marker Table View On/Off" off when  RtsaViewMenu is set to other  input modes.
    /// </summary>
    public class RtsaMarkerTableViewDepInfo : MarkerTableViewDepInfo
    {
        private IEnumParameter _rtsaViewMenu;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="measInfo"></param>
        public RtsaMarkerTableViewDepInfo(IDataDictionary data, IMeasurementInfo measInfo)
            : base(data, measInfo)
        {
            _rtsaViewMenu = data.SafeGet<IEnumParameter>("RtsaViewMenu");
        }
        /// <summary>
        /// When MarkerTableView (search, details, normal) is on, display "Marker Table View On/Off"  is disabled 
        /// unless RtsaViewMenu is set to "Histogram" or "Power vs. Time".
        /// </summary>
        public override void Adjust()
        {
            // With the display disabled nothing is adjusted, not even the base marker table logic.
            if (!_displayEnable.Value)
                return;
            // The base class sets enablement first; this override may only narrow it further.
            base.Adjust();
            RtsaViewMenu rtsamenuState = (RtsaViewMenu)_rtsaViewMenu.Value;
            // Only the Histogram and Power vs. Time views keep the state the base chose; every
            // other view disables the toggle.
            switch (rtsamenuState)
            {
                case RtsaViewMenu.Histogram:
                    break;
                case RtsaViewMenu.PowerVsTime:
                    break;
                default:
                    _markerTableViewOn.Enabled = false;
                    break;
            }
        }

    }
}

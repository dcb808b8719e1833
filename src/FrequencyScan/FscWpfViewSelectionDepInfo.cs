/*
 * Chooses whether the frequency-scan display shows the MAM, Normal or Scan view. It reads the MAM
 * window, scan stopped, scan paused, pause/resume and detector-bar parameters. FirstChange clears
 * MAM and turns the detector bar on when Normal is the active view. Adjust then picks the view
 * name by a fixed priority.
 */
using System;
using BriroDor.Types;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    internal class FscWpfViewSelectionDepInfo : WpfViewSwitchDepInfoBase
    {
        private IBooleanParameter _mamWindow;
        private IBooleanParameter _isScanStopped;
        private IBooleanParameter _isScanPaused;
        private IBooleanParameter _detectorBarOn;
        private IEnumParameter<ScanPauseResume> _scanPauseResume;

        /// <summary>
        /// These names are passed to the base constructor as the supporters of this entry.
        /// </summary>
        private static String[] _sups =
        {
            "MAMWindow",
            NameStrings.IsScanStopped,
            NameStrings.IsScanPaused,
            typeof(DetecterBarStateDepInfo).Name,
        };

        public FscWpfViewSelectionDepInfo(IDataDictionary data)
            : base(data, _sups)
        {
            _mamWindow = data.SafeGet<IBooleanParameter>("MAMWindow");
            _isScanStopped = data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
            _isScanPaused = data.SafeGet<IBooleanParameter>(NameStrings.IsScanPaused);
            _detectorBarOn = data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            _scanPauseResume = data.SafeGet<IEnumParameter<ScanPauseResume>>(NameStrings.ScanPauseResume);
        }

        public override void FirstChange()
        {
            string onMarWindowName = Measinfo.ActiveViewInfo.Name;
            // Only the Normal view triggers the reset, and other views leave both flags as they
            // are.
            if (onMarWindowName.Equals("Normal"))
            {
                _mamWindow.Value = false;
                _detectorBarOn.Value = true;
            }
        }

        public override void Adjust()
        {
            String onMarWindowName = Measinfo.ActiveViewInfo.Name;
            // The scan counts as resuming only when it is paused and the pause/resume control asks
            // for Resume.
            bool resumeScan = ((_isScanPaused.Value == true) &&
                (_scanPauseResume.Value == ScanPauseResume.Resume)) ? true : false;


            // MAM takes priority over the scan state and forces the detector bar on.
            if (_mamWindow.Value)
            {
                SetViewName("MAM");
                _detectorBarOn.Value = true;
            }
            else if ((_isScanStopped.Value | resumeScan) && _detectorBarOn.Value)
            {
                // Normal needs the detector bar on plus a stopped or resuming scan. For example, a
                // stopped scan with the bar off falls through to Scan.
                SetViewName("Normal");
            }
            else
            {
                SetViewName("Scan");
            }
        }
    }
}

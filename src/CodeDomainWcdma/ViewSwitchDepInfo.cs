using BriroDor.Measurements.WcdmaEnums;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// The View Selection follows the View Switch Num and the capture interval
    /// </summary>
    public class ViewSwitchDepInfo : DataObjDepInfo
    {
        #region Constructors

        // Changes in View Switch Num or capture interval can change the View Selection
        public ViewSwitchDepInfo(IEnumParameter viewSwitch,
                                 IIntParameter viewSwitchNum,
                                 IDoubleParameter captureIntervalScpi)
            : base(viewSwitch, new Type[] {typeof(ViewSwitchNumDepInfo),
                                           typeof(CaptureIntervalAndViewEnumDepInfo)})
        {
            _captureIntervalScpi = captureIntervalScpi;
            _viewSwitch = viewSwitch;
            _viewSwitchNum = viewSwitchNum;
        }

        #endregion

        public override void Adjust()
        {
            // A capture interval longer than 3.0 always forces the long-capture demod-bits view. A
            // capture interval of exactly 3.0 does not.
            bool showDemodBitsLongCapture = _captureIntervalScpi.Value > 3.0;
            bool showDemodBitsLongCaptureView = _viewSwitch.Value.Equals(ViewSelect.DemodBitsLongCaptureView);

            //if the view switch is not the press for demod bit long capture and we want to show it
            if (!showDemodBitsLongCaptureView && showDemodBitsLongCapture)
            {
                // This overrides whatever the number selects, so a long capture can't show the
                // short demod-bits view.
                _viewSwitch.Value = ViewSelect.DemodBitsLongCaptureView;
            }
            else if (showDemodBitsLongCaptureView && !showDemodBitsLongCapture)
            {
                // Once the capture is short again, the long-capture view falls back to the
                // ordinary demod-bits view.
                _viewSwitch.Value = ViewSelect.DemodBitsView;
            }
            else
            {
                // Otherwise the view follows the numeric selector. Number 6 can still pick the
                // long-capture view even when the capture is short.
                _viewSwitch.Value = GetViewSwitch(_viewSwitchNum.Value);
            }
        }

        /// <summary>
        /// Common calculation for all default calcuations depending on viewswitchnum
        /// NOTE: This has to map EXACTLY opposite of GetViewSwitchNum()
        /// </summary>
        public static ViewSelect GetViewSwitch(int viewSwitchNum)
        {
            switch (viewSwitchNum)
            {
                case 1:
                    return ViewSelect.CdpAndMetricsView;
                case 2:
                    return ViewSelect.CdpAndCdeView;
                case 3:
                    return ViewSelect.IqErrorView;
                case 4:
                    return ViewSelect.IqSymbolPolarView;
                case 5:
                    return ViewSelect.DemodBitsView;
                case 6:
                    return ViewSelect.DemodBitsLongCaptureView;
            }
            // An unknown number falls back to view 1. GetViewSwitchNum also maps unknown views to
            // 1, so the round trip settles on the first view.
            return ViewSelect.CdpAndMetricsView;
        }

        #region Parameters

        private IDoubleParameter _captureIntervalScpi;
        private IEnumParameter _viewSwitch;
        private IIntParameter _viewSwitchNum;

        #endregion Parameters
    }

    /// <summary>
    /// The View Switch Num follows the View Selection
    /// </summary>
    public class ViewSwitchNumDepInfo : DataObjDepInfo
    {
        #region Constructors

        // Changes in View Selection can change the View Switch Num
        public ViewSwitchNumDepInfo(IEnumParameter viewSwitch, IIntParameter viewSwitchNum)
            : base(viewSwitchNum, new Type[] { typeof(ViewSwitchDepInfo) })
        {
            _viewSwitch = viewSwitch;
            _viewSwitchNum = viewSwitchNum;
        }

        #endregion

        public override void Adjust()
        {
            // This is the inverse of GetViewSwitch. If a view is added without updating both
            // switches, the two parameters can keep overwriting each other.
            _viewSwitchNum.Value = GetViewSwitchNum((ViewSelect)_viewSwitch.Value);
        }

        /// <summary>
        /// Get view switch enum
        /// </summary>
        /// <param name="viewSelect"></param>
        /// <returns></returns>
        public static int GetViewSwitchNum(ViewSelect viewSelect)
        {
            switch (viewSelect)
            {
                case (ViewSelect.CdpAndMetricsView):
                    return 1;
                case (ViewSelect.CdpAndCdeView):
                    return 2;
                case (ViewSelect.IqErrorView):
                    return 3;
                case (ViewSelect.IqSymbolPolarView):
                    return 4;
                case (ViewSelect.DemodBitsView):
                    return 5;
                case (ViewSelect.DemodBitsLongCaptureView):
                    return 6;
                default:
                    // Any view not listed here maps to 1, which matches the fallback in
                    // GetViewSwitch.
                    return 1;
            }
        }

        #region Parameters

        private IEnumParameter _viewSwitch;
        private IIntParameter _viewSwitchNum;

        #endregion Parameters
    }
}

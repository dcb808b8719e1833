/*
 * Keeps the x reference level, scale per division and reference position of windows 4 and 5 equal
 * while "XAxisCoupled" is true. The object is attached to "XAxisCoupled", and only the measurement
 * named "FM" watches the six x-axis parameters as superiors. FirstChange copies the settings of
 * whichever of the two windows is current into the other. Adjust copies from the window whose
 * parameter started the change. Each copy is bracketed by DeferResolve and Resolve.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;
using BriroDor.Application;

namespace BriroDor.Measurements.ADemod
{
    public class XScaleCoupledDepInfo : DataObjDepInfo
    {
        static string[] superiors = new[]
        {
            "XReferenceLevel4",
            "XScalePerDiv4",
            "XReferencePosition4",
            "XReferenceLevel5",
            "XScalePerDiv5",
            "XReferencePosition5",
        };
        private IMeasurement _theMeas;
        private ITimeParameter _xRefLevelIQ;
        private ITimeParameter _xScalePerDivIQ;
        private IEnumParameter _xRefPositionIQ;
        private ITimeParameter _xRefLevelRfEnv;
        private ITimeParameter _xScalePerDivRfEnv;
        private IEnumParameter _xRefPositionRfEnv;
        /// <summary>
        /// Compared with 4 and 5 in FirstChange; any other window number copies nothing.
        /// </summary>
        private IIntParameter _currentWindow;
        private IBooleanParameter _xAxisCoupled;

        public XScaleCoupledDepInfo(IDataDictionary dict, IMeasurement meas)
            : base(dict.SafeGet<IParameter>("XAxisCoupled"), dict, getSuperiors(meas.Name), "XScaleDepInfo")
        {
            _theMeas = meas;
            _xRefLevelRfEnv = dict.SafeGet<ITimeParameter>("XReferenceLevel4");
            _xScalePerDivRfEnv = dict.SafeGet<ITimeParameter>("XScalePerDiv4");
            _xRefPositionRfEnv = dict.SafeGet<IEnumParameter>("XReferencePosition4");
            _xRefLevelIQ = dict.SafeGet<ITimeParameter>("XReferenceLevel5");
            _xScalePerDivIQ = dict.SafeGet<ITimeParameter>("XScalePerDiv5");
            _xRefPositionIQ = dict.SafeGet<IEnumParameter>("XReferencePosition5");
            _currentWindow = dict.SafeGet<IIntParameter>("CurrentWindow");
            _xAxisCoupled = _data.SafeGet<IBooleanParameter>("XAxisCoupled");
        }
        /// <summary>
        /// Returns the shared static array for "FM" and null for any other name.
        /// </summary>
        private static string[] getSuperiors(string measName)
        {
            string[] superior = null;
            if (measName == "FM")
            {
                superior = superiors;
            }
            return superior;
        }

        public override void FirstChange()
        {        
            // With coupling off, neither window is touched.
            if (_xAxisCoupled.Value)
            {
                // For example, with window 4 current and coupling on, window 5 takes window 4's
                // level, scale and position.
                if (_currentWindow.Value == 4)
                {
                    _dependencyResolver.DeferResolve();
                    _xRefLevelIQ.Value = _xRefLevelRfEnv.Value;
                    _xScalePerDivIQ.Value = _xScalePerDivRfEnv.Value;
                    _xRefPositionIQ.Value = _xRefPositionRfEnv.Value;
                    _dependencyResolver.Resolve();
                }
                if (_currentWindow.Value == 5)
                {
                    _dependencyResolver.DeferResolve();
                    _xRefLevelRfEnv.Value = _xRefLevelIQ.Value;
                    _xScalePerDivRfEnv.Value = _xScalePerDivIQ.Value;
                    _xRefPositionRfEnv.Value = _xRefPositionIQ.Value;
                    _dependencyResolver.Resolve();
                }
            }
        }
        public override void Adjust()
        {
            // Without an instigator nothing is copied. Otherwise the window whose parameter
            // changed decides the direction of the copy, and a change from any other parameter
            // copies nothing.
            if (_dependencyResolver.Instigator != null && _xAxisCoupled.Value)
            {
                if (_dependencyResolver.Instigator.Name == "XReferenceLevel4" || _dependencyResolver.Instigator.Name == "XScalePerDiv4" || _dependencyResolver.Instigator.Name == "XReferencePosition4")
                {
                    _dependencyResolver.DeferResolve();
                    _xRefLevelIQ.Value = _xRefLevelRfEnv.Value;
                    _xScalePerDivIQ.Value = _xScalePerDivRfEnv.Value;
                    _xRefPositionIQ.Value = _xRefPositionRfEnv.Value;
                    _dependencyResolver.Resolve();
                }
                if (_dependencyResolver.Instigator.Name == "XReferenceLevel5" || _dependencyResolver.Instigator.Name == "XScalePerDiv5" || _dependencyResolver.Instigator.Name == "XReferencePosition5")
                {
                    _dependencyResolver.DeferResolve();
                    _xRefLevelRfEnv.Value = _xRefLevelIQ.Value;
                    _xScalePerDivRfEnv.Value = _xScalePerDivIQ.Value;
                    _xRefPositionRfEnv.Value = _xRefPositionIQ.Value;
                    _dependencyResolver.Resolve();
                }
            }
        }
    }
}

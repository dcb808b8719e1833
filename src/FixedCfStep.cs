/*
 * Pairs the center frequency step with its auto state. While auto is on, Adjust presets the step
 * instead of computing it, and a change to the step turns auto off. ConfigDepInfo registers both
 * objects only when the application's dictionary holds both parameters, and each object names the
 * other's type as superior.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class FixedCfStepDepInfo : DataObjDepInfo
    {

        public FixedCfStepDepInfo(IDataDictionary data) :
            base(data[GpsaObjKey.CenterFreqStepString], data, new[] { typeof(FixedCfStepAutoDepInfo) }, null)
        { }

        /// <summary>
        /// Turning auto off here keeps the next Adjust from presetting the value just chosen.
        /// </summary>
        public override void FirstChange()
        {
            IBooleanParameter cfStepAuto = _data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            cfStepAuto.Value = false;
        }

        public override void Adjust()
        {
            IBooleanParameter cfStepAuto = _data.SafeGet<IBooleanParameter>("Center Frequency Step State");
            if (cfStepAuto.Value)
            {
                _externalObj.Preset();
            }
        }

    }

    public class FixedCfStepAutoDepInfo : DataObjDepInfo
    {
        public FixedCfStepAutoDepInfo(IDataDictionary data) :
            base(data["Center Frequency Step State"], data, new[] { typeof(FixedCfStepDepInfo) }, null)
        { }
    }

    public static class FixedCfStepHelper
    {
        public static void ConfigDepInfo(ApplicationBase app)
        {
            // Both keys are checked first because each constructor indexes the dictionary by one
            // of them.
            if (app.DataDictionary.Contains(GpsaObjKey.CenterFreqStepString) && app.DataDictionary.Contains("Center Frequency Step State"))
            {
                app.DependencyResolver.Add(new FixedCfStepDepInfo(app.DataDictionary));
                app.DependencyResolver.Add(new FixedCfStepAutoDepInfo(app.DataDictionary));
            }
        }
    }
}

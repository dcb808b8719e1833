/*
 * Gives the SEM measurement's averaging and set-point parameters their starting values and
 * save/recall scope, then builds measurement-global objects: a radio device parameter and, in Vxt
 * mode only, a shared amplitude state factory.
 */
using System.Linq.Expressions;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.Instrument;
using BriroDor.Measurement;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Agilent.TMFramework;
using BriroDor.Vsa;
using BriroDor.Dsp;
using BriroDor.Hooks;



using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.Sem
{
    public partial class SemMeasurement : MeasurementBase
    {
        /// <summary>
        /// Averaging starts off, with count 0 and counter 1; mode and set-point parameters use
        /// device scope for save/recall.
        /// </summary>
        private void InitializeComponent()
        {
            _averageMode.FormattedValue = "Repeat";
            _averageMode.Value = _averageMode.DefaultValue;
            _averageMode.SaveRecallType = SaveRecallType.DeviceScope;
            SetScpiCommandAndQuery(_averageMode, null);

            _averageState.Value = false;
            SetScpiCommandAndQuery(_averageState, null);

            _averageNumber.Value = 0;
            SetScpiCommandAndQuery(_averageNumber, null);

            _averageCounter.Value = 1;
            SetScpiCommandAndQuery(_averageCounter, null);

            _numSetPoints.SaveRecallType = SaveRecallType.DeviceScope;
            SetScpiCommandAndQuery(_numSetPoints, null);
            _setPointCounter.SaveRecallType = SaveRecallType.DeviceScope;
            SetScpiCommandAndQuery(_setPointCounter, null);
        }
        
        protected virtual void CreateMeasGlobalDataObjects(StateFactoryManager factoryManager)
        {
            var device = this.DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            // A missing key or an entry of another type both lead here, giving a new parameter
            // that defaults to Receive.
            if (device == null)
            {
                device = new EnumParameter<RadioDevice>(true, null);
                device.Key = "Radio Device";
                device.DefaultValue = RadioDevice.Receive;
                device.Value = RadioDevice.Receive;
                device.SaveRecallType = SaveRecallType.DeviceScope;
            }
            m_Device = device;

            // Only the Vxt mode registers the shared amplitude factory, keyed to "YScalePerDiv".
            if (MeasurementMode == MeasMode.Vxt)
            {
                factoryManager.Add(new SharedAmplitudeStateFactory(DataDictionary, null, null, null, null, "YScalePerDiv"), true);
            }
        }

    }
}

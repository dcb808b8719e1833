using BriroDor.Types;
namespace BriroDor.GPSA.Deps
{
    using BriroDor.InstInterfaces;
    using BriroDor.Application;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;

    /// <summary>
    /// Keeps each marker's displayed X point (MarkerXPoint) in step with its absolute base point
    /// (MarkerXPointBase). Adjust derives the displayed value from the base. A delta marker shows
    /// its base minus its reference marker's base; other markers show the base unchanged.
    /// ElementFirstChanged works in the opposite direction: it turns a user's edit into a new base
    /// value or rejects the edit.
    /// </summary>
    public class MarkerXPtsDepInfo : SelectMarkerBaseDepInfo
    {
        private IBooleanParameter _coupledState;
        private IDoubleParameterArray _point;
        private IDoubleParameterArray _pointBase;
        private IEnumParameterArray _mode;
        private IEnumParameterArray _func;
        private IIntParameterArray _ref;
        private static Type[] _sups = new Type[] { typeof(MarkerXPtsBaseDepInfo), typeof(MarkerModeDepInfo) };
        public MarkerXPtsDepInfo(IDataDictionary info) : base((IDoubleParameterArray)info["MarkerXPoint"], info, _sups)
        {
            this._point = (IDoubleParameterArray)base._externalObj;
            this._pointBase = base._data.SafeGet<IDoubleParameterArray>("MarkerXPointBase");
            this._coupledState = base._data.SafeGet<IBooleanParameter>("MarkerCoupledState");
            this._mode = base._data.SafeGet<IEnumParameterArray>("MarkerMode");
            this._ref = base._data.SafeGet<IIntParameterArray>("MarkerRef");
            this._func = base._data.SafeGet<IEnumParameterArray>("MarkerFunction");
            base.ConnectDataTouchedEvent();
        }

        public override void Adjust()
        {
            base.Adjust();
            for (int i = 0; i < this._point.Size; i++)
            {
                IDoubleParameter param = this._point[i];
                if ((MarkerMode)this._mode[i].Value == MarkerMode.Delta)
                {
                    // MarkerRef is a 1-based marker number. If marker i's base is 1.5e9 and the
                    // reference marker's base is 1.0e9, the displayed point becomes 0.5e9.
                    int index = this._ref[i].Value - 1;
                    double newPoint = this._pointBase[i].Value - this._pointBase[index].Value;
                    // The value is written only when it differs from the current point.
                    if (param.Value != newPoint)
                    {
                        param.Value = newPoint;
                    }
                }
                else
                {
                    double newPoint = this._pointBase[i].Value;
                    if (param.Value != newPoint)
                    {
                        param.Value = newPoint;
                    }
                }
            }
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Unlike the base class, the steps below run even when marker selection is disabled.
            // Only the selection update depends on the enable flag.
            base.ElementFirstChanged(indexThatChanged);
            if (!this._state[indexThatChanged].Value)
            {
                // Edits to a marker that is off are rolled back to the previous value.
                this._point[indexThatChanged].Value = this._point[indexThatChanged].PreviousValue;
            }
            else if ((MarkerMode)this._mode[indexThatChanged].Value == MarkerMode.Delta)
            {
                int index = this._ref[indexThatChanged].Value - 1;
                // A delta edit is converted back to an absolute base by adding the reference
                // marker's base. Entering 0.2e9 against a reference base of 1.0e9 stores 1.2e9.
                this._pointBase[indexThatChanged].Value = this._point[indexThatChanged].Value + this._pointBase[index].Value;
            }
            else if (((MarkerMode)this._mode[indexThatChanged].Value == MarkerMode.Band) && (((BandFunctionMode)this._func[indexThatChanged].Value) != BandFunctionMode.Off))
            {
                // A band marker with an active function cannot be moved through its X point. The
                // old value is restored, and an error status with the band-marker-setting-failed
                // message is posted when a message service is available.
                this._point[indexThatChanged].Value = this._point[indexThatChanged].PreviousValue;

                //post message when change point value of band marker
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                if (msgService != null)
                    msgService.PostErrorMsg((Keysight.Ccl.Api.ScpiStatusNumber)(-221), ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.errBandMarkerSettingFailed));
            }
            else
            {
                // In any other mode the entered value becomes the new base directly.
                this._pointBase[indexThatChanged].Value = this._point[indexThatChanged].Value;
            }
        }
    }
}

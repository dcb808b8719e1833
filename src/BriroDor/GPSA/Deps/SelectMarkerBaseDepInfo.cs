/*
 * Shared base for marker-array dependency nodes. It fetches the selected-marker number, the
 * selection enable switch and the per-marker on/off state that derived classes read. When a
 * marker's element is edited, ElementFirstChanged makes that marker the selected one if it is on.
 */
namespace BriroDor.GPSA.Deps
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;

    public class SelectMarkerBaseDepInfo : ParameterArrayDepInfo
    {
        protected IBooleanParameter _enable;
        protected IBooleanParameterArray _state;
        protected IIntParameter _selectMarker;

        public SelectMarkerBaseDepInfo(IParameterArray extObj, IDataDictionary data, Type[] superiorList) : base(extObj, data, superiorList)
        {
            this._selectMarker = base._data.SafeGet<IIntParameter>("SelectedMarker");
            this._enable = base._data.SafeGet<IBooleanParameter>("SelectMarkerEnableState");
            this._state = base._data.SafeGet<IBooleanParameterArray>("MarkerState");
            base.ConnectDataTouchedEvent();
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // With selection disabled, the base element handling is skipped as well.
            if (this._enable.Value)
            {
                base.ElementFirstChanged(indexThatChanged);
                if (this._state[indexThatChanged].Value)
                {
                    // SelectedMarker is 1-based: editing index 2 selects marker 3. An edited
                    // marker that is off does not become selected.
                    this._selectMarker.Value = indexThatChanged + 1;
                }
            }
        }
    }
}

/*
 * Keeps each marker's band function consistent with its on/off state. Adjust forces the function
 * to Off for any marker that is off. A user's change to a non-Off function turns that marker on
 * and, through the base class, selects it.
 */
namespace BriroDor.GPSA.Deps
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;

    public class MarkerFuncDepInfo : SelectMarkerBaseDepInfo
    {
        private IEnumParameterArray m_func;
        private static Type[] m_sups = new Type[] { typeof(MarkerStateDepInfo) };

        public MarkerFuncDepInfo(IDataDictionary info) : base((IEnumParameterArray) info["MarkerFunction"], info, m_sups)
        {
            this.m_func = (IEnumParameterArray) base._externalObj;
            base.ConnectDataTouchedEvent();
        }

        public override void Adjust()
        {
            base.Adjust();
            for (int i = 0; i < this.m_func.Size; i++)
            {
                BandFunctionMode val = (BandFunctionMode)this.m_func[i].Value;
                // An off marker cannot keep an active band function. Once its state is false, the
                // function is cleared on the next Adjust.
                if (!this._state[i].Value && (val != BandFunctionMode.Off))
                {
                    this.m_func[i].Value = BandFunctionMode.Off;
                }
            }
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // With marker selection disabled, the edit is left alone entirely. The marker state is
            // not switched on and nothing is selected.
            if (!this._enable.Value)
            {
                return;
            }
            BandFunctionMode val = (BandFunctionMode)this.m_func[indexThatChanged].Value;
            if (val != BandFunctionMode.Off)
            {
                if (!this._state[indexThatChanged].Value)
                {
                    // Choosing a band function implicitly turns the marker on. The state is set
                    // before the base call so the base sees it on and makes this marker the
                    // selected one.
                    this._state[indexThatChanged].Value = true;
                }
                base.ElementFirstChanged(indexThatChanged);
            }
        }
    }
}

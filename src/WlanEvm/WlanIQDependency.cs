/*
 * Handles subcarrier I/Q estimation for the WLAN IQ views. CarrIQEstDepInfo disables the
 * estimation parameter under 11af and enables it otherwise. CarrIQEstMessageDepInfo lists that
 * node and the view selection as superiors. It posts an advisory when the IQ impairment view is
 * selected while estimation is off, and clears it otherwise.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{
    public class CarrIQEstMessageDepInfo : DependencyInfo
    {
        static Type[] m_superiors = new Type[] { typeof(ViewEnumDepInfo), typeof(CarrIQEstDepInfo) };
        IBooleanParameter m_carrIQEst;
        IEnumParameter m_viewSelected;
        IMessageService m_messageService;
        public CarrIQEstMessageDepInfo(IDataDictionary dd) :
            base(m_superiors)
        {
            m_carrIQEst = dd.SafeGet<IBooleanParameter>(NameStrings.CarrIQEstimation);
            m_viewSelected = dd.SafeGet<IEnumParameter>(NameStrings.ViewSelect);
            // The message service is fetched once at construction and reused on every Adjust.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }
        public override void Adjust()
        {
            base.Adjust();
            // Posting and clearing use identical text, so the clear call removes the same advisory
            // once estimation is turned on or another view is selected.
            if ((ViewSelect)m_viewSelected.Value == ViewSelect.IQIMpair && !m_carrIQEst.Value)
                m_messageService.PostAdvisoryMsg("Press Meas Setup and turn on Subcarrier I/Q Estimation for IQ impairment traces");
            else
                m_messageService.ClearAdvisoryMsg("Press Meas Setup and turn on Subcarrier I/Q Estimation for IQ impairment traces");
        }
    }

    public class CarrIQEstDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(WLANRadioStdDepInfo) };
        IEnumParameter _radio;
        public CarrIQEstDepInfo(IDataDictionary dd) :
            base(dd.SafeGet<IParameter>(NameStrings.CarrIQEstimation), m_superiors)
        {
            _radio = dd.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        public override void Adjust()
        {
            base.Adjust();

            // Only 11af disables the estimation parameter. Its value is left unchanged either way.
            if (Utilities.Is11af(_radio))
                _externalObj.Enabled = false;
            else
                _externalObj.Enabled = true;
        }
    }
}

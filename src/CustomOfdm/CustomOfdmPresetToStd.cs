/*
 * Reloads the selected component carrier's setup from a stored profile file whenever the radio
 * standard parameter is changed or touched. Only the two listed standards map to a file. Every
 * other standard yields an empty name and loads nothing. The file is read from the "ofdmprofile"
 * subfolder of the application's default data directory. It is imported as a carrier-setup
 * container for the currently selected carrier.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Serialize;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmPresetToStd
    {
        private const string TF5GxPUSCH64QAMFineName = "TF5G_xPUSCH_64QAM.setx";
        private const string TF5GxPUSCHQPSKFineName = "TF5G_xPUSCH_QPSK.setx";
        private IDataDictionary _dataDictionary;
        private string _folder;
        private IEnumParameter _radioStd;

        public CustomOfdmPresetToStd(MeasurementBase meas)
        {
            _dataDictionary = meas.DataDictionary;
            _folder = SaveRecallHelper.GetDataDefaultDirectory(meas.ParentApplication.ApplicationInfo.ScpiName);
            _radioStd = _dataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard);
            // Subscribing to DataTouched as well as ValueChanged means re-selecting the same
            // standard also reloads its profile.
            _radioStd.ValueChanged += new EventHandler(RadioStandardChanged);
            _radioStd.DataTouched += new EventHandler(RadioStandardChanged);
        }

        private void RadioStandardChanged(object sender, EventArgs e)
        {
            String fileName = GetFileName();
            if (String.IsNullOrEmpty(fileName)) return;
            // For example, TF5G_xPUSCH_QPSK resolves to <default data
            // folder>\ofdmprofile\TF5G_xPUSCH_QPSK.setx.
            fileName = _folder + "\\ofdmprofile\\" + fileName;
            ISaveRecallService softInstService = InstrumentServiceProvider.SafeGetService<ISaveRecallService>();
            var cc = _dataDictionary.SafeGetValue<CustomOfdmComponentCarrier>("SelectedComponentCarrier");
            // The selected carrier's enum value is passed as the integer index of the carrier to
            // load into.
            softInstService.DoImportDataFromFile(fileName, DataContainerType.CustomOfdmCarrierSetup, (int)cc);
        }

        private String GetFileName()
        {
            switch ((CustomOfdmStandard)_radioStd.Value)
            {
                case CustomOfdmStandard.TF5G_xPUSCH_64QAM:
                    return TF5GxPUSCH64QAMFineName;
                case CustomOfdmStandard.TF5G_xPUSCH_QPSK:
                    return TF5GxPUSCHQPSKFineName;
                default:
                    return String.Empty;
            }
        }
    }
}

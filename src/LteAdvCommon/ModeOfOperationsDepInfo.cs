/*
 * Keeps the mode of operation for each carrier consistent with that carrier's bandwidth, with
 * DemodLteBWDepInfo as its superior. Only NB20 carriers may have a mode other than None, and an
 * NB20 carrier may not have None. FirstChange checks the single edited entry at ChangedIndex and
 * reverts an invalid choice. Adjust walks the active carriers after a bandwidth change and repairs
 * each entry.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.LteAdvCommon
{
    public class ModeOfOperationsDepInfo : ParameterArrayDepInfo
    {
        private static string[] superiors = new string[] {typeof(DemodLteBWDepInfo).Name };
        private IEnumParameterArray _bwArray;
        private IIntParameter _numComponentCarriers;
        private IEnumParameterArray _opModeArray;

        public ModeOfOperationsDepInfo(IDataDictionary dict)
            : base(dict, "ModeOfOperationsArray", superiors, null)
        {
            _bwArray = _data.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
            _numComponentCarriers = _data.SafeGet<IIntParameter>("NumComponentCarriers");
            _opModeArray = _data.SafeGet<IEnumParameterArray>("ModeOfOperationsArray");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // On a non-NB20 carrier, whatever mode was chosen is overwritten with None.
            if ((LteBWType)_bwArray[ChangedIndex].Value != LteBWType.NB20)
            {
                _opModeArray[ChangedIndex].Value = ModeOfOperationsType.None;
                return;
            }
            else
            {
                if ((ModeOfOperationsType)_opModeArray[ChangedIndex].Value == ModeOfOperationsType.None)
                {
                    // An NB20 carrier set to None gets its previous value back, and an advisory
                    // message explains why.
                    _opModeArray[ChangedIndex].Value = _opModeArray[ChangedIndex].PreviousValue;
                    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                    msgService.PostAdvisoryMsg("Modes of Operation can't be NONE for NB-IoT");

                }
            }

        }

        public override void Adjust()
        {
            base.Adjust();
            // Only indices below NumComponentCarriers are touched; e.g. with 2 carriers, entries 0
            // and 1 are repaired and any later entries keep their values.
            for (int i = 0; i < _numComponentCarriers.Value; i++)
            {
                if ((LteBWType)_bwArray[i].Value == LteBWType.NB20)
                {
                    if ((ModeOfOperationsType)_opModeArray[i].Value == ModeOfOperationsType.None)
                    {
                        // An NB20 carrier left at None defaults to StdAlone, and a mode it already
                        // has is kept.
                        _opModeArray[i].Value = ModeOfOperationsType.StdAlone;
                    }

                }
                else
                {
                    _opModeArray[i].Value = ModeOfOperationsType.None;
                }

            }
        }



    }
}

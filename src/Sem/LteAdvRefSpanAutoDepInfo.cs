/*
 * Guards the automatic/manual flag of the reference span. When the flag is changed directly and
 * NumComponentCarriers in the dictionary is above one, the flag is forced back to automatic and an
 * advisory is posted. With one carrier, the user's choice stands. Adjust turns the flag back on
 * whenever it is evaluated while off.
 */
namespace BriroDor.Measurements.Sem
{
    using BriroDor.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.LteAdvCommon;

    using global::Common.DR;

    public class LteAdvRefSpanAutoDepInfo : DataObjDepInfo
    {
        private int _device;

        public LteAdvRefSpanAutoDepInfo(IBooleanParameter autoSpan, int device, IDataDictionary dict, string[] superiors, string name)
            : base(autoSpan, dict, superiors, name)
        {
            this._device = device;
        }

        public override void FirstChange()
        {
            // The carrier count is looked up by name in the dictionary at each change rather than
            // held as a field.
            IIntParameter Numcc = this._data.SafeGet<IIntParameter>("NumComponentCarriers");

            if(Numcc.Value > 1)
            {
                IBooleanParameter autoSpan = this._externalObj as IBooleanParameter;
                autoSpan.Value = true;
                IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
                message.PostAdvisoryMsg(SoftpanelResources.LteMsgNoManualMcSpan);
            }
        }

        public override void Adjust()
        {
            IBooleanParameter autoSpan = this._externalObj as IBooleanParameter;

            // The flag is written only when it is currently false, so an already-true value is
            // left untouched.
            if (!autoSpan.Value)
            {
                autoSpan.Value = true;
            }
        }
    }
}

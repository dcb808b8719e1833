// Stand-in for the host platform's instrument services: IMessageService (BriroDor.InstInterfaces),
// posts error, warning and advisory messages and sets or clears status bits.
using System;

namespace BriroDor.InstInterfaces
{
    public interface IMessageService
    {
        void PostErrorMsg(object code, object message = null, object detail = null);
        void PostErrorMsg(object code, object message, object detail, params object[] args);
        void PostErrorMsgGuiOnly(object code, object message = null, object detail = null);
        void PostErrorMsgIfNotDuplicate(object code, object message = null, object detail = null);
        void PostWarningMsg(object code, object message = null, object detail = null);
        void PostWarningMsgGuiOnly(object code, object message = null, object detail = null);
        void PostAdvisoryMsg(object message, object detail = null, object extra = null);
        void PostPopupAdvisoryMsg(object message, object detail = null, object extra = null);
        void ClearAdvisoryMsg(object message, object detail = null, object extra = null);
        void ClearPopupAdvisoryMsg(object message = null, object detail = null);
        void ClearMsgLine();
        void SetStatusBit(Enum bit, object message = null, object detail = null);
        void SetStatusBit(global::BriroDor.Application.StatusBit bit, object message = null, object detail = null);
        void ClearStatusBit(Enum bit, object message = null, object detail = null);
        void ClearStatusBit(global::BriroDor.Application.StatusBit bit, object message = null, object detail = null);
        string GetMessageByStatusNumber(object code);
        string GetMessageByStatusNumber(object code, System.Globalization.CultureInfo culture);
        event global::System.EventHandler PublishInputOverloadErrorChanged;
    }
}

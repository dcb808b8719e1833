/*
 * Connects noise-figure measurement code to a dialog layer: measurement code calls the Fire
 * methods, and the handlers that the UI has subscribed to the events do the display work. The void
 * Fire methods do nothing when no handler is attached. The methods that show a message return
 * NFDialogResult.OK when nothing is subscribed, so without a UI the flow carries on as if the user
 * confirmed. Two ManualResetEvents start unsignalled and let a worker thread block until the
 * manual-mode message form loads or closes; this class never sets them, so the UI side must. The
 * three cancel flags are plain fields with no locking.
 */
using System.Threading;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// Delegate event helper used to handle NF dialog events
	/// </summary>
	public class NFDialogHelper : INFDialogHelper
	{
		/// <summary>
		/// The parameter is object so that the parameterless FireHideProgressBarEvent can pass null
		/// while the other overload passes a boxed NFProgressBarType; handlers must cope with both.
		/// </summary>
		public delegate void HideProgressBarDelegate(object progressBarType);

		public delegate void SetProgressBarDelegate(NoiseFigureEnums.NFProgressBarType type);

		public delegate void UpdateProgressBarMaxDelegate(int max);

		public delegate void DialogActionDelegate();

		/// <summary>
		/// The handler's return value becomes the Fire method's result; with several subscribers,
		/// invoking a multicast delegate returns only the last handler's value.
		/// </summary>
		public delegate NFDialogResult ShowMessageDialogDelegate();

		private bool m_CancalOptPresel;
		private bool m_CancalUserCal;

		private bool m_CancelManualMode;

		/// <summary>
		/// wait manual mode message is closed.
		/// </summary>
		private ManualResetEvent m_WaitManualModeMsgClosedEvent = new ManualResetEvent(false);

		/// <summary>
		/// Manual reset means that once the event is Set, every later wait returns at once until
		/// someone calls Reset.
		/// </summary>
		private ManualResetEvent m_WaitManualModeMsgLoadEvent = new ManualResetEvent(false);
		public ManualResetEvent WaitManualModeMsgClosedEvent => m_WaitManualModeMsgClosedEvent;

		public ManualResetEvent WaitManualModeMsgLoadEvent => m_WaitManualModeMsgLoadEvent;
		#region delegate event
		public event SetProgressBarDelegate SetProgressBarEvent;
		public event DialogActionDelegate UpdateProgressBarTextEvent;
		public event UpdateProgressBarMaxDelegate UpdateProgressBarMaxEvent;
		public event DialogActionDelegate ShowProgressBarEvent;
		public event HideProgressBarDelegate HideProgressBarEvent;
		public event DialogActionDelegate StepProgressBarEvent;
		public event ShowMessageDialogDelegate ShowCalMessageEvent;
		public event ShowMessageDialogDelegate ShowPreselMessageEvent;
		public event ShowMessageDialogDelegate ShowManualModeMessageEvent;
		public event ShowMessageDialogDelegate ShowCalProfilesMessageEvent;
		public event DialogActionDelegate ShowManualModeCompletedMessageEvent;
		public event DialogActionDelegate ManualModeAbortEvent;
		public event ShowMessageDialogDelegate ShowDelUserCalMsgEvent;
		public event DialogActionDelegate ManualModeContEvent;
		#endregion
		public bool CancalUserCal
		{
			get => m_CancalUserCal;
			set => m_CancalUserCal = value;
		}

		public bool CancalOptPresel
		{
			get => m_CancalOptPresel;
			set => m_CancalOptPresel = value;
		}

		public bool CancalManualMode
		{
			get => m_CancelManualMode;
			set => m_CancelManualMode = value;
		}

		#region INFDialogHelper members
		public void FireSetProgressBarEvent(NoiseFigureEnums.NFProgressBarType progressBarType)
		{
			SetProgressBarEvent?.Invoke(progressBarType);
		}

		public void FireUpdateProgressBarTextEvent()
		{
			UpdateProgressBarTextEvent?.Invoke();
		}

		public void FireUpdateProgressBarMaxEvent(int count)
		{
			UpdateProgressBarMaxEvent?.Invoke(count);
		}

		public void FireShowProgressBarEvent()
		{
			ShowProgressBarEvent?.Invoke();
		}

		public void FireHideProgressBarEvent()
		{
			// Null means no specific progress bar type is given.
			HideProgressBarEvent?.Invoke(null);
		}

		public void FireHideProgressBarEvent(NoiseFigureEnums.NFProgressBarType progressBarType)
		{
			HideProgressBarEvent?.Invoke(progressBarType);
		}

		public void FireStepProgressBarEvent()
		{
			StepProgressBarEvent?.Invoke();
		}

		public NFDialogResult FireShowCalMessageEvent()
		{
			// With no subscriber, OK is returned without showing anything.
			return ShowCalMessageEvent == null ? NFDialogResult.OK : ShowCalMessageEvent();
		}

		public NFDialogResult FireShowPreselMessageEvent()
		{
			return ShowPreselMessageEvent == null ? NFDialogResult.OK : ShowPreselMessageEvent();
		}

		public NFDialogResult FireShowManualModeMessageEvent()
		{
			return ShowManualModeMessageEvent == null ? NFDialogResult.OK : ShowManualModeMessageEvent();
		}

		public void WaitManualModeMsgFormClosed()
		{
			// This has no timeout, so it blocks forever if the UI never signals the event.
			m_WaitManualModeMsgClosedEvent?.WaitOne();
		}

		public bool WaitManualModeMsgFormClosed(int interval)
		{
			// Returns true if the event is signalled within interval milliseconds and false on
			// timeout; for example, interval 500 with no Set gives false after about half a
			// second.
			return m_WaitManualModeMsgClosedEvent == null || m_WaitManualModeMsgClosedEvent.WaitOne(interval);
		}

		public void WaitManualModeMsgFormLoaded()
		{
			m_WaitManualModeMsgLoadEvent?.WaitOne();
		}

		public void FireShowManualModeCompletedMessageEvent()
		{
			ShowManualModeCompletedMessageEvent?.Invoke();
		}

		public void FireManualModeAbortEvent()
		{
			ManualModeAbortEvent?.Invoke();
		}

		public NFDialogResult FireShowDelUserCalMsgEvent()
		{
			return ShowDelUserCalMsgEvent == null ? NFDialogResult.OK : ShowDelUserCalMsgEvent();
		}

		public void FireManualModeContEvent()
		{
			ManualModeContEvent?.Invoke();
		}

		public NFDialogResult FireShowCalProfilesMsgEvent()
		{
			return ShowCalProfilesMessageEvent == null ? NFDialogResult.OK : ShowCalProfilesMessageEvent();
		}
		#endregion
	}
}

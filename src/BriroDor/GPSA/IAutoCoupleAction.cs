using BriroDor.Types;

namespace BriroDor.GPSA
{	
	/// <summary>
	/// To enforce that state factories provide an implementation of the DoAutoCouple method
	/// so that the selected auto-coupling type can be centralized in TraceState.DoAutoCoupling (LP) and
	/// MarkerState.DoMkrAutoCoupling (LP).
	/// </summary>
	public interface IAutoCoupleAction
	{
		/// <summary>
		/// Method to centralize auto-coupling functionality so as to accomodate possible
        /// case-specific behaviors.
        /// This would allow invocation of auto-coupling under differing scenarios without
        /// impacting the UI.
		/// </summary>
		/// <param name="option">type of coupling to perform</param>
        void DoAutoCouple(CoupleType option);
	}
}

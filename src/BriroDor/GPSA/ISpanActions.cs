namespace BriroDor.GPSA
{
    /// <summary>
    /// Provides the contract for the ASMG full span action.
    /// </summary>
    public interface ISpanActions
    {
        /// <summary>
        /// Points to perform the Full Span action for the ASMG.
        /// </summary>
        void DoFullSpan();

        /// <summary>
        /// Points to perform the Last Span action for the ASMG.
        /// </summary>
        void DoLastSpan();  
    }
}

namespace BriroDor.Measurements.Common
{
    /// <summary>
    /// For use by WcdmaMeasBase.LINK_CARRIER_PARAM_SET and anyone else who wants to do the same thing.
    /// (Sometimes derived classes need to do some special branching and then hand back to the base,
    /// and in that case, they use the special cases defined in .xml but they don't use
    /// LINK_CARRIER_PARAM_SET.)
    /// Implementor must first find the load steps and do something with them, then find the
    /// little methods that inform derived measurements of timing offset corrections (ObservingWcdmaRadioAnalyzer
    /// and CodeDomainWcdma as of 9/11/12).
    /// </summary>
    public interface ICarrierSetupHelper
    {
        /// <summary>
        /// Ie, LINK_CARRIER_PARAM_SET.
        /// This is the method client must call after client has done whatever their preliminary
        /// thing is that they want to do about forgiving the code domain timing offset.
        /// "Forgiving" meaning measuring capability and/or energy vs specified time - as opposed
        /// to Demodulation lobe canceler path imbalance issue or some other problem.
        /// In one context, RTFD asks the question about "what to do when timing offset of a carrier
        /// exceeds predefined limit", and in that context the answer could be: "Then set the DEMOD:SUBFRAME:AUTO-FIND
        /// setting to LIMITED and then I'll demod/measure/'store'... docs are still TBD on this.
        /// Though there is strong implication than those carriers can't be measured at all, which I suspect isn't
        /// true; the newly-reported forgivenesses of Demod measurement are confounded with the "free" forgivenesses
        /// (even without this question as part of RTFD) of Code Domain Power and ACLR (channel power).
        /// Also useful for device under test coding banging.
        /// </summary>
        void Execute();
    }
}  // End of namespace.

/*
 * PvT region letters A through Z, each equal to its zero-based position.
 */
namespace BriroDor.Measurements.PvT
{
    public enum PvTRegion
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
        E = 4,
        F = 5,
        G = 6,
        H = 7,
        I = 8,
        J = 9,
        K = 10,
        L = 11,
        M = 12,
        N = 13,
        O = 14,
        P = 15,
        Q = 0x10,
        R = 0x11,
        S = 0x12,
        T = 0x13,
        U = 20,
        V = 0x15,
        W = 0x16,
        X = 0x17,
        Y = 0x18,
        Z = 0x19,
        /// <summary>
        /// NumOfRegions is 0x1a, which is 26, one past Z (0x19, 25), so it equals the number of
        /// letter members.
        /// </summary>
        NumOfRegions = 0x1a
    }
}

using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte
{
    public partial class LteBebopSetupHelper
    {
        // Limits a precoding codebook index to the codebook of the antenna setup: one entry for one
        // antenna, four for two, sixteen for four. Without spatial multiplexing (layer flag 0) the
        // codebook is not used and 0 is passed.
        private static int GetCodebookIndex(int codebookIdx, int numTxAntIndex, int layerFlag)
        {
            if (layerFlag == 0) return 0;
            int max = 15;
            if (numTxAntIndex == LteSetupNumTxAntennas.OneTx) max = 0;
            else if (numTxAntIndex == LteSetupNumTxAntennas.TwoTx) max = 3;
            return Math.Max(0, Math.Min(codebookIdx, max));
        }
    }
}

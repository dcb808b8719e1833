// Stand-in for the host platform's services: ParallelBatch (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ParallelBatch
    {
        // The range is cut into batches run in parallel; each batch folds into its own local value,
        // which localFinally then receives.
        public static void For<TLocal>(int fromInclusive, int toExclusive, global::System.Func<TLocal> localInit, global::System.Func<int, int, TLocal, TLocal> body, global::System.Action<TLocal> localFinally)
        {
            if (toExclusive <= fromInclusive) return;
            global::System.Threading.Tasks.Parallel.ForEach(global::System.Collections.Concurrent.Partitioner.Create(fromInclusive, toExclusive), localInit,
                (range, state, local) => body(range.Item1, range.Item2, local), localFinally);
        }
    }
}

namespace BriroDor.Measurements
{
    using Agilent.SAPhysics.SweptBuckets;

    /// <summary>
    /// ISweptBucketRequestWrapper singleton factory which provides a single instance of ISweptBucketRequestWrapper for 
    /// measurement use and test cases.
    /// </summary>
    public class SingletonSweptBucketRequestWrapperFactory : ISweptBucketRequestWrapperFactory
    {
        /// <summary>
        /// Volatile keeps the outer null check from seeing a partly built instance in this
        /// double-checked lock.
        /// </summary>
        private static volatile ISweptBucketRequestWrapper _sweptBucketRequestWrapper;
        private static object syncRoot = new object();

        public ISweptBucketRequestWrapper CreateRquest()
        {
            if (_sweptBucketRequestWrapper == null)
            {
                lock (syncRoot)
                {
                    // The second check inside the lock stops two threads that both passed the
                    // first check from each creating an instance.
                    if (_sweptBucketRequestWrapper == null)
                    {
                        _sweptBucketRequestWrapper = new SweptBucketRequestWrapper();
                    }
                }
            }
            // Every factory instance and every call returns this same object for the life of the
            // process.
            return _sweptBucketRequestWrapper;
        }
    }
}

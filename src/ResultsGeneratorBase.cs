/*
 * Base for disposable result generators that own an ArrayManagerObserver. The constructor creates
 * the observer and subscribes OnAllocateArraySegments to its AllocateArraySegments event.
 * Subclasses override that handler and call AllocSegment to size their segments. Dispose
 * unsubscribes the handler and disposes the observer, once.
 */
using System;
using Agilent.Common.MemoryManager;
using BriroDor.Physics;
using BriroDor.MAC;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Abstract class for any algorithm Assign Handlers that need to access
    /// Array Segments.
    /// </summary>
    public abstract class ResultsGeneratorBase : IDisposable
    {
        #region Members
        protected ArrayManagerObserver m_arrManObserver;
        /// <summary>
        /// Set once disposal has run, so later Dispose calls return at once.
        /// </summary>
        private bool m_disposed = false;
        #endregion

        #region Construction
        public ResultsGeneratorBase()
        {
            m_arrManObserver = new ArrayManagerObserver();
            // Subscribing here makes every AllocateArraySegments raise reach the subclass override
            // for the object's whole life, until Dispose removes it.
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;
        }
        #endregion


        #region IDisposable
        public virtual void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(
            bool                disposing)
        {
            if (m_disposed)
                return;

            if (disposing)
            {
                if (m_arrManObserver != null)
                {
                    m_arrManObserver.AllocateArraySegments -= OnAllocateArraySegments;
                    m_arrManObserver.Dispose();
                }
            }

            // From here on, AllocSegment and AddParentArrayManagerObserver would throw
            // NullReferenceException, and ArrayManagerObserver returns null.
            m_arrManObserver = null;
            m_disposed = true;
        }
        #endregion

        #region ArrayManager stuff
        /// <summary>
        /// Invoked through the observer's event; the base version does nothing.
        /// </summary>
        protected virtual void OnAllocateArraySegments(object sender, EventArgs args)
        {
            // Override this method and allocate memory to the segments that you
            // own by referring to the parent array dimensions. 
        }


        protected ArraySegmentEx<T> AllocSegment<T>(
            ArraySegmentEx<T>   segmentToAllocate, 
            int                 maxLength)
        {
            return m_arrManObserver.AllocSegment<T>(segmentToAllocate, maxLength);
        }

        protected ArrayManagerObserver ArrayManagerObserver
        {
            get { return m_arrManObserver; }
        }

        /// <summary>
        /// Forwards to the owned observer, so it must be called before disposal.
        /// </summary>
        public void AddParentArrayManagerObserver(
            IArrayManagerObserver   parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }
        #endregion
    }
}

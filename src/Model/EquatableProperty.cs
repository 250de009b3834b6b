/*
 * Extends Property<T> with a stored value and change detection, so ValueChanged fires only when a
 * different value arrives. ShouldNotify compares and stores under one write lock, and Value reads
 * under a read lock.
 */
using System;
using System.Threading;

namespace DetectorControlPanel.Model
{
    internal class EquatableProperty<T> : Property<T>
        where T : IEquatable<T>
    {
        public EquatableProperty(int index = -1):base(index)
        {}



        public T Value
        {
            get
            {
                m_syncRoot.EnterReadLock();
                T temp = m_value;
                m_syncRoot.ExitReadLock();
                return temp;
            }
        }

        public void Reset()
        {
            m_syncRoot.EnterWriteLock();

            m_value = default(T);

            m_syncRoot.ExitWriteLock();
        }

        protected override bool ShouldNotify(T newValue)
        {
            m_syncRoot.EnterWriteLock();

            bool comparisonResult = false;

            // Null to null is not a change, while null to a value or a value to null is. For
            // example, Set(5) after 5 fires nothing and Set(6) fires.
            if (null != m_value)
            {
                if (null == newValue)
                {
                    comparisonResult = true;
                }
                else
                {
                    comparisonResult = !m_value.Equals(newValue);
                }
            }
            else
            {
                comparisonResult = (null != newValue);
            }

            m_value = newValue;

            m_syncRoot.ExitWriteLock();

            return comparisonResult;
        }

        private T m_value;
        private readonly ReaderWriterLockSlim m_syncRoot = new ReaderWriterLockSlim();  
    }
}

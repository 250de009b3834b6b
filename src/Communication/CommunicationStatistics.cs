/*
 * Counts, for the whole process, the packets sent and received and the checksum, validation,
 * protocol and timeout failures. Each On… method adds one to its counter with
 * Interlocked.Increment, so code on any thread can report without taking a lock. Each property
 * reads its counter with Volatile.Read, so a reader sees the latest stored value rather than a
 * cached one. Nothing here resets or lowers a counter, so the counts only grow while the process
 * runs.
 */
using System.Threading;

namespace DetectorControlPanel.Communication
{
    /// <summary>
    /// Provides simply communication statistics
    /// </summary>
    static class CommunicationStatistics
    {
        #region Fields

        /// <summary>
        /// Each counter is a long and is only ever changed through Interlocked, so concurrent
        /// increments from different threads are never lost.
        /// </summary>
        static long m_sentPacketCount;
        static long m_receivedPacketCount;
        static long m_checkSumErrorCount;
        static long m_packetValidationErrorCount;
        static long m_protocolErrorCount;
        static long m_timeoutCount;


        #endregion

        #region Operations

        public static void OnPacketSent()
        {
            Interlocked.Increment(ref m_sentPacketCount);
        }

        public static void OnPacketReceived()
        {
            Interlocked.Increment(ref m_receivedPacketCount);
        }

        public static void OnCheckSumError()
        {
            Interlocked.Increment(ref m_checkSumErrorCount);
        }

        public static void OnPacketValidationError()
        {
            Interlocked.Increment(ref m_packetValidationErrorCount);
        }

        public static void OnProtocolError()
        {
            Interlocked.Increment(ref m_protocolErrorCount);
        }

        public static void OnTimeout()
        {
            Interlocked.Increment(ref m_timeoutCount);
        }

        #endregion

        #region Properties

        public static long SentPacketCount
        {
            get
            {
                // Volatile.Read keeps the compiler or processor from reusing an earlier read of
                // the counter.
                return Volatile.Read(ref m_sentPacketCount);
            }
        }

        public static long ReceivedPacketCount
        {
            get
            {
                return Volatile.Read(ref m_receivedPacketCount);
            }
        }

        public static long CheckSumErrorCount
        {
            get
            {
                return Volatile.Read(ref m_checkSumErrorCount);
            }
        }

        public static long TimeoutCount
        {
            get
            {
                return Volatile.Read(ref m_timeoutCount);
            }
        }

        public static long PacketValidationErrorCount
        {
            get
            {
                return Volatile.Read(ref m_packetValidationErrorCount);
            }
        }

        public static long ProtocolErrorCount
        {
            get
            {
                return Volatile.Read(ref m_protocolErrorCount);
            }
        }

        #endregion

    }
}

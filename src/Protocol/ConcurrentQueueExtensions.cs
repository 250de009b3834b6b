/*
 * Empties a ConcurrentQueue by dequeuing and discarding items until TryDequeue reports it empty.
 */
using System.Collections.Concurrent;

namespace DetectorControlPanel.Protocol
{
  internal static class ConcurrentQueueExtensions
  {
    public static void Clear<T>(this ConcurrentQueue<T> queue)
    {
      T item;
      while (queue.TryDequeue(out item))
      {
      }
    }
  }
}

/*
 * Holds the requests polled in a circle: GetNext hands out list entries one after another and
 * wraps to the start. A single high-priority request, once set, is returned by every call instead
 * until it is removed. Repeated adds of one command are counted rather than stored twice, and the
 * entry leaves the list only when removes match adds. All public methods take the same write lock.
 */
namespace DetectorControlPanel.Communication
{
  using System;
  using System.Collections.Generic;

  using DetectorControlPanel.Protocol;

  internal class CyclicRequestQueue
  {
    private readonly List<Request> m_requests;
    /// <summary>
    /// Maps each command byte in m_requests to how many times it was added; a command appears in
    /// the list at most once.
    /// </summary>
    private readonly Dictionary<Int32, Int32> m_requestReferences;
    private Int32 m_currentIndex;
    private readonly System.Threading.ReaderWriterLockSlim m_lock;
    /// <summary>
    /// Only one slot: a new high-priority request replaces the previous one rather than queueing
    /// behind it.
    /// </summary>
    private Request m_highPriorityRequest;

    public CyclicRequestQueue()
    {
      m_requests = new List<Request>();
      m_requestReferences = new Dictionary<Int32, Int32>();
      m_currentIndex = 0;
      m_lock = new System.Threading.ReaderWriterLockSlim();
    }

    /// <summary>
    /// Добавляет в начало очереди новые запросы (только уникальные), если они
    /// уже в очереди, то запросу увеличится счетчик ссылок
    /// </summary>
    public void AddRequest(DetectorControlPanel.Protocol.Request request)
    {
      m_lock.EnterWriteLock();
      try
      {        
        if(IsHighPriority(request.Command))
        {
          m_highPriorityRequest = request;
        }
        else
        {
          AddRequestThreadUnsafe(request);
        }
      }
      finally
      {
        m_lock.ExitWriteLock();
      }
    }

    public void RemoveRequest(Byte commandId)
    {
      m_lock.EnterWriteLock();
      try
      {
        // A high-priority id that does not match the current slot falls through to the list
        // removal, which then finds nothing.
        if(IsHighPriority(commandId) && m_highPriorityRequest != null && m_highPriorityRequest.Command == commandId)
        {
          m_highPriorityRequest = null;       
        }
        else
        {
          RemoveRequestThreadUnsafe(commandId);
        }
      }
      finally
      {
        m_lock.ExitWriteLock();
      }
    }

    public void Clear()
    {
      m_lock.EnterWriteLock();
      try
      {
        // The high-priority slot and m_currentIndex are left as they are.
        m_requests.Clear();
        m_requestReferences.Clear();
      }
      finally
      {
        m_lock.ExitWriteLock();
      }
    }

    public Request GetNext()
    {
      // The write lock, because taking the next request advances m_currentIndex.
      m_lock.EnterWriteLock();
      try
      {
        return GetNextThreadUnsafe();
      }
      finally
      {
        m_lock.ExitWriteLock();
      }
    }

    private static Boolean IsHighPriority(Byte commandID)
    {
      if(CommandID.GetSignalSpectrum == commandID)
      {
        return true;
      }

      return false;
    }

    private void AddRequestThreadUnsafe(Request request)
    {
      if(m_requestReferences.TryGetValue(request.Command, out Int32 referenceCount))
      {
        referenceCount++;
        m_requestReferences[request.Command] = referenceCount;
      }
      else
      {
        // The first add keeps this Request object; later adds with the same command only raise the
        // count, and their objects are not stored.
        m_requestReferences[request.Command] = 1;
        m_requests.Add(request);
      }
    }

    private void RemoveRequestThreadUnsafe(Byte commandId)
    {
      Int32 count;
      if(m_requestReferences.TryGetValue(commandId, out count))
      {
        count--;
        m_requestReferences[commandId] = count;
        // Example: two adds give 2; the first remove leaves 1 and returns, the second reaches 0
        // and deletes the entry.
        if(count > 0)
        {
          return;
        }
      }

      //удаляем из списка
      for(Int32 i = 0; i < m_requests.Count; i++)
      {
        if(m_requests[i].Command == commandId)
        {
          m_requests.RemoveAt(i);
        }
      }

      m_requestReferences.Remove(commandId);
    }

    private Request GetNextThreadUnsafe()
    {
      if(m_highPriorityRequest != null)
      {
        return m_highPriorityRequest;
      }

      if(0 == m_requests.Count)
      {
        return null;
      }

      // Removals can leave the index past the end, so it is checked before use as well as wrapping
      // after the last entry.
      if(m_currentIndex > m_requests.Count - 1)
      {
        //в начало
        m_currentIndex = 0;
      }

      Request request = m_requests[m_currentIndex];
      m_currentIndex++;
      return request;
    }
  }
}

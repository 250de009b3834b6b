/*
 * Runs the serial exchange with one detector on a BackgroundWorker thread. DoPolling opens the
 * port and repeats a device id request until a reply arrives. It then sends queued requests one at
 * a time until one goes unanswered five times in a row, and then starts identification again.
 * One-off commands from AddCommand are taken before the cyclic regular requests. Each exchange
 * fills a shared send buffer, sleeps for the transmit time, reads the reply into a shared receive
 * buffer and lets the request parse it, while status changes are posted to the context captured at
 * construction.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO.Ports;
using System.Text;
using System.Threading;
using DetectorControlPanel.Communication;
using DetectorControlPanel.Model;
using DetectorControlPanel.Properties;
using DetectorControlPanel.Settings;

namespace DetectorControlPanel.Protocol
{
  internal class Polling : IDetectorCommunication, IDisposable
  {
    public event EventHandler<CommunicationStatusChangedEventArgs> CommunicationStatusChanged;

    public Polling(DetectorId detectorId)
    {
      m_disposed = false;
      m_detectorId = detectorId;
      // Until SetSettings supplies an address, the device id request goes to the broadcast address
      // 253.
      m_pollingAddress = DetectorAddress.Any.AsByte;
      m_serialPort = new SerialPort();
      // Extra milliseconds added to every read timeout, taken from application settings.
      m_readTimeoutAddend = Properties.Settings.Default.ReadTimeoutAddend;
      m_regularRequestQueue = new CyclicRequestQueue();
      m_commandRequests = new ConcurrentQueue<Request>();
      // Packet text uses code page 1251; this is separate from the port's ASCII encoding set in
      // ConfigurePort.
      m_encoding = Encoding.GetEncoding(1251);
      m_sendBuffer = new byte[MaxPacketLength];
      // The writer and reader wrap these two buffers, so every exchange reuses them and DoPoll
      // clears them first.
      m_packetWriter = new RequestPacket(m_sendBuffer, m_encoding);
      m_receiveBuffer = new byte[MaxPacketLength];
      m_packetReader = new ResponsePacket(m_receiveBuffer, m_encoding);

      m_serialPort.ErrorReceived += OnSerialPortErrorReceived;
      m_serialPort.PinChanged += OnSerialPortPinChanged;

      // CreateOperation captures the SynchronizationContext current at construction, so status
      // events raised on the polling thread are delivered on that context.
      m_asyncOperation = AsyncOperationManager.CreateOperation(null);
      m_communicationStatusReporter = CommunicationStatusReporter;
      m_communicationStatus = CommunicationStatus.Disconnected;

      ConfigurePort(m_serialPort);
    }

    ~Polling()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (m_disposed)
        return;

      // Only the dispose path closes the port; the finalizer path just marks the object disposed.
      if (disposing)
      {
        if (m_serialPort != null)
          m_serialPort.Dispose();
      }

      m_disposed = true;
    }

    private void OnSerialPortPinChanged(object sender, SerialPinChangedEventArgs e)
    {
      Logger.CommunicationLog.WarnFormat("Pin changed: {0}", e.EventType);
    }

    private void OnSerialPortErrorReceived(object sender, SerialErrorReceivedEventArgs e)
    {
      Logger.CommunicationLog.WarnFormat("Error received: {0}", e.EventType);
    }

    public string PortName => m_serialPort.PortName;

    public int BaudRate => m_serialPort.BaudRate;

    void IDetectorCommunication.AddCommand(Request command)
    {
      // Thread-safe enqueue; GetRequest takes these before any regular request.
      m_commandRequests.Enqueue(command);
    }

    void IDetectorCommunication.AddRegularRequest(Request request)
    {
      m_regularRequestQueue.AddRequest(request);
    }

    void IDetectorCommunication.RemoveRegularRequest(byte commandId)
    {
      m_regularRequestQueue.RemoveRequest(commandId);
    }

    public void SetSettings(CommunicationSettings settings)
    {
      // Closing first means the new speed and name take effect when the polling loop reopens the
      // port.
      Stop();

      m_serialPort.BaudRate = settings.BaudRate;
      m_serialPort.PortName = settings.PortName;
      // Throws for an address outside 1..250 other than 253; by then the port has already been
      // closed and updated.
      m_pollingAddress = new DetectorAddress(settings.DetectorAddress).AsByte;

      // Pending commands and regular requests are dropped along with the old settings.
      m_commandRequests.Clear();
      m_regularRequestQueue.Clear();
    }

    /// <summary>
    /// Base read timeout, in milliseconds, for the first byte of a reply.
    /// </summary>
    private const int DefaultTimeout = 140;

    private const int MaxPacketLength = 512;

    private readonly int m_readTimeoutAddend;

    public void DoPolling(BackgroundWorker backgroundWorker, DoWorkEventArgs e)
    {
      // Each pass opens the port, communicates until an I/O or state error occurs, then closes the
      // port so the next pass reopens it.
      while (!backgroundWorker.CancellationPending)
      {
        // Main loop, wait until configured
        while (!m_serialPort.IsOpen)
        {
          try
          {
            // Open failures are reported and retried once a second, with cancellation checked
            // after each attempt.
            m_serialPort.Open();
          }
          catch (UnauthorizedAccessException ex)
          {
            ReportErrorAndSleep(ex);
          }
          catch (InvalidOperationException ex)
          {
            ReportErrorAndSleep(ex);
          }
          catch (System.IO.IOException ex) // Port does not exist
          {
            ReportErrorAndSleep(ex);
          }

          if (backgroundWorker.CancellationPending)
            break;
        }

        // Communication loop, reestablish communication on error
        try
        {
          // Each pass identifies the detector and then polls until a request goes unanswered,
          // which sends control back to identification.
          while (!backgroundWorker.CancellationPending)
          {
            NotifyCommunicationStatusChanged(CommunicationStatus.Connecting);

            GetDetectorId(backgroundWorker);
            DoRegularPolling(backgroundWorker);
          }

          // Reached only when the loop ends through cancellation rather than an exception.
          e.Cancel = true;
        }
        catch (InvalidOperationException ex)
        {
          NotifyCommunicationStatusChanged(ex);
        }
        catch (System.IO.IOException ex)
        {
          NotifyCommunicationStatusChanged(ex);
        }
        catch (UnauthorizedAccessException ex)
        {
          NotifyCommunicationStatusChanged(ex);
        }
        finally
        {
          // Runs on every exit from the communication loop, so the outer loop always finds the
          // port closed.
          Stop();
        }
      }
    }

    private void GetDetectorId(BackgroundWorker backgroundWorker)
    {
      // Clear current requests
      m_commandRequests.Clear();
      // Anything queued before a reconnect is dropped, including regular requests.
      m_regularRequestQueue.Clear();

      // Send device id request until response is received
      var req = new DeviceIdRequest(m_detectorId);
      req.SetAddress(m_pollingAddress);

      // There is no retry limit: the request is sent until a reply parses or the worker is
      // cancelled.
      while (!backgroundWorker.CancellationPending)
      {
        bool packetReceived;
        DoPoll(req, out packetReceived);
        if (packetReceived)
        {
          // Reports Connected with the address the detector answered from and the type id that
          // m_detectorId holds after parsing.
          NotifyCommunicationStatusChanged(req.ResponseAddress, m_detectorId.DeviceType.Value);
          Logger.CommunicationLog.Info("Connection with detector has been established");

          break;
        }
      }
    }

    private void DoRegularPolling(BackgroundWorker backgroundWorker)
    {
      while (!backgroundWorker.CancellationPending)
      {
        var request = GetRequest();
        if (request == null)
        {
          // With nothing to send, waits 100 ms before checking the queues again.
          Thread.Sleep(100);
          continue;
        }

        try
        {
          // request polling
          bool isPacketReceived;
          DoRegularPolling(backgroundWorker, request, out isPacketReceived);
          // A request still unanswered after MissedPacketCount tries ends regular polling.
          if (!isPacketReceived)
          {
            // Connection with detector is broken, establish it again
            break;
          }
        }
        finally
        {
          // Request tuning
          var incrementableRequest = request as IIncrementableRequest;
          // Inside finally, so an incrementing request advances even when the exchange failed or
          // threw.
          incrementableRequest?.Increment();
        }
      }
    }

    private void DoRegularPolling(
      BackgroundWorker backgroundWorker,
      Request request,
      out bool isPacketReceived)
    {
      // Counts consecutive failures of this one request only. Five failed DoPoll calls in a row
      // log the loss and return with isPacketReceived false.
      int missedPacketCount = 0;
      isPacketReceived = false;

      while (!backgroundWorker.CancellationPending)
      {
        DoPoll(request, out isPacketReceived);

        if (isPacketReceived)
        {
          // Success
          break;
        }

        ++missedPacketCount;
        if (missedPacketCount >= MissedPacketCount)
        {
          Logger.CommunicationLog.ErrorFormat(
            "Communication with detector has been lost ({0} missed packets in a row)",
            missedPacketCount
            );

          break;
        }
      }
    }

    private void Stop()
    {
      try
      {
        if (m_serialPort.IsOpen)
          m_serialPort.Close();
      }
      catch (System.IO.IOException ex)
      {
        // Close failures are written to the console and not rethrown, so Stop in DoPolling's
        // finally does not replace the original exception.
        Console.WriteLine(ex);
      }
      catch (UnauthorizedAccessException ex)
      {
        Console.WriteLine(ex);
      }
    }

    private void NotifyCommunicationStatusChanged(byte responseAddress, DeviceTypeId typeId)
    {
      // Only this overload and the status overload update m_communicationStatus; the exception
      // overload leaves it unchanged.
      m_communicationStatus = CommunicationStatus.Connected;
      var args = new CommunicationStatusChangedEventArgs(responseAddress, typeId);
      NotifyCommunicationStatusChanged(args);
    }

    private void NotifyCommunicationStatusChanged(Exception ex)
    {
      var args = new CommunicationStatusChangedEventArgs(ex);
      NotifyCommunicationStatusChanged(args);
    }

    private void NotifyCommunicationStatusChanged(CommunicationStatus status)
    {
      m_communicationStatus = status;
      var args = new CommunicationStatusChangedEventArgs(status);
      NotifyCommunicationStatusChanged(args);
    }

    private void NotifyCommunicationStatusChanged(CommunicationStatusChangedEventArgs args)
    {
      // Post hands the event to the captured context instead of raising it on the polling thread;
      // otherwise the reporter runs inline.
      if (m_asyncOperation != null)
        m_asyncOperation.Post(m_communicationStatusReporter, args);
      else
        m_communicationStatusReporter(args);
    }

    private void CommunicationStatusReporter(object arg)
    {
      OnCommunicationStatusChanged((CommunicationStatusChangedEventArgs) arg);
    }

    private void OnCommunicationStatusChanged(CommunicationStatusChangedEventArgs e)
    {
      CommunicationStatusChanged?.Invoke(this, e);
    }

    private void ReportErrorAndSleep(Exception ex)
    {
      NotifyCommunicationStatusChanged(ex);
      // Waits one second before the next open attempt.
      Thread.Sleep(1000);
    }

    private static void ConfigurePort(SerialPort port)
    {
      // With 8 data bits, no parity and one stop bit, plus the start bit, a byte is 10 bits on the
      // wire, while CalculateTimeout budgets 12.
      port.BaudRate = AvailableBaudRates.DefaultBaudRate;
      port.Encoding = Encoding.ASCII;
      port.DataBits = 8;
      port.Parity = Parity.None;
      port.StopBits = StopBits.One;
      port.Handshake = Handshake.None;
    }

    /// <summary>
    /// Exchange data with detector
    /// </summary>
    /// <param name="request"> Request containing data sent to detector and handling of received data </param>
    /// <param name="packetReceived"> true if packet was receiver correctly and parsed </param>
    private void DoPoll(Request request, out bool packetReceived)
    {
      // Timeouts, validation errors and protocol errors are counted and swallowed, leaving
      // packetReceived false. IOException and InvalidOperationException propagate to DoPolling,
      // which drops the connection.
      packetReceived = false;
      try
      {
        // Clearing both buffers keeps bytes from the previous exchange out of this packet and out
        // of the logged receive dump.
        Array.Clear(m_sendBuffer, 0, m_sendBuffer.Length);
        Array.Clear(m_receiveBuffer, 0, m_receiveBuffer.Length);

        SendRequest(request);
        CommunicationStatistics.OnPacketSent();

        // Waits until the driver has sent every byte before listening for the reply.
        while (m_serialPort.BytesToWrite > 0)
          Thread.Sleep(0);

        var response = ReadResponse();
        if (response != null)
          packetReceived = HandleResponse(request, response);
      }
      catch (InvalidPacketException)
      {
        CommunicationStatistics.OnPacketValidationError();
      }
      catch (ProtocolException)
      {
        CommunicationStatistics.OnProtocolError();
      }
      catch (TimeoutException)
      {
        // Timeouts are logged only while Connected, so identification retries stay quiet; the log
        // includes the bytes received so far.
        if (CommunicationStatus.Connected == m_communicationStatus)
        {
          Logger.CommunicationLog.WarnFormat("Read timeout: {0}", m_serialPort.ReadTimeout);
          Logger.CommunicationLog.Info(BufferToString("Buf:", m_receiveBuffer, m_totalBytesRead));
        }

        CommunicationStatistics.OnTimeout();
      }

      // For every rate in AvailableBaudRates a byte takes at most 10 ms, so this gap after each
      // exchange is always the 15 ms minimum.
      Thread.Sleep(CalculateTimeout(1, 15));
    }

    private bool HandleResponse(Request request, IPacketReader reader)
    {
      try
      {
        // ParseResponse checks the address, response id and size before parsing, and
        // ConfirmCompletion runs only for replies that parsed.
        request.ParseResponse(reader);
        request.ConfirmCompletion();
        return true;
      }
      catch (ProtocolException)
      {
        // Protocol errors go back to DoPoll to be counted; any other parse failure is logged and
        // yields false.
        throw; // Rethrow
      }
      catch(Exception ex)
      {
        Logger.CommunicationLog.ErrorFormat("Response processing: {0}", ex.Message);
      }

      return false;
    }

    private void SendRequest(Request request)
    {
      // Discarding both buffers drops stale bytes, so the next read starts with this request's
      // reply.
      m_serialPort.DiscardOutBuffer();
      m_serialPort.DiscardInBuffer();

      int length = m_packetWriter.FillBuffer(request);

      m_serialPort.Write(m_sendBuffer, 0, length);
      Logger.CommunicationLog.Info(BufferToString("Snd:", m_sendBuffer, length));

      // A 20-byte packet at 57600 baud needs ceil(20 × 0.208) = 5 ms, the minimum; at 9600 baud it
      // needs 25 ms.
      m_timeoutToSendPacket = CalculateTimeout(length, 5);
      Thread.Sleep(m_timeoutToSendPacket);

      // The sleep above already used the computed value; for these commands only the first read
      // timeout gets 500 ms, making it 140 + 500 + addend.
      if(IsExtraTimeoutRequired(request.Command))
        m_timeoutToSendPacket = 500;
    }

    private IPacketReader ReadResponse()
    {
      m_totalBytesRead = 0;
      var bytesToRead = m_receiveBuffer.Length;
      bool determinedPacketSizeInBuffer = false;
      bool doneReading = false;

      // For a 20-byte packet at 57600 baud this is 140 + 5 + addend milliseconds.
      m_serialPort.ReadTimeout = DefaultTimeout + m_timeoutToSendPacket + m_readTimeoutAddend;

      while (!doneReading)
      {
        // Read returns as soon as some bytes are available; if none arrive within ReadTimeout it
        // throws TimeoutException, which DoPoll counts.
        var readChunk = m_serialPort.Read(m_receiveBuffer, m_totalBytesRead, bytesToRead);
        m_totalBytesRead += readChunk;
        bytesToRead -= readChunk;
        // Once the size byte has arrived, the remaining count becomes the full packet length minus
        // the bytes already read; until then the rest of the buffer is requested.
        if (!determinedPacketSizeInBuffer && m_totalBytesRead > ResponsePacket.DataSizeIndex)
        {
          // Expected packet size is 6 bytes of overhead plus the data size
          bytesToRead = ResponsePacket.MinimalSize + m_packetReader.DataSize - m_totalBytesRead;
          determinedPacketSizeInBuffer = true;
        }

        // If more bytes arrived than expected, bytesToRead goes negative and reading also stops.
        if (bytesToRead <= 0)
        {
          doneReading = true;
        }
        else
        {
          // Later chunks get a timeout sized to the bytes still missing, at least 1 ms, plus the
          // addend.
          m_serialPort.ReadTimeout = CalculateTimeout(bytesToRead, 1) + m_readTimeoutAddend;
        }
      }

      // Saving timestamp and bytes count
      m_packetReader.UpdateTimeStamp();
      CommunicationStatistics.OnPacketReceived();

      // Log received packet
      Logger.CommunicationLog.Info(BufferToString("Rcv:", m_receiveBuffer, m_totalBytesRead));

      // Validation runs after logging, so a rejected packet still appears in the log.
      m_packetReader.ValidateResponse(m_totalBytesRead);
      return m_packetReader;
    }

    /// <summary>
    /// The commands whose first read timeout SendRequest raises to 500 ms.
    /// </summary>
    private static bool IsExtraTimeoutRequired(byte commandID)
    {
      switch (commandID)
      {
        case CommandID.GetSignalSpectrum:
        case CommandID.SetDeviceParameters:
        case CommandID.SetDeviceName:
          return true;

        default:
          return false;
      }
    }

    // buffer logging purpose
    private static string BufferToString(string context, byte[] buffer, int length)
    {
      // Produces the context, a space, then each byte as two hex digits with no separators, such
      // as "Rcv: 0A1B".
      var sb = new StringBuilder(context);
      sb.Append(" ");

      for (int i = 0; i < length; ++i)
      {
        sb.AppendFormat("{0:X2}", buffer[i]);
      }

      return sb.ToString();
    }

    // The port takes some time to transmit/receive given amount of data based on it's speed.
    // Need to consider the time when polling, therefore calculating timeout required for the job
    private int CalculateTimeout(int byteCount, int minimalTimeout)
    {
      // Budgets 12 bit times per byte: at 57600 baud that is 12000 / 57600 ≈ 0.208 ms, so 100
      // bytes give ceil(20.8) = 21 ms.
      double millisecondsPerByte = (1000 * 12) / (double)m_serialPort.BaudRate;
      int timeout = (int)Math.Ceiling(byteCount * millisecondsPerByte);
      if (timeout < minimalTimeout)
        timeout = minimalTimeout;

      return timeout;
    }

    private Request GetRequest()
    {
      Request request;
      // One-off commands are drained before the cyclic regular requests; a null result makes the
      // polling loop sleep.
      if (m_commandRequests.TryDequeue(out request))
        return request;

      // pick from cyclic queue
      return m_regularRequestQueue.GetNext();
    }

    /// <summary>
    /// Address used for the device id request; it stays broadcast until SetSettings sets one.
    /// </summary>
    private byte m_pollingAddress;

    private readonly SerialPort m_serialPort;

    private readonly CyclicRequestQueue m_regularRequestQueue;

    private readonly ConcurrentQueue<Request> m_commandRequests;

    private readonly Encoding m_encoding;

    private readonly byte[] m_sendBuffer;

    private readonly RequestPacket m_packetWriter;

    private readonly byte[] m_receiveBuffer;

    private readonly ResponsePacket m_packetReader;

    /// <summary>
    /// Bytes read so far in the current reply, kept in a field so the timeout log can dump a
    /// partial packet.
    /// </summary>
    private int m_totalBytesRead;

    private readonly AsyncOperation m_asyncOperation;

    private readonly SendOrPostCallback m_communicationStatusReporter;

    private readonly DetectorId m_detectorId;

    /// <summary>
    /// Consecutive unanswered tries of one request before the connection counts as lost.
    /// </summary>
    private const int MissedPacketCount = 5;

    /// <summary>
    /// Last status set by the notifier; DoPoll logs timeouts only when it is Connected.
    /// </summary>
    private CommunicationStatus m_communicationStatus;

    /// <summary>
    /// Milliseconds added to the first read timeout; SendRequest sets it to the send time, or to
    /// 500 for slow commands.
    /// </summary>
    private int m_timeoutToSendPacket;

    private bool m_disposed;
  }
}

/*
 * Runs a DLMS client over a link interface and a data-link protocol. It opens the interface, runs
 * SNRM and then AARQ, and afterwards sends get, set and action requests, wrapped in ciphered forms
 * while the session is ciphering. Public requests take the queue synchronizer, send one frame, and
 * read replies until one is neither a notification nor a need-more-data marker, raising
 * notification events for unsolicited data that arrives in between. An optional one-shot timer
 * sends a keep-alive command when the queue has been idle long enough, and closes the connection
 * on error. Session connection changes and queue changes are merged into ClientConectionChanged
 * events.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.DataLinkLayer;
using Dlms.Client.DlmsCommands;
using Dlms.Client.DlmsCommands.Action;
using Dlms.Client.DlmsCommands.Aarq;
using Dlms.Client.DlmsCommands.DataNotification;
using Dlms.Client.DlmsCommands.Disc;
using Dlms.Client.DlmsCommands.Get;
using Dlms.Client.DlmsCommands.Snrm;
using Dlms.Client.Extensions;
using Dlms.Client.LinkInterface;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using static Dlms.Client.DlmsCommands.Aarq.AarqCommand;

namespace Dlms.Client
{
    public class DlmsClient
    {
        public event Action<ClientConectionEvent> ClientConectionChanged;
        public event Action<DataNotificationCommand> PduDataNotificationRecieved;
        public event Action<byte[]> XMLNotificationRecieved;

        public DlmsSession Session { get; }

        public ILogger Logger { get; }

        /// <summary>
        /// Each non-null assignment creates and starts a new one-shot timer. The factory is called
        /// once per keep-alive send.
        /// </summary>
        public Func<IDlmsCommand> KeepAliveCommandAction
        {
            get => _keepAliveCommandAction;
            set
            {
                _keepAliveCommandAction = value;
                InitKeepAliveTimer();
            }
        }

        private System.Timers.Timer _keepAliveTimer { get; set; }

        /// <summary>
        /// Shared by every request path and the keep-alive, so only one command exchange is on the
        /// link at a time.
        /// </summary>
        private readonly DlmsClientQueueSynchronizer _synchronizer = new();
        private readonly CancellationTokenSource _tokenSource;
        private readonly IDlmsLinkInterface _dlmsInterface;
        private readonly IDataLinkProtocol _dataLinkProtocol;
        private int _keepAlivePeriod;
        private Func<IDlmsCommand> _keepAliveCommandAction;
        private bool _isQueueFree = true;
        private bool _isConnected;

        public DlmsClient(ILogger logger,
            IDlmsLinkInterface dlmsInterface,
            IDataLinkProtocol dataLinkProtocol,
            DlmsSession session,
            CancellationTokenSource tokenSource)
        {
            _tokenSource = tokenSource;

            Logger = logger;
            _dlmsInterface = dlmsInterface;
            _dataLinkProtocol = dataLinkProtocol;
            Session = session;

            session.ConnectionStateChanged += Session_ConnectionStateChanged;

            _synchronizer.QueueFreeChanged += Synchronizer_QueueFreeChanged;

            // Keep-alive runs at half the link timeout; for example, a timeout of 10000 gives a
            // 5000 ms timer period.
            _keepAlivePeriod = dlmsInterface.Timeout / 2;

            Timeout = dlmsInterface.Timeout;
        }

        /// <summary>
        /// Raised by the synchronizer on every state change, while it holds its lock.
        /// </summary>
        private void Synchronizer_QueueFreeChanged(bool isQueueFree)
        {
            _isQueueFree = isQueueFree;
            GenerateConnectionEvent();
        }

        public int Timeout { get; }

        private void Session_ConnectionStateChanged(bool isConnected)
        {
            _isConnected = isConnected;
            GenerateConnectionEvent();
        }

        /// <summary>
        /// Reports Reconnect regardless of the current connection state, with the last known queue
        /// flag.
        /// </summary>
        public void GeneratReconnectEvent()
        {
            ClientConectionChanged?.Invoke(new ClientConectionEvent
            {
                State = ClientConectionState.Reconnect,
                IsQueueFree = _isQueueFree
            });
        }

        private void GenerateConnectionEvent()
        {
            ClientConectionChanged?.Invoke(new ClientConectionEvent
            {
                State = _isConnected ? ClientConectionState.Connected : ClientConectionState.Disconnected,
                IsQueueFree = _isQueueFree
            });
        }

        private async Task<bool> InitInterface()
        {
            return await _dlmsInterface.Open();
        }

        /// <summary>
        /// AutoReset is false, so the timer fires once; SendKeepAlive re-arms it by calling this
        /// method again.
        /// </summary>
        private void InitKeepAliveTimer()
        {
            if (_keepAliveCommandAction == null)
            {
                return;
            }

            _keepAliveTimer = new System.Timers.Timer(_keepAlivePeriod);
            _keepAliveTimer.AutoReset = false;
            _keepAliveTimer.Elapsed += KeepAliveTimer_Elapsed;
            _keepAliveTimer.Start();
        }

        /// <summary>
        /// The task returned by SendKeepAlive is not awaited, so the timer thread does not wait for
        /// the exchange.
        /// </summary>
        private void KeepAliveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            SendKeepAlive();
        }

        /// <summary>
        /// Only a TCP link interface can ping; every other interface yields null.
        /// </summary>
        public async Task<IPStatus?> Ping()
        {
            if (_dlmsInterface is DlmsTcp tcpInterface)
            {
                var ping = await tcpInterface.Ping();

                return ping;
            }

            return null;
        }

        /// <summary>
        /// Stops the timer once the session is down. Otherwise it re-arms the timer before trying
        /// the queue, so keep-alive keeps ticking even while the queue is busy or was used
        /// recently.
        /// </summary>
        private async Task SendKeepAlive()
        {
            if (!Session.IsConnected)
            {
                if (_keepAliveTimer != null)
                {
                    _keepAliveTimer.Stop();
                    _keepAliveTimer.Dispose();
                }

                return;
            }

            InitKeepAliveTimer();

            if (!_synchronizer.TryToEnterToQueueKeepAlive(_keepAlivePeriod))
            {
                return;
            }

            try
            {
                Logger.LogTrace($"Send Keep Alive");

                // Uses the unsynchronized path because the queue is already held in KeepAlive
                // state. The synchronized path would see that state and wait for a FreeQueue that
                // only this method issues.
                var res = await ExecuteCommandWithMoreDataHandleWithoutSync(_keepAliveCommandAction());

                if (res is DlmsResponseError)
                {
                    CloseConnection();
                    Logger.LogTrace($"Keep Alive Error");
                    return;
                }

                Logger.LogTrace($"Keep Alive OK");
            }
            catch (Exception ex)
            {
                CloseConnection();
                Logger.LogError(ex, null);
                return;
            }
            finally
            {
                // Releasing the queue also wakes a normal request that is blocked waiting for this
                // keep-alive to finish.
                _synchronizer.FreeQueue();
            }
        }

        /// <summary>
        /// For a notify marker, the same command is sent again with the marker. For a
        /// need-more-data marker, a receiver-ready command carries the partial response so the
        /// protocol can keep assembling it. Any other result, including an error, ends the loop.
        /// </summary>
        public async Task<IDlmsResponse> ExecuteCommandWithMoreDataHandleWithoutSync(IDlmsCommand command)
        {
            HdlcNeedMoreDataResponse moreDataResponse = null;

            do
            {
                var result = await ExecuteCommand(command, moreDataResponse);

                if (result is NotifyHdlcNeedMoreDataResponse notifyMoreDataResponse)
                {
                    moreDataResponse = notifyMoreDataResponse;
                    continue;
                }

                if (result is HdlcNeedMoreDataResponse moreResponse)
                {
                    moreDataResponse = moreResponse;
                    command = new ReciverReadyCommand(Session);
                    continue;
                }

                return result;
            }
            while (moreDataResponse != null);

            return new DlmsResponseError();
        }

        /// <summary>
        /// Returns a "Busy" error when another request holds the queue. If only a keep-alive holds
        /// it, this call blocks until the keep-alive frees it. Exceptions are logged and turned
        /// into a generic error response.
        /// </summary>
        public async Task<IDlmsResponse> ExecuteCommandWithMoreDataHandle(IDlmsCommand command)
        {
            if (!_synchronizer.TryToEnterToQueue(_tokenSource.Token))
            {
                return new DlmsResponseError(DlmsResponseErrorLevel.Other, "Busy");
            }

            try
            {
                return await ExecuteCommandWithMoreDataHandleWithoutSync(command);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, null);
            }
            finally
            {
                _synchronizer.FreeQueue();
            }

            return new DlmsResponseError();
        }

        /// <summary>
        /// Keeps reading while replies are notifications. GBT blocks are collected and, when the
        /// last block arrives, concatenated and raised as one byte array; for example, blocks of
        /// 100 and 40 bytes give 140 bytes. A partial notify marker is passed into the next read
        /// and cleared on any other result.
        /// </summary>
        private async Task<IDlmsResponse> RecieveDataWithoutNotification(HdlcNeedMoreDataResponse moreDataResponse = null)
        {
            IDlmsResponse result = null;

            NotifyHdlcNeedMoreDataResponse mmoreNotDataResponse = null;

            List<GBTCommand> prevRequests = new();

            do
            {
                result = await Recieve(moreDataResponse, mmoreNotDataResponse);

                if (result is NotifyHdlcNeedMoreDataResponse mmoreDataResponse)
                {
                    mmoreNotDataResponse = mmoreDataResponse;
                    continue;
                }
                else
                {
                    mmoreNotDataResponse = null;
                }

                if (result is GBTCommand notification)
                {
                    prevRequests.Add(notification);

                    if (notification.BlockControl.IsLastBlock)
                    {
                        var xml = prevRequests.SelectMany(d => d.Data).ToArray();

                        XMLNotificationRecieved?.Invoke(xml);
                    }
                }
                else if (result is DataNotificationCommand pduNotification)
                {
                    PduDataNotificationRecieved?.Invoke(pduNotification);
                }
            }
            while (result is DataNotificationCommand || result is GBTCommand || result is NotifyHdlcNeedMoreDataResponse);
            // The first reply that is not a notification or notify marker is returned as the
            // command's response.
            return result;
        }

        private async Task<IDlmsResponse> ExecuteCommand(IDlmsCommand command, HdlcNeedMoreDataResponse moreDataResponse = null)
        {
            // The frame is built from the current session state before sending, so session
            // counters and settings must already be up to date.
            var data = _dataLinkProtocol.CreateFrame(command, Session);

            Logger.LogCommand(command);
            Logger.SendLog(data);

            await _dlmsInterface.Send(data);

            return await RecieveDataWithoutNotification(moreDataResponse);
        }

        private async Task<IDlmsResponse> Recieve(HdlcNeedMoreDataResponse moreDataResponse = null, NotifyHdlcNeedMoreDataResponse notifyMoreDataResponse = null)
        {
            // Uses the shared token, so Cancel aborts a pending read; after Cancel every later
            // read gets an already-cancelled token.
            var recived = await _dlmsInterface.Recieve(_tokenSource.Token);

            Logger.ReceiveLog(recived?.Data);

            return _dataLinkProtocol.ParseResponse(Session, recived, moreDataResponse, notifyMoreDataResponse);
        }

        private async Task<bool> ExecuteSnrm()
        {
            // Session state is reset before SNRM. Only a UA reply updates the negotiated settings
            // and counts as success.
            Session.ResetSession();

            var snrmCommand = new SnrmCommand(Session);

            var snrmResponse = await ExecuteCommand(snrmCommand);

            if (snrmResponse is UaResponse uaResponse)
            {
                Session.UpdateSettings(uaResponse);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Steps run in order (open interface, SNRM, AARQ), and the first failure or exception
        /// returns false. The finally block calls FreeQueue, which sets the queue to Free unless a
        /// waiter is blocked.
        /// </summary>
        public async Task<bool> EstablishConnection()
        {
            try
            {
                if (!await InitInterface())
                {
                    return false;
                }

                if (!await ExecuteSnrm())
                {
                    return false;
                }

                if (!await ExecuteAARQ())
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, null);
                return false;
            }
            finally
            {
                _synchronizer.FreeQueue();
            }

            return true;
        }

        /// <summary>
        /// Same as EstablishConnection but stops after SNRM, so no association is made.
        /// </summary>
        public async Task<bool> TestConnection()
        {
            try
            {
                if (!await InitInterface())
                {
                    return false;
                }

                if (!await ExecuteSnrm())
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, null);
                return false;
            }
            finally
            {
                _synchronizer.FreeQueue();
            }

            return true;
        }

        /// <summary>
        /// Resets the session again before AARQ and sends it through the synchronized path. Both an
        /// Accepted result and a successful settings update are needed.
        /// </summary>
        private async Task<bool> ExecuteAARQ()
        {
            Session.ResetSession();

            var aarqCommand = new AarqCommand(Session);

            var aarqResponse = await ExecuteCommandWithMoreDataHandle(aarqCommand);

            if (aarqResponse is AareResponse aareResponse)
            {
                if (aareResponse.AssociationResult.Result != AareResult.Accepted)
                {
                    return false;
                }

                return Session.UpdateSettings(aareResponse);
            }

            return false;
        }

        /// <summary>
        /// Cancels the shared token source, which cannot be reset, so later receives through this
        /// client are cancelled too.
        /// </summary>
        public void Cancel()
        {
            _tokenSource.Cancel();
        }

        /// <summary>
        /// Builds the reply to the server challenge StoC according to the security mechanism; any
        /// other mechanism sends an empty octet string. It then invokes method 1 of association
        /// object 0.0.40.0.0.255. Succeeds only when the reply is an ActionResponse that the
        /// session accepts.
        /// </summary>
        public async Task<bool> AuthMethod()
        {
            byte[] data = new byte[0];

            if (Session.SecurityMechanism == SecurityMechanism.High)
            {
                data = SecureHelper.Secure(SecurityMechanism.High, 0, Session.StoC, Session.Password, Session);
            }
            else if (Session.SecurityMechanism == SecurityMechanism.HighGMAC)
            {
                data = SecureHelper.Secure(SecurityMechanism.HighGMAC, Session.Cipher.InvocationCounter, Session.StoC, Session.Cipher.SystemTitle, Session);
            }
            else if (Session.SecurityMechanism == SecurityMechanism.HighCMAC)
            {
                data = SecureHelper.Secure(SecurityMechanism.HighCMAC, Session.Cipher.InvocationCounter, Session.StoC.Concat(Session.CtoSChallenge).ToArray(), Session.Cipher.SystemTitle, Session);
            }

            var methodParametr = new ApduObject(DlmsDataType.OctetString, data);

            var resp = await MethodAction(ObjectType.AssociationLogicalName, "0.0.40.0.0.255", 1, methodParametr);

            if (resp is ActionResponse actionResponse && Session.CheckAuthentication(actionResponse))
            {
                return true;
            }

            return false;
        }

        private async Task<bool> RRMethod()
        {

            var rrCommand = new ReciverReadyCommand(Session);
            var resp = await ExecuteCommandWithMoreDataHandle(rrCommand);

            return false;
        }

        public IDlmsCommand CreateGetRequest(ObjectType objectType, string obis, byte index, SelectiveAccessDescriptor selectiveAccessDescriptor = null)
        {
            if (!Session.IsCiphering)
            {
                return new GetRequestCommand(new(Session, objectType, obis, index, selectiveAccessDescriptor));
            }
            else
            {
                return new GloGetRequest(new GetRequestCommand(new(Session, objectType, obis, index, selectiveAccessDescriptor)), Session);
            }
        }

        /// <summary>
        /// Handles block transfer. A normal response or any non-get response is returned at once,
        /// and a Next response carrying an error is returned as is. Blocks are accumulated until
        /// the last one, then merged into a single normal response; for example, blocks of 200 and
        /// 50 bytes give 250 data items. Each further request names the block number just received.
        /// </summary>
        public async Task<IDlmsResponse> GetRequest(ObjectType objectType, string obis, byte index, SelectiveAccessDescriptor selectiveAccessDescriptor = null)
        {
            List<GetResponseNext> prevRequests = new();

            IDlmsCommand command = CreateGetRequest(objectType, obis, index, selectiveAccessDescriptor);

            while (true)
            {
                var result = await ExecuteCommandWithMoreDataHandle(command);

                if (result is not GetResponseNormal and not GetResponseNext)
                {
                    return result;
                }

                if (result is GetResponseNormal normal)
                {
                    return normal;
                }

                if (result is GetResponseNext next)
                {

                    if (next.Error != ErrorCode.Ok)
                    {
                        return next;
                    }

                    prevRequests.Add(next);

                    if (next.IsLastBlock)
                    {
                        return new GetResponseNormal(CommandSubType.NextDataBlock, next.InvokeId, ErrorCode.Ok, prevRequests.SelectMany(d => d.Data).ToList());
                    }

                    command = Session.IsCiphering ? new GloGetRequest(new GetRequestNextCommand(new GetRequestNext(Session, next.BlockNumber)), Session) :
                        new GetRequestNextCommand(new GetRequestNext(Session, next.BlockNumber));
                }
            }
        }
        public async Task<IDlmsResponse> SetRequest(ObjectType objectType, string obis, byte index, ApduObject value)
        {
            IDlmsCommand command = new SetRequestCommand(new SetRequestNormal(Session, objectType, obis, index, value));

            if (Session.IsCiphering)
            {
                command = new GloSetRequestCommand(command, Session);
            }

            return await ExecuteCommandWithMoreDataHandle(command);
        }

        /// <summary>
        /// Splits the encoded value into pieces of chunk bytes, numbered from 1; for example, 250
        /// bytes with chunk 100 gives blocks 1, 2 and 3, and only block 3 is flagged last. A single
        /// piece goes out as a first block flagged last. Intermediate replies are checked only for
        /// DlmsResponseError. Empty data gives no pieces and reaches the final error return, and a
        /// chunk below 1 makes Enumerable.Chunk throw.
        /// </summary>
        public async Task<IDlmsResponse> LongSetRequest(ObjectType objectType, string obis, byte index, ApduObject value, int chunk)
        {
            var dataChunk = value.GetData().Chunk(chunk).ToList();

            for (int i = 0; i < dataChunk.Count; i++)
            {
                var item = dataChunk[i];

                if (i == 0)
                {
                    IDlmsCommand command = new SetRequestCommand(new SetRequestWithFirstDataBlock(Session, objectType, obis, index, new DataBlockSA(dataChunk.Count == 1, (uint)(i + 1), item)));

                    if (Session.IsCiphering)
                    {
                        command = new GloSetRequestCommand(command, Session);
                    }

                    var response = await ExecuteCommandWithMoreDataHandle(command);

                    if (response is DlmsResponseError || dataChunk.Count == 1)
                    {
                        return response;
                    }
                }
                else
                {
                    if (i == dataChunk.Count - 1)
                    {
                        IDlmsCommand command = new SetRequestCommand(new SetRequestWithDataBlock(Session, objectType, obis, index, new DataBlockSA(true, (uint)(i + 1), item)));

                        if (Session.IsCiphering)
                        {
                            command = new GloSetRequestCommand(command, Session);
                        }

                        return await ExecuteCommandWithMoreDataHandle(command);
                    }
                    else
                    {
                        IDlmsCommand command = new SetRequestCommand(new SetRequestWithDataBlock(Session, objectType, obis, index, new DataBlockSA(false, (uint)(i + 1), item)));

                        if (Session.IsCiphering)
                        {
                            command = new GloSetRequestCommand(command, Session);
                        }

                        var response = await ExecuteCommandWithMoreDataHandle(command);

                        if (response is DlmsResponseError)
                        {
                            return response;
                        }
                    }
                }
            }

            return new DlmsResponseError();
        }

        /// <summary>
        /// The action is wrapped in a global-ciphered request while the session is ciphering, as
        /// with get and set.
        /// </summary>
        public async Task<IDlmsResponse> MethodAction(ObjectType objectType, string obis, byte index, ApduObject value)
        {
            IDlmsCommand action = Session.IsCiphering ? new GloActionRequest(new ActionRequestCommand(new(Session, objectType, obis, index, value)), Session) :
                new ActionRequestCommand(new(Session, objectType, obis, index, value));

            var command = action as IDlmsCommand;

            return await ExecuteCommandWithMoreDataHandle(command);
        }

        /// <summary>
        /// All exceptions are swallowed. If Session.Disconnect throws, the interface is not closed.
        /// </summary>
        public void CloseConnection()
        {
            try
            {
                Session.Disconnect();
                _dlmsInterface.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sends DISC and ignores the reply. It returns silently if another request holds the
        /// queue.
        /// </summary>
        public async Task Disconnect()
        {
            if (!_synchronizer.TryToEnterToQueue(default))
            {
                return;
            }

            try
            {
                await ExecuteCommand(new DiscCommand(Session));
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, null);
                return;
            }
            finally
            {
                _synchronizer.FreeQueue();
            }

        }

    }
}

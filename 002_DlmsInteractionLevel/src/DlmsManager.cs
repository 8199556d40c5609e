/*
 * Runs a meter session. It connects with a generic base driver, reads the logical device name to
 * select the manufacturer, and loads that manufacturer's base driver. It then swaps the object
 * model for the meter's reported driver software version. Client notifications that arrive before
 * a driver with a notification service is loaded are queued and replayed on each driver load.
 */
using Dlms.Client;
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsCommands;
using Dlms.Client.DlmsCommands.DataNotification;
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Microsoft.Extensions.Logging;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using Dlms.InteractionLevel.DriverSystem.Services;

namespace Dlms.InteractionLevel
{
    public class DlmsManager
    {
        /// <summary>
        /// Raised after the manufacturer's base driver is loaded and before the version-specific
        /// object model is read.
        /// </summary>
        public event Action MeterDriverLoaded;
        public DlmsClient Client { get; private set; }
        public DriverManager DriverManager { get; private set; }
        public MeterObjectModel Objects { get; private set; }

        /// <summary>
        /// Stays null until the first LoadDriver. The notification handlers queue input while it,
        /// or its notification service, is missing.
        /// </summary>
        public RenrilioDriver CurrentDriver { get; private set; } = null;

        public event Action<DlmsNotification> NotificationRecieved;


        public DlmsManager(DlmsClient client, DriverManager manager)
        {
            Client = client;
            DriverManager = manager;
            // Makes code-page encodings available through Encoding.GetEncoding, which .NET Core
            // does not provide by default.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            Client.XMLNotificationRecieved += Client_XMLNotificationRecieved;
            Client.PduDataNotificationRecieved += Client_PduDataNotificationRecieved;
        }

        private List<byte[]> _notParsedXMLNotifications = new List<byte[]>();
        private List<DataNotificationCommand> _notParsedPduNotifications = new List<DataNotificationCommand>();

        /// <summary>
        /// Despite the name, this drains the PDU queue first, then the XML queue. Each queue is
        /// copied and cleared before replay because the handler adds back to that same list when
        /// the service is still missing. This avoids changing a list under enumeration, and such
        /// items are re-queued once rather than duplicated.
        /// </summary>
        private void ProcessNotParsedXMLNotifications()
        {
            if (_notParsedPduNotifications.Any())
            {
                var array = _notParsedPduNotifications.ToArray();
                _notParsedPduNotifications.Clear();
                foreach (var notification in array)
                {
                    Client_PduDataNotificationRecieved(notification);
                }
            }
            if (_notParsedXMLNotifications.Any())
            {
                var array = _notParsedXMLNotifications.ToArray();
                _notParsedXMLNotifications.Clear();
                foreach (var notification in array)
                {
                    Client_XMLNotificationRecieved(notification);
                }
            }
        }
        /// <summary>
        /// Parses through the current driver's notification service and raises
        /// NotificationRecieved. A null parse result is dropped without an event.
        /// </summary>
        private void Client_PduDataNotificationRecieved(DataNotificationCommand notification)
        {
            var notificationService = CurrentDriver?.Services?.NotificationService;

            if (notificationService != null)
            {
                var parsedNotification = notificationService.ParsePdu(notification);

                if (parsedNotification != null)
                {
                    NotificationRecieved?.Invoke(parsedNotification);

                }

            }
            else
            {
                _notParsedPduNotifications.Add(notification);

            }
        }

        private void Client_XMLNotificationRecieved(byte[] notification)
        {
            var notificationService = CurrentDriver?.Services?.NotificationService;

            if (notificationService!=null)
            {
                var parsedNotification = notificationService.ParseXMLNotification(notification);

                if (parsedNotification != null)
                {
                    NotificationRecieved?.Invoke(parsedNotification);
                }

            }
            else
            {
                _notParsedXMLNotifications.Add(notification);

            }
        }

        /// <summary>
        /// A false result or an exception both close the connection and yield false; exceptions are
        /// not rethrown.
        /// </summary>
        public async Task<bool> TryToConnect()
        {
            try
            {
                var result = await InternalTryToConnect();
                if (!result)
                {
                    Client.CloseConnection();
                }
                return result;
            }
            catch (Exception)
            {
                Client.CloseConnection();
                return false;
            }
        }

        /// <summary>
        /// This is only a probe: the connection is closed whether the test succeeds or not.
        /// </summary>
        public async Task<bool> TestConnection()
        {
            try
            {
                var result = await InternalTestConnection();
                Client.CloseConnection();
                return result;
            }
            catch (Exception)
            {
                Client.CloseConnection();
                return false;
            }
        }
        /// <summary>
        /// Returns null on exception, which is distinct from any IPStatus the ping reports.
        /// </summary>
        public async Task<IPStatus?> PingConnection()
        {
            try
            {
                var result = await Client.Ping();
                Client.CloseConnection();
                return result;
            }
            catch(Exception)
            {
                Client.CloseConnection();
                return null;
            }
        }

        private async Task<bool> InternalTryToConnect()
        {
            // Starts with the generic base driver so the object model can read the logical device
            // name before the manufacturer is known.
            var driver = DriverManager.GetBaseDriver();
            LoadDriver(driver);

            if (!await Client.EstablishConnection())
            {
                return false;
            }

            // Relies on SecurityMechanism ordering: High and any higher-valued mechanism need the
            // extra authentication step.
            if (Client.Session.SecurityMechanism >= SecurityMechanism.High)
            {
                if (!await Client.AuthMethod())
                {
                    return false;
                }
            }


            var ldn = Objects.GetObject<LDN>(SpodesObject.LogicalDeviceName);

            if (ldn == null)
                return false;

            if (!await ldn.UpdateValue(this))
                return false;

            var mfgName = ldn.ManufacturerId;

            if (mfgName == null)
                return false;

            if (!DriverManager.SelectManufacturer(mfgName))
                return false;

            var baseDriver = await DriverManager.GetBaseManufacturerDriver();

            if (baseDriver == null)
                return false;

            LoadDriver(baseDriver);

            MeterDriverLoaded?.Invoke();

            // The version object is optional. If it is missing or its read fails, the
            // manufacturer's base model stays and the connection still counts as successful.
            var driverVersioObj = Objects.GetObject<DlmsData<Version>>(SpodesObject.DriverSoftwareVersion);

            if(driverVersioObj!=null)
            {
                if(await driverVersioObj.UpdateValue(this))
                {
                    UpdateDriverForVersion(driverVersioObj.Value.Value);
                }
            }

            return true;
        }


        private async Task<bool> InternalTestConnection()
        {
            var driver = DriverManager.GetBaseDriver();
            LoadDriver(driver);

            return await Client.TestConnection();
        }

        /// <summary>
        /// CurrentDriver is set before queued notifications are replayed, so they reach the newly
        /// loaded driver's service.
        /// </summary>
        private void LoadDriver(RenrilioDriver driver)
        {
            Objects = driver.RestoreObjectModel(null);
            CurrentDriver = driver;
            Client.KeepAliveCommandAction = KeepAlive;
            ProcessNotParsedXMLNotifications();
        }

        /// <summary>
        /// Swaps only the object model; CurrentDriver and its notification service stay the same.
        /// </summary>
        private void UpdateDriverForVersion(Version version)
        {
            if (CurrentDriver == null)
                return;

            if (version == null)
                return;

            Objects = CurrentDriver.RestoreObjectModel(version);
        }

        /// <summary>
        /// Builds a GET for attribute 2, the value of a COSEM Data object, on the Producer object,
        /// so the request follows whichever model is loaded.
        /// </summary>
        private IDlmsCommand KeepAlive()
        {

            var dataObject = Objects.GetObject<DlmsData<string>>(SpodesObject.Producer);

            return Client.CreateGetRequest(ObjectType.Data, dataObject.Obis, 2);
        }

        /// <summary>
        /// A soft disconnect first ends the session through the client; a hard one skips that and
        /// only closes the connection.
        /// </summary>
        public async Task Disconnect(bool hardDisconnect = false)
        {
            if (!hardDisconnect)
                await Client.Disconnect();

            Client.CloseConnection();
        }

        public async Task<bool> Reconnect()
        {
            Client.Logger.LogTrace(Resources.Reconnect);
            await Disconnect(true);
            Client.GeneratReconnectEvent();
            // Waits one client timeout before a full TryToConnect, which reloads drivers starting
            // from the generic base.
            await Task.Delay(Client.Timeout);
            return await TryToConnect();
        }

    }
}

/*
 * Reads and writes the protocol manager object, whose value maps each interface to a protocol.
 * Read refreshes the value from the meter and hands the resulting dictionary back in a
 * ProtocolManagerModel. Write replaces the stored dictionary with the model's and sends it.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemProtocolManagerService : IProtocolManagerService
    {
        public async Task<ProtocolManagerModel> Read(DlmsManager dlmsManager)
        {
            DlmsData<Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>>? protocolManager = dlmsManager.Objects
                .GetObject<DlmsData<Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>>>(SpodesObject.ProtocolManager);

            // Unlike most services here, an absent object is a failure: Read returns null and
            // Write returns false.
            if (protocolManager == null)
            {
                return null;
            }

            if (!await protocolManager.UpdateValue(dlmsManager))
            {
                return null;
            }

            return new ProtocolManagerModel()
            {
                Model = protocolManager.Value.Value
            };
        }

        public async Task<bool> Write(DlmsManager dlmsManager, ProtocolManagerModel model)
        {
            DlmsData<Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>>? protocolManager = dlmsManager.Objects
                .GetObject<DlmsData<Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>>>(SpodesObject.ProtocolManager);

            if (protocolManager == null)
            {
                return false;
            }

            // The local value is replaced before the write, so after a failed write it still holds
            // the model's dictionary rather than the meter's.
            protocolManager.Value.Value = model.Model;
            return (await protocolManager.WriteValue(dlmsManager, 2)).IsOk;
        }
    }
}

/*
 * Holds one protocol choice per device interface, loads the current assignment from the meter and
 * writes an edited one back. Read asks the service for the device model through the MeterManager
 * singleton and rebuilds Models from it. Write validates Models, packs it into a model keyed by
 * interface and hands it to the same service. Both stop when MeterManager.Instance is null, and
 * Write then returns false.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Interfaces;


namespace PrinoFen.ViewModels.Configuration.Interfaces
{
    public partial class ProtocolManagerSettingsViewModel : BaseWriteGroupOperationSettingsViewModel
    {
        #region Поля
        /// <summary>
        /// Single service instance shared by Read and Write.
        /// </summary>
        private readonly ProtocolManagerService _service = new ();
        [ObservableProperty]
        private bool _isControlsVisible = true;
        [ObservableProperty]
        private List<ProtocolModel> _models = [];
        #endregion Поля
        public ProtocolManagerSettingsViewModel() : base()
        {
            // Default entries shown until Read replaces them with the device's values.
            Models = ProtocolModel.GetModels();
        }
        /// <summary>
        /// Being async void, callers cannot await it or learn when Models has been replaced.
        /// </summary>
        public async void Read()
        {
            MeterManager? meterManager = MeterManager.Instance;
            if (meterManager == null)
            {
                return;
            }
            // A null or differently typed result leaves Models unchanged.
            if (await _service.Update(meterManager) is not ProtocolManagerModel modelFromDevice)
            {
                return;
            }
            Init(modelFromDevice);
        }
        public void Init(ProtocolManagerModel modelFromDevice)
        {
            Models = ProtocolModel.GetModels(modelFromDevice.Model);
        }
        public async Task<bool> Write()
        {
            MeterManager? meterManager = MeterManager.Instance;
            if (meterManager == null)
            {
                return false;
            }
            if (GetModel() is not ProtocolManagerModel model)
            {
                return false;
            }
            return await _service.Write(meterManager, model);
        }
        public override void SetDriver(RenrilioDriver driver)
        {
            // Passing the current driver again skips the assignment, so Driver is set only on a
            // change.
            if (driver == _driver)
            {
                return;
            }
            Driver = driver;
        }
        public ProtocolManagerModel? GetModel()
        {
            if (!ValidateProtocolSettings())
            {
                return null;
            }
            ProtocolManagerModel model = new ()
            {
                Model = []
            };
            foreach (ProtocolModel protocolModel in Models)
            {
                // Indexer assignment means a repeated interface overwrites the earlier entry, so
                // the last one wins.
                model.Model[protocolModel.ProtocolInterface] = protocolModel.Protocol;
            }
            return model;
        }
        public bool ValidateProtocolSettings()
        {
            var protocols = Models.Select(d => d.Protocol).ToArray();
            // Checks run in order and the first failure reports a message and returns false; for
            // example, three Modbus entries with one IEC fail here at the second check.
            if (protocols.Count(x => x == Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager.ProtocolManagerProtocol.IecProtocol) > 1)
            {
                StatusPanelHelper.Send(StringResources.IECMaxCountError);
                return false;
            }
            if (protocols.Count(x => x == Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager.ProtocolManagerProtocol.ModbusProtocol) > 2)
            {
                StatusPanelHelper.Send(StringResources.ModbusMaxCountError);
                return false;
            }
            if (protocols.Count(x => x == Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager.ProtocolManagerProtocol.P44Protocol) > 2)
            {
                StatusPanelHelper.Send(StringResources.SetMaxCountError);
                return false;
            }
            return true;
        }
    }
}

/*
 * Lets the user pick a gateway type and a timeout, and exchanges them with the meter through the
 * gateway service. Read fetches a model with status, and Init maps it onto the selected combobox
 * item, the timeout and a status text. Write builds a GatewayModel from the selection and timeout
 * and returns the service's result. It returns false when no MeterManager instance exists. Read
 * returns silently when there is no manager or when the service yields null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Gateway;
using PrinoFen.ViewModels.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.Gateway
{
	public partial class GatewayViewModel : PageModelBase
	{
		public GatewayViewModel()
		{
			// Starts on the last entry (EthernetGsm) until a read from the meter replaces it.
			SelectedGatewayType = GatewayTypes.Last();
		}

		#region Services

		private readonly GatewayService _service = new GatewayService();

		#endregion
		
		#region Properties

		public ObservableMeterValueUInt GatewayTimeout { get; set; } = new ObservableMeterValueUInt();
		[ObservableProperty] private GatewayTypeComboboxItem _selectedGatewayType;
		[ObservableProperty] private string _gatewayStatus = string.Empty;
		public List<GatewayTypeComboboxItem> GatewayTypes { get; } = new List<GatewayTypeComboboxItem>(6)
		{
			new GatewayTypeComboboxItem(GatewayType.Deactivated),
			new GatewayTypeComboboxItem(GatewayType.EthernetRsOne),
			new GatewayTypeComboboxItem(GatewayType.EthernetRsTwo),
			new GatewayTypeComboboxItem(GatewayType.GsmRsOne),
			new GatewayTypeComboboxItem(GatewayType.GsmRsTwo),
			new GatewayTypeComboboxItem(GatewayType.EthernetGsm),
		};
		/// <summary>
		/// Static, so every instance shares it; it maps four connection statuses to their display
		/// strings.
		/// </summary>
		public static Dictionary<GatewayConnectionStatus, string> ProtocolManagerProtocolDescription = new Dictionary<GatewayConnectionStatus, string>()
		{
			 {GatewayConnectionStatus.NotActive, StringResources.GatewayConnectionStatusNotActive},
			 {GatewayConnectionStatus.Active, StringResources.GatewayConnectionStatusActive },
			 {GatewayConnectionStatus.ConfigurationForActivation, StringResources.GatewayConnectionStatusConfiguredForActivation },
			 {GatewayConnectionStatus.ConfigurationForDeactivation, StringResources.GatewayConnectionStatusConfiguredForDeactivation},
		};
		#endregion

		public async Task<bool> Write()
		{
			if (MeterManager.Instance is not MeterManager manager)
			{
				return false;
			}
			var model = GetModel();
			return await _service.Write(manager, model);
		}

		/// <summary>
		/// Reads SelectedGatewayType.GatewayType without a null check, and the constructor and Init
		/// always assign an item from GatewayTypes. The type is wrapped in a MeterValue with false
		/// as its second argument.
		/// </summary>
		private GatewayModel GetModel() => new GatewayModel()
		{
			GatewayType = new MeterValue<GatewayType>(SelectedGatewayType.GatewayType, false),
			GatewayTimeout = GatewayTimeout.GetModel()
		};

		public async void Read()
		{
			if (MeterManager.Instance is not MeterManager manager)
			{
				return;
			}
			var model = await _service.Read(manager);
			if (model == null)
			{
				return;
			}
			Init(model);
		}

		private void Init(GatewayModelWithStatus modelFromDevice)
		{
			GatewayTimeout.Init(modelFromDevice.GatewayTimeout);
			// A device type with no matching entry falls back to the last item, EthernetGsm, so
			// the selection is never left null.
			SelectedGatewayType = GatewayTypes.FirstOrDefault(x => x.GatewayType == modelFromDevice.GatewayType.Value) ?? GatewayTypes.Last();
			// Any status without a dictionary entry is shown as an empty string.
			GatewayStatus = ProtocolManagerProtocolDescription.ContainsKey(modelFromDevice.GatewayConnectionStatus.Value) ? ProtocolManagerProtocolDescription[modelFromDevice.GatewayConnectionStatus.Value] : string.Empty;
		}
	}
}

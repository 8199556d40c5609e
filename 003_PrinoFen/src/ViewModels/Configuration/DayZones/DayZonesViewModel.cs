/*
 * Edits a day's list of tariff zone marks and two power-zone thresholds, and exchanges them with
 * the meter through the day-zones service. Read asks the service for the device model and, if one
 * comes back, Init refills both thresholds and replaces the whole mark collection. Write uses
 * GetModel to turn the current marks and thresholds into a DayZoneModel and hands it to the
 * service. Both return early when no MeterManager instance is available.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Models.DayZones;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.DayZones;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.Configuration.DayZones
{
	public partial class DayZonesViewModel : PageModelBase
	{
		/// <summary>
		/// Starts with one default mark, and RemoveMark puts one back whenever the list would
		/// become empty.
		/// </summary>
		[ObservableProperty] private ObservableCollection<ZoneMarkModel> _marks = new ObservableCollection<ZoneMarkModel>() { new ZoneMarkModel() };
		[ObservableProperty] private Shared.ObservableMeterValueScalableValue _lowPowerZoneThereshold = new Shared.ObservableMeterValueScalableValue();
		[ObservableProperty] private Shared.ObservableMeterValueScalableValue _highPowerZoneThereshold = new Shared.ObservableMeterValueScalableValue();
		[ObservableProperty] private ZoneMarkModel? _selectedMarkModel;

		private readonly DayZonesService _service = new DayZonesService();


		public void AddNewMark()
		{
			// Sorts the existing marks by Time, then appends a fresh default mark after them.
			// Assigning a new collection raises a property change instead of an item change.
			Marks = new ObservableCollection<ZoneMarkModel>(Marks.OrderBy(model => model.Time)) { new ZoneMarkModel() };
		}

		public void RemoveMark()
		{
			if (SelectedMarkModel is not null && Marks.Contains(SelectedMarkModel))
			{
				Marks.Remove(SelectedMarkModel);
			}
			// Removing the last mark leaves a single new default mark, so the list is not left
			// empty.
			if(!Marks.Any())
			{
				Marks.Add(new());
			}
		}

		public async void Write()
		{
			if (MeterManager.Instance is not MeterManager manager)
			{
				return;
			}
			var model = GetModel();
			await _service.Write(manager, model);
		}

		private DayZoneModel GetModel() => new()
		{
			LowPowerZoneThereshold = LowPowerZoneThereshold.GetModel(),
			HighPowerZoneThereshold = HighPowerZoneThereshold.GetModel(),
			DayZoneMarks = Marks.Select(x => new DayZoneMarkModel()
								{
									StartTime = new Dlms.Client.Types.Date.DlmsTime(x.Time),
									Zone = x.GetTariff()
								}).ToArray()
		};

		public async Task Read()
		{
			if (MeterManager.Instance is not MeterManager manager)
			{
				return;
			}
			var model = await _service.Update(manager);
			if(model == null)
			{
				return;
			}
			Init(model);
		}

		private void Init(DayZoneModel modelFromDevice)
		{
			LowPowerZoneThereshold.Init(modelFromDevice.LowPowerZoneThereshold);
			HighPowerZoneThereshold.Init(modelFromDevice.HighPowerZoneThereshold);
			Marks = new ObservableCollection<ZoneMarkModel>
			(
				modelFromDevice.DayZoneMarks.Select(smm => new ZoneMarkModel(smm.StartTime.ToSystemDateTime(), (int)smm.Zone))
			);
		}
	}
}

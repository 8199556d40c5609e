/*
 * Represents a meter driver as versioned sets of object DTOs plus UI settings, read from and
 * written to a JSON container file. Load deserializes a container, and the constructor parses its
 * text version keys and object entries. RestoreObjectModel then merges every stored version up to
 * a requested one into a meter object model. LoadModel replaces the stored versions from live
 * objects, and Write turns them back into typed containers before serializing. Equality looks at
 * Manufacturer and Id only.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem.Dto;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Dlms.DriverSystem
{
    public class RenrilioDriver
    {
        public string Manufacturer { get; set; }
        public string Id { get; set; }

        public DriverServices Services { get; set; } = new();

        public RenrilioDriver(RenrilioDriverContainer container, string manufacturer, string id)
        {
            Manufacturer = manufacturer;
            Id = id;
            // Version keys are text in the container, so each must parse with Version.Parse, which
            // throws on malformed text such as "1.x".
            AllObjects = new Dictionary<Version, DlmsObjectDto[]>(container.Objects
                .Select(x => new KeyValuePair<Version, DlmsObjectDto[]>(Version.Parse(x.Key),
                    x.Value.Select(y => DlmsObjectDto.Parse(y)).ToArray())));

            // Copied field by field; RelaySettings is always created, holding null modes when the
            // container has none.
            UIModels = new()
            {
                PassportInformationObjects = container?.UiModels?.PassportInformationObjects,
                RelaySettings = new()
                {
                    AvailableModes = container?.UiModels?.RelaySettings?.AvailableModes
                },
                NetworkParametersObjects = container?.UiModels?.NetworkParametersObjects,
                ObjectsDisplayAccuracy = container?.UiModels?.ObjectsDisplayAccuracy,
                EventProfilesModels = container?.UiModels?.EventProfilesModels,
                ArchivesSettings = container?.UiModels?.ArchivesSettings,
                ImpulseModes = container?.UiModels?.ImpulseModes,
                AvailableIndicationModes = container?.UiModels?.AvailableIndicationModes,
                MaxIndicationModeCount = container?.UiModels?.MaxIndicationModeCount,
                FirmwareName = container?.UiModels?.FirmwareName
            };
        }

        /// <summary>
        /// Leaves AllObjects and UIModels null until LoadModel or a property setter fills them.
        /// </summary>
        public RenrilioDriver()
        {
        }

        /// <summary>
        /// A null version selects the lowest stored version, so only objects from that earliest
        /// layer come back.
        /// </summary>
        public MeterObjectModel RestoreObjectModel(Version version)
        {
            if (version is null)
            {
                version = AllObjects.Keys.Min();
            }


            var result = new MeterObjectModel
            {
                Objects = LoadForVersion(version)
            };

            return result;
        }

        /// <summary>
        /// Treats versions as layers. Every stored version at or below the requested one is applied
        /// in ascending order, and a later layer's DTO replaces an earlier one with the same
        /// SpodesObject. Example: 1.0 holds A and B, 2.0 holds B2 and C, 3.0 holds D. Asking for
        /// 2.5 yields A, B2 and C, while asking for 0.9 yields an empty list.
        /// </summary>
        private List<DlmsObject> LoadForVersion(Version version)
        {
            var suitableVersionsOfObject = AllObjects
                .Where(x => x.Key <= version)
                .OrderBy(x => x.Key)
                .Select(x => x.Value).ToList();

            if (suitableVersionsOfObject is null || !suitableVersionsOfObject.Any())
            {
                return new List<DlmsObject>();
            }

            // Capacity is only a hint from the oldest layer's size; the dictionary grows as newer
            // layers add objects.
            Dictionary<SpodesObject, DlmsObjectDto> result = new(suitableVersionsOfObject.First().Length);

            foreach (var versionOfObject in suitableVersionsOfObject)
            {
                foreach (var el in versionOfObject)
                {
                    result[el.SpodesObject] = el;
                }
            }

            // Each surviving DTO is turned back into a live DlmsObject.
            return result.Select(x => x.Value.Restore()).ToList();
        }

        /// <summary>
        /// Discards all stored versions and keeps only this model under the given version.
        /// </summary>
        public void LoadModel(MeterObjectModel model, Version version)
        {
            var all = new Dictionary<Version, DlmsObjectDto[]>();
            all[version] = model.Objects.Select(x => DlmsObjectDto.Create(x)).ToArray();
            AllObjects = all;
        }

        /// <summary>
        /// Also replaces everything stored; each version's objects become DTOs through
        /// DlmsObjectDto.Create.
        /// </summary>
        public void LoadModel(Dictionary<Version, List<DlmsObject>> model)
        {
            AllObjects = new Dictionary<Version, DlmsObjectDto[]>(model
                .Select(x =>
                    new KeyValuePair<Version, DlmsObjectDto[]>(x.Key, x.Value.Select(a => DlmsObjectDto.Create(a))
                        .ToArray())));
        }

        public Dictionary<Version, DlmsObjectDto[]> AllObjects { get; set; }
        public UIModels UIModels { get; set; }

        /// <summary>
        /// Each DTO is stored with its ObjectType name beside its JSON. It is serialized as object,
        /// so the runtime type's properties are written, not only the declared ones.
        /// FileMode.Create overwrites any file already at path.
        /// </summary>
        public async Task Write(string path)
        {
            var allObjects = new Dictionary<Version, DlmsObjectContainer[]>(AllObjects.Select(x =>
                new KeyValuePair<Version, DlmsObjectContainer[]>(x.Key,
                    x.Value.Select(d => new DlmsObjectContainer()
                    {
                        ObjectType = d.ObjectType.ToString(),
                        Value = JsonSerializer.SerializeToElement<object>(d)
                    }).ToArray())).ToArray());
            using FileStream fs = new FileStream(path, FileMode.Create);
            var container = new RenrilioDriverContainer(allObjects, new UIModelsDto
            {
                PassportInformationObjects = UIModels?.PassportInformationObjects,
                RelaySettings = new RelaySettingsDto(UIModels?.RelaySettings?.AvailableModes),
                NetworkParametersObjects = UIModels?.NetworkParametersObjects,
                ObjectsDisplayAccuracy = UIModels?.ObjectsDisplayAccuracy,
                EventProfilesModels = UIModels?.EventProfilesModels,
                ArchivesSettings = UIModels?.ArchivesSettings,
                ImpulseModes = UIModels?.ImpulseModes,
                AvailableIndicationModes = UIModels?.AvailableIndicationModes,
                MaxIndicationModeCount = UIModels?.MaxIndicationModeCount,
                FirmwareName = UIModels?.FirmwareName
            });
            await JsonSerializer.SerializeAsync(fs, container, new JsonSerializerOptions()
            {
                WriteIndented = true,
            });
        }

        public static RenrilioDriver MinimalDriver()
        {
            RenrilioDriver driver = new();
            driver.LoadModel(new MeterObjectModel(), new Version(0, 0, 0, 0));
            return driver;
        }

        /// <summary>
        /// Throws if the file is missing; returns null only when the JSON itself is null.
        /// </summary>
        public static async Task<RenrilioDriver?> Load(string path, string manufacturer, string id)
        {
            using FileStream fs = new FileStream(path, FileMode.Open);
            var container = await JsonSerializer.DeserializeAsync<RenrilioDriverContainer>(fs);
            if (container is null)
            {
                return null;
            }

            return new RenrilioDriver(container, manufacturer, id);
        }

        /// <summary>
        /// Two drivers, or null references, with null Ids are equal; a null Id on one side only is
        /// unequal. Otherwise both Manufacturer and Id must match, so "M"/"1" against "N"/"1" is
        /// unequal.
        /// </summary>
        public static bool operator ==(RenrilioDriver lhs, RenrilioDriver rhs)
        {
            if ((lhs?.Id is null && rhs?.Id is null))
            {
                return true;
            }

            if ((lhs?.Id is null) || (rhs?.Id is null))
            {
                return false;
            }

            return lhs.Manufacturer == rhs.Manufacturer && lhs.Id == rhs.Id;
        }

        /// <summary>
        /// The exact negation of ==, case for case.
        /// </summary>
        public static bool operator !=(RenrilioDriver lhs, RenrilioDriver rhs)
        {
            if ((lhs?.Id is null && rhs?.Id is null))
            {
                return false;
            }

            if ((lhs?.Id is null) || (rhs?.Id is null))
            {
                return true;
            }

            return !(lhs.Manufacturer == rhs.Manufacturer) || !(lhs.Id == rhs.Id);
        }
    }
}

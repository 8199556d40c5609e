/*
 * A DescriptionAttribute whose text is fetched by key from a resource type each time Description
 * is read.
 */
using System.ComponentModel;
using System.Resources;

namespace Dlms.InteractionLevel.Extensions;

public class LocalizedDescriptionAttribute : DescriptionAttribute
{
    private readonly string _resourceKey;
    private readonly ResourceManager _resource;

    public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
    {
        _resource = new ResourceManager(resourceType);
        _resourceKey = resourceKey;
    }

    public override string Description
    {
        get
        {
            // Reading it on every access means the result follows the current UI culture.
            string? displayName = _resource.GetString(_resourceKey);

            // A missing or empty resource shows as the key in double brackets, for example
            // "[[Foo]]".
            return string.IsNullOrEmpty(displayName)
                ? $"[[{_resourceKey}]]"
                : displayName;
        }
    }
}

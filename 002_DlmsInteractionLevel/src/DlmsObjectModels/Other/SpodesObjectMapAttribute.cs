/*
 * Attribute that tags a code element with the SpodesObject it maps to.
 */
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Other;

public class SpodesObjectMapAttribute : Attribute
{
    public SpodesObject SpodesObject { get; set; }

    public SpodesObjectMapAttribute(SpodesObject spodesObject)
    {
        SpodesObject = spodesObject;
    }
}

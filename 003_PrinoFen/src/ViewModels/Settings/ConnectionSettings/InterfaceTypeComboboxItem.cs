/*
 * Pairs an interface type with its localized title for the interface combo box. The one-argument
 * constructor looks the title up, and record equality compares both type and title.
 */
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public record InterfaceTypeComboboxItem(InterfaceType @InterfaceType, string Title)
    {
        public InterfaceTypeComboboxItem(InterfaceType interfaceType)
            : this(interfaceType, GetTitle(interfaceType)) { }

        /// <summary>
        /// A type without a case gets an empty title instead of an exception.
        /// </summary>
        public static string GetTitle(InterfaceType interfaceType)
        {
            switch (interfaceType)
            {
                case InterfaceType.Rs:
                    return StringResources.InterfaceTypeRs;
                case InterfaceType.Optoport:
                    return StringResources.InterfaceTypeOptoport;
                case InterfaceType.TCP:
                    return StringResources.InterfaceTypeTcp;
                case InterfaceType.TCPServer:
                    return StringResources.InterfaceTypeTcpServer;
                case InterfaceType.Csd:
                    return StringResources.InterfaceTypeCsd;
                default:
                    return string.Empty;
            }
        }
    }
}

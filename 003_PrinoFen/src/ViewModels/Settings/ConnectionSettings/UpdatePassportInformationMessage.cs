/*
 * Empty message type with no data; receivers react to its type alone.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using System.Diagnostics.CodeAnalysis;


namespace PrinoFen.ViewModels.Settings.ConnectionSettings
{
    public class UpdatePassportInformationMessage
    {
        public UpdatePassportInformationMessage()
        {
        }
    }
}

/*
 * Changes the configurator and reader association passwords, each through its own association
 * object. Either method returns false when that object is absent or when the meter rejects the
 * request.
 */
using Dlms.Client;
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System.Text;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemPasswordService : IPasswordService
    {
        public async Task<bool> SetConfiguratorPassword(DlmsManager dlmsManager, string password)
        {
            DlmsAssociationLogicalName? confAlname = dlmsManager.Objects.GetObject<DlmsAssociationLogicalName>(SpodesObject.AssociationLogicalNameConfigurator);
            if(confAlname != null)
            {
                // The password's ASCII bytes, with characters outside ASCII becoming '?', are
                // processed with SHA256 using the current session password and session. The result
                // is sent as the parameter of the ChangeHLSSecret method.
                byte[] sec = new ASCIIEncoding().GetBytes(password);
                sec = SecureHelper.Secure(SecurityMechanism.SHA256, 0, sec, dlmsManager.Client.Session.Password, dlmsManager.Client.Session);
                confAlname.ChangeHLSSecret.Parameter = sec;
                return (await confAlname.Execute(dlmsManager, confAlname.ChangeHLSSecret)).IsOk;
            }

            return false;
        }

        public async Task<bool> SetReaderPassword(DlmsManager dlmsManager, string password)
        {
            DlmsAssociationLogicalName? readerAlname = dlmsManager.Objects.GetObject<DlmsAssociationLogicalName>(SpodesObject.AssociationLogicalNameReader);
            if (readerAlname != null)
            {
                // The reader secret is written to the Secret attribute as the plain password
                // string, with no hashing.
                readerAlname.Secret.Value = password;
                return (await readerAlname.WriteValue(dlmsManager, readerAlname.Secret.Index)).IsOk;
            }

            return false;
        }
    }
}

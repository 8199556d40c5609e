/*
 * Base for view models that work with a meter driver and require subclasses to implement
 * SetDriver.
 */
using Dlms.DriverSystem;
using PrinoFen.Managers;

namespace PrinoFen.ViewModels
{
    public abstract class BaseWriteGroupOperationSettingsViewModel :
        ViewModelBase
    {
        protected RenrilioDriver _driver;

        protected RenrilioDriver Driver
        {
            get
            {
                // The fallback is evaluated on every read, so a null _driver follows the manager's
                // current driver; a null link in that chain yields null.
                return _driver ?? MeterManager.Instance?.Manager?.CurrentDriver;
            }
            set
            {
                _driver = value;
            }
        }

        public abstract void SetDriver(RenrilioDriver driver);
    }
}

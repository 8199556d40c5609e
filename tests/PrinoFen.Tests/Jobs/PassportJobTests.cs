using Avalonia.Headless.XUnit;
using Xunit;
using Dlms.Client.DlmsObjectModels;
using PrinoFen.ViewModels.PassportInformation;

namespace PrinoFen.Tests.Jobs;

public class PassportJobTests
{
    [AvaloniaFact]
    public async Task Connect_ShowsPassportOfTheMeter()
    {
        var meter = await AppHost.ConnectTcpAsync();
        try
        {
            var main = AppHost.Get<ViewModels.MainView.MainViewModel>();
            var passport = AppHost.Get<PassportInformationViewModel>();
            // The connect moves to the passport page and asks it to read half a second later.
            Assert.IsType<PassportInformationViewModel>(main.Content);
            for (var i = 0; i < 100 && passport.Items.Count == 0; i++)
            {
                await Task.Delay(50);
            }
            Assert.Contains(passport.Items, i => i.SpodesObj == SpodesObject.MeterSerial && i.Value == "012345678");
        }
        finally
        {
            await AppHost.DisconnectAsync(meter);
        }
    }
}

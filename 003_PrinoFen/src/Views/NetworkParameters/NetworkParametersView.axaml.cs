/*
 * Exports the network parameters view in three ways: a PNG screenshot of the main panel, a PDF
 * report written to a file the user picks, and a report returned to the caller without saving.
 * Each path reads its view model from the parameters grid's DataContext and stops if that is not a
 * NetworkParametersViewModel. The two file handlers get a save location from the top-level storage
 * provider and need a local path. Write errors from IO or missing access go only to debug output.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media.Imaging;
using Avalonia.Platform.Storage;
using PrinoFen.Reports.NetworkParameters;
using PrinoFen.ViewModels.GroupOperations;
using PrinoFen.ViewModels.NetworkParameters;

namespace PrinoFen.Views.NetworkParameters;

public partial class NetworkParametersView : UserControl
{
    public NetworkParametersView()
    {
        InitializeComponent();
    }

    public async void ScreenshotActionHandler(object sender, RoutedEventArgs args)
    {
        TopLevel? topLevel = TopLevel.GetTopLevel(this);

        if (topLevel == null)
            return;

        if (ParametersGrid.DataContext is not NetworkParametersViewModel model)
            return;

        var file = await topLevel.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions()
        {
            Title = Assets.StringResources.Saving,
            SuggestedFileName = string.Format(Assets.StringResources.NetworkParametersScreenshotTitle, model.Serial) + ".png"
        });

        if (file == null)
            return;

        string path;

        // TryGetLocalPath gives null when the picked item has no local file-system path, and the
        // next check ends the handler in that case.
        path = file.TryGetLocalPath();

        if (model == null || path == null)
            return;

        // Adds the scroll viewer's largest vertical offset plus 20 so that content scrolled out of
        // view is also drawn, e.g. bounds 600 and scroll maximum 400 give 1020.
        double height = MainView.Bounds.Height + ChartScroll.ScrollBarMaximum.Y + 20;

        var size = new PixelSize((int)MainView.Bounds.Width, (int)height);
        var viewPort = new Avalonia.Size(MainView.Bounds.Width, height);
        // At 96 DPI one layout unit is one pixel, so the bitmap size matches the viewport.
        Avalonia.Vector dpi = new Avalonia.Vector(96, 96);
        using RenderTargetBitmap bitmap = new RenderTargetBitmap(size, dpi);

        // The panel is measured and arranged at the taller viewport before rendering, so the
        // bitmap shows it at full height.
        MainView.Measure(viewPort);
        MainView.Arrange(new Avalonia.Rect(viewPort));

        bitmap.Render(MainView);
        try
        {
            bitmap.Save(path);
        }
        catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
        {
            System.Diagnostics.Debug.WriteLine(ex);
        }
    }

    public async void ClickHandler(object sender, RoutedEventArgs args)
    {
        TopLevel? topLevel = TopLevel.GetTopLevel(this);

        if (topLevel == null)
            return;

        var file = await topLevel.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = Assets.StringResources.Saving,
            SuggestedFileName = Assets.StringResources.NetworkParametersTitle + ".pdf"
        });

        if (file != null)
        {
            string path;

            path = file.TryGetLocalPath();

            if (ParametersGrid.DataContext is not NetworkParametersViewModel model || path == null)
                return;

            var report = new NetworkParametersReport();
            try
            {
                // Passes the live Chart control, so the report is built from what the chart
                // currently shows.
                report.Save(model.Table.Items, model.Table.PassportInformation, Chart, path);
            }
            catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
            {
                System.Diagnostics.Debug.WriteLine(ex);
            }
        }
    }
    
    public FileRecord? SaveTo()
    {
        if (ParametersGrid.DataContext is not NetworkParametersViewModel model)
            return null;

        var report = new NetworkParametersReport();
        // Uses the Save overload without a path and returns its result instead of writing a file.
        var saveData = report.Save(model.Table.Items, model.Table.PassportInformation, Chart);

        return saveData;
    }
}

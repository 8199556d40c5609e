using System;
using System.Reflection.Metadata;
using Avalonia;
using Avalonia.Platform;
using Avalonia.Media.Imaging;

namespace PrinoFen.ViewModels.Helpers
{
    public static class ImageHelper
    {
        private static string _mainMenuIconsPath = $"avares://PrinoFen/Assets/MainMenu/";

        public static Bitmap LoadFromResource(Uri resourceUri)
        {
            // AssetLoader.Open throws when no asset exists at that URI.
            return new Bitmap(AssetLoader.Open(resourceUri));
        }

        public static Bitmap? LoadMainMenuIcon(string iconName)
        {
            return LoadFromResource(new Uri(_mainMenuIconsPath + iconName));
        }
    }
}

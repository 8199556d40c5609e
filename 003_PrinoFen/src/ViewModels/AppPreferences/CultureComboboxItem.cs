/*
 * Pairs a culture code with its display title for a combobox; the one-argument constructor fills
 * the title from a static table of localized language names.
 */
using PrinoFen.Assets;
using System.Collections.Generic;
using System.Resources;

namespace PrinoFen.ViewModels.AppPreferences
{
    public record CultureComboboxItem(string Culture, string Title)
    {
        private static Dictionary<string, string> _descriptions = new Dictionary<string, string>
        {
            { AppCulture.RuCulture, StringResources.RuLanguage },
            { AppCulture.KzCulture, StringResources.KzLanguage }
        };
        public CultureComboboxItem(string Culture) : this(Culture, GetTitle(Culture)) 
        { }
        private static string GetTitle(string culture)
        {
            // Only the two cultures in the table resolve; any other code throws
            // KeyNotFoundException from the indexer.
            return _descriptions[culture];
        }
    }
}

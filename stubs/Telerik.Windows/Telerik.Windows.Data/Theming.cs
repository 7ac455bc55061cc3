// Stand-in for Telerik's WPF controls: themes and the application theme, plain classes with no
// WPF dependency so that the view models holding a theme load where WPF is absent.
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A named theme. ThemeManager hands out one instance per name, so themes compare by reference.
    /// </summary>
    public class Theme
    {
        public Theme(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class ThemeManager
    {
        private static readonly Dictionary<string, Theme> Themes = new Dictionary<string, Theme>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The theme of that name, or null for a blank name.
        /// </summary>
        public static Theme FromName(string themeName)
        {
            if (string.IsNullOrWhiteSpace(themeName))
            {
                return null;
            }

            lock (Themes)
            {
                if (!Themes.TryGetValue(themeName, out Theme theme))
                {
                    theme = new Theme(themeName);
                    Themes.Add(themeName, theme);
                }

                return theme;
            }
        }
    }

    /// <summary>
    /// Holds the theme the application's Telerik controls use.
    /// </summary>
    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }
}

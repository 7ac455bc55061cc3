/*
 * Maps an application theme name to a Telerik WPF theme name through a fixed switch. Dark themes
 * go to Office_Black, silver and light ones to Office_Silver, and a few others map one by one.
 */
namespace jalvoTra.WPF
{
    public static class Themes
    {
        public static string GetTelerikWpfThemeName(string ipofficeThemeName)
        {
            switch (ipofficeThemeName)
            {
                // Each name in this group returns Office_Black; for example, FluentDark gives
                // Office_Black.
                case "Office2007Black":
                case "Office2010Black":
                case "Office2013Dark":
                case "VisualStudio2012Dark":
                case "CrystalDark":
                case "FluentDark":
                    return "Office_Black";
                case "Office2010Blue":
                    return "Office_Blue";
                case "Office2007Silver":
                case "Office2010Silver":
                case "Office2013Light":
                case "VisualStudio2012Light":
                    return "Office_Silver";
                case "Desert":
                    return "Summer";
                case "HighContrastBlack":
                    return "Expression_Dark";
                case "TelerikMetro":
                case "TelerikMetroBlue":
                    return "Windows8Touch";
                case "Windows8":
                case "Breeze":
                    return "Windows8";
                case "Windows7":
                    return "Windows7";
                case "Aqua":
                    return "Office2013";
                // Unlisted names, and null, fall back to Office_Blue, the same result as
                // Office2010Blue.
                default:
                    return "Office_Blue";
            }
        }
    }
}

/*
 * Holds three settable strings, Name, ChangeTo and Content, with no logic of its own.
 */
namespace Mobiles.ViewModels.Dialogs
{
    public class Change
    {
        public string Name { get; set; }
        public string ChangeTo { get; set; }
        public string Content { get; set; }
    }
}

namespace DocumentHelper
{
    /// <summary>
    /// A bookmark of the template, by name, and the text that replaces its content.
    /// </summary>
    public class Bookmark
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}

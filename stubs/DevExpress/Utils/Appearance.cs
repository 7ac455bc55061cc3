// Stand-in for DevExpress's WinForms library (DevExpress.Utils): the appearance settings the grids use.
namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public partial class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public partial class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    /// <summary>How a grid part draws its text.</summary>
    public partial class AppearanceObject
    {
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }
}

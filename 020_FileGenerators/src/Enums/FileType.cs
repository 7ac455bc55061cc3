/*
 * Defines the output and input formats that providers register under.
 */
namespace FileGenerators.Enums
{
    public enum FileType
    {
        EXCEL = 0,
        CSV = 1
    }
}

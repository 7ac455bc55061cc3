using System.Threading.Tasks;

namespace ColumnFormattings.Interfaces
{
    /// <summary>
    /// Loads the column formatting rules (ColumnFormatting.Formattings) for the signed-in user.
    /// </summary>
    public interface IColumnFormattingHandler
    {
        Task LoadColumnFormattings();
    }
}

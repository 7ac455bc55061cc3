/*
 * Pairs a combo definition with one of its source rows, so the row shows as the text in the
 * combo's DisplayMember column.
 */
namespace WebOrderModel
{
    public class ComboValue
    {
        public MyjalvoTraCombo combo;
        public System.Data.DataRow row;
        public ComboValue(MyjalvoTraCombo combo, System.Data.DataRow row)
        {
            this.combo = combo;
            this.row = row;
        }

        public override string ToString()
        {
            return row[combo.DisplayMember].ToString();
        }
    }
}

/*
 * Holds an operator's ID and name; TombStone stays null unless set.
 */
namespace TaldeFen.Contracts
{
    public class WlOperatorDTO
    {
        public int ID {
            get; set; }

        public string Name {
            get; set; }

        public System.Nullable<System.DateTime> TombStone {
            get; set; }
    }
}

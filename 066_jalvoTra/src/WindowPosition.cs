/*
 * Serializable record of a program window's size and location keyed by program id, plus form type
 * and current record.
 */
namespace jalvoTra
{
    [System.Serializable]
    public class WindowPosition
    {
        public WindowPosition()
        {
        }

        /// <summary>
        /// FormType and CurrentRecord keep their defaults here.
        /// </summary>
        public WindowPosition(int program, System.Drawing.Size Size, System.Drawing.Point Location)
        {
            this.ProgramERPId = program;
            this.Size = Size;
            this.Location = Location;
        }

        public int ProgramERPId { get; set; }

        public System.Drawing.Size Size { get; set; }

        public System.Drawing.Point Location { get; set; }

        public string FormType { get; set; }

        public int CurrentRecord { get; set; }
    }
}

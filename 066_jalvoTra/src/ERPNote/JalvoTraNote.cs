/*
 * Holds one note attached to a record, with creation and last-edit audit fields. Its integer
 * Category selects the list icon and, through BackColor, the editor's background color.
 */
using System;
using System.Drawing;

namespace jalvoTra.ERPNote
{
    public class JalvoTraNote
    {
        public int Id { get; set; }
        public int WLOperatorID { get; set; }
        public int ProgramId { get; set; }
        public int RecordId { get; set; }
        public string Note { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
        public int Category { get; set; }
        /// <summary>
        /// Maps Category 0 through 5 to fixed pastel colors. Any other value keeps the starting
        /// values 255, 255, 204, the same color as category 5. For example, Category 3 gives 202,
        /// 187, 232.
        /// </summary>
        public Color BackColor
        {
            get
            {
                var RedColor = 255;
                var GreenColor = 255;
                var BlueColor = 204;

                //Blue
                if (Category == 0)
                {
                    RedColor = 183;
                    GreenColor = 201;
                    BlueColor = 238;
                }
                // Green
                else if (1 == Category)
                {
                    RedColor = 196;
                    GreenColor = 232;
                    BlueColor = 190;
                }
                else if (2 == Category)
                {
                    RedColor = 249;
                    GreenColor = 204;
                    BlueColor = 167;
                }
                // Purple
                else if (3 == Category)
                {
                    RedColor = 202;
                    GreenColor = 187;
                    BlueColor = 232;
                }
                // Red
                else if (4 == Category)
                {
                    RedColor = 242;
                    GreenColor = 177;
                    BlueColor = 178;
                }
                // Yellow
                else if (5 == Category)
                {
                    RedColor = 255;
                    GreenColor = 255;
                    BlueColor = 204;
                }

                // FromArgb with three components returns a fully opaque color.
                return Color.FromArgb(RedColor, GreenColor, BlueColor);
            }
        }
    }
}

/*
 * Plain data holder that pairs a Windows Forms control with an integer ID, a name, a class name
 * and a string array of parameters, with no behaviour of its own.
 */
using System.Windows.Forms;

namespace jalvoTra
{
    public class Rad3Widget
    {
        public int ID
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string ClassName
        {
            get;
            set;
        }
        public Control Control
        {
            get;
            set;
        }
        public string[] Parameters
        {
            get;
            set;
        }
    }
}

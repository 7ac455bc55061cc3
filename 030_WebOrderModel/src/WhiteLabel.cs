/*
 * A white-label entry with its ID, name and employees.
 */
using System.Collections.Generic;

namespace WebOrderModel
{
    public class WhiteLabel
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public List<EmployeeWL> Employees { get; set; }

        /// <summary>
        /// ID 3 and Name "North" give "[3] North".
        /// </summary>
        public override string ToString()
        {
            return string.Format("[{0}] {1}", ID, Name);
        }
    }
}

using System;
using System.Data;
using System.Linq;
using jalvoTra;

namespace jalvano
{
    /// <summary>
    /// Books a sales appointment with a lead (the caller sets selectedRow, a Leads row): the
    /// appointment dialog, for no order, in the user's company, starting tomorrow at 8:00, with
    /// summary, location and description pre-filled from the lead.
    /// </summary>
    public class frmMakeSaleAppointment : frmMakeAppointment
    {
        public DataRow selectedRow;

        protected override void OnLoad(EventArgs e)
        {
            company = Helper.company.Id;
            coalesceDate = DateTime.Today.AddDays(1).AddHours(8);
            if (selectedRow != null)
            {
                companyname = Field(selectedRow, "Name");
                address = string.Join(" ", new[] { Field(selectedRow, "StreetName"), Field(selectedRow, "PostalCode"), Field(selectedRow, "City") }.Where(s => s.Length > 0));
                description = string.Join(Environment.NewLine, new[] { Field(selectedRow, "ContactPerson"), Field(selectedRow, "Phone"), Field(selectedRow, "Email"), Field(selectedRow, "Comments") }.Where(s => s.Length > 0));
            }
            base.OnLoad(e);
        }

        private static string Field(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? row[column].ToString().Trim() : "";
        }
    }
}

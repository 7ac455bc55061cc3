/*
 * Shows caller-supplied decision rows in a Telerik grid dialog for editing or deleting, and closes
 * with DialogResult true only when IsValid passes. The caller fills Rows and, optionally, the
 * Translation captions before the window loads; Window_Loaded copies the rows into dt, which the
 * grid binds to. On OK, IsValid checks visible cells through JScript.Check, colours the rows it
 * checks and reports one message.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using JavaScriptValidation.Domain;
using static jalvoTra.Helper;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;


namespace VirtualPBXNew.Views
{
    /// <summary>
    /// Interaction logic for frmEditDecisions.xaml
    /// </summary>
    public partial class frmEditDecisions : Window
    {
        /// <summary>
        /// Source rows; at least one is needed, since its table supplies dt's schema.
        /// </summary>
        public List<DataRow> Rows = new List<DataRow>();
        public DataTable dt = null;
        private GridViewRow ClickedRow
        {
            get
            {
                return CtxMenu.GetClickedElement<GridViewRow>();
            }
        }
        /// <summary>
        /// Default English captions, which the caller may replace before the window loads.
        /// </summary>
        public string TranslationName =  "Name";
        public string TranslationValue = "Value";
        public string TranslationContentHolder = "Content Holder";
        public string TranslationComment = "Comment";
        public string TranslationOK = "Ok";
        public string TranslationCancel = "Cancel";

        public frmEditDecisions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CommitEdit pushes any open cell edit into dt so IsValid sees it; a failed check leaves
        /// the dialog open.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            rgrd.CommitEdit();
            if (IsValid())
            {
                this.DialogResult = true;
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void RadGridView_AutoGeneratingColumn(object sender, GridViewAutoGeneratingColumnEventArgs e)
        {
        }
        private void rgrd_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {

        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Only the schema is cloned; ImportRow then copies in each row, and new rows get ID
            // values from 1 upward.
            dt = Rows[0].Table.Clone();

            dt.Columns["ID"].AutoIncrement = true;
            dt.Columns["ID"].AutoIncrementSeed = 1;
            dt.Columns["ID"].AutoIncrementStep = 1;

            btnOk.Content = TranslationOK;
            btnCancel.Content = TranslationCancel;

            foreach (DataRow item in Rows)
            {
                dt.ImportRow(item);
            }
            rgrd.ItemsSource = dt.DefaultView;

            // All columns are hidden, then only Name, Value, ContentHolder and Comment are shown,
            // and so validated.
            foreach (GridViewColumn item in rgrd.Columns)
            {
                item.IsVisible = false;
            }

            rgrd.IsFilteringAllowed = false;

            rgrd.Columns["Name"].IsVisible = true;
            rgrd.Columns["Value"].IsVisible = true;
            rgrd.Columns["ContentHolder"].IsVisible = true;
            rgrd.Columns["Comment"].IsVisible = true;
            



            rgrd.Columns["Name"].Header = TranslationName;
            rgrd.Columns["Value"].Header = TranslationValue;
            rgrd.Columns["ContentHolder"].Header = TranslationContentHolder;
            rgrd.Columns["Comment"].Header = TranslationComment;


            rgrd.NewRowPosition = GridViewNewRowPosition.None;
            rgrd.CanUserDeleteRows = true;


            // Marks the imported rows Unchanged so later edits are tracked against them.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Checks every visible column of every realized grid row after the first found, colouring
        /// failing rows orange-red and the rest white. Each failure overwrites ErrorMessage, so the
        /// single message box shows the last failing cell's message.
        /// </summary>
        private bool IsValid()
        {
            bool ReturnValue = true;

            string ErrorMessage = string.Empty;

            // With virtualization off and a forced layout, the grid creates a GridViewRow for each
            // item so all are checked.
            rgrd.EnableRowVirtualization = false;
            rgrd.UpdateLayout();
            IEnumerable<GridViewRow> gridrows = rgrd.ChildrenOfType<GridViewRow>();

            int countnull = 0;
            foreach (GridViewRow row in gridrows)
            {
                bool IsRowValid = true;

                if (countnull == 0)
                {
                    countnull++;
                    continue;
                }
                DataRow er = ((DataRowView)row.DataContext).Row;

                foreach (GridViewColumn item in rgrd.Columns)
                {
                    if (item.IsVisible == true)
                    {
                        // A DBNull cell gives an empty string here.
                        string value = er[item.UniqueName].ToString();

                        // The check gets the "Decisions" category, the column name, the text value
                        // and the whole row.
                        JScriptFunctionResult validateResult = JScript.Check("Decisions", item.UniqueName, value, er);
                        if (!validateResult.IsValidated)
                        {
                            ReturnValue = false;
                            IsRowValid = false;
                            ErrorMessage = validateResult.ErrorMessage;
                        }
                    }


                }

                if (!IsRowValid)
                {
                    row.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.OrangeRed); ;
                }
                else
                {
                    row.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White); ;
                }

                countnull++;

            }
            if (!ReturnValue)
            {
                MessageBox.Show(ErrorMessage, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return ReturnValue;
        }
        /// <summary>
        /// Hides the menu when the click was not on a row.
        /// </summary>
        private void CtxMenu_Opening(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {

            if (ClickedRow == null)
            {
                CtxMenu.Visibility = Visibility.Hidden;
            }
            else
            {
                CtxMenu.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Removes the selected item, which rgrd_MouseRightButtonDown sets to the right-clicked
        /// row.
        /// </summary>
        private void DeleteRow_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var item = e.OriginalSource as RadMenuItem;


            switch (item.Name)
            {

                case "DeleteRow":
                    rgrd.Items.Remove(rgrd.SelectedItem);
                    break;
            }
        }

        /// <summary>
        /// A right-click on a TextBlock or Border inside a row selects that row.
        /// </summary>
        private void rgrd_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var clickedelement = e.OriginalSource as FrameworkElement;
            if (clickedelement is System.Windows.Controls.TextBlock || clickedelement is System.Windows.Controls.Border)
            {
                GridViewRow row = clickedelement.ParentOfType<GridViewRow>();
                if (row != null)
                {
                    row.IsSelected = true;
                }
            }
        }


    }
}

/*
 * Shows a ribbon group with one call at a time: a label with phone number, company and time, three
 * action buttons, up/down buttons to step through the calls, and a detail button that opens a list
 * of every call. AddCallItem appends to ItemList, makes the new call current and adds a row to the
 * hidden list. NextPreviousButton_Click moves CurrentItem through ItemList. Button_Click turns a
 * press of any ribbon or list-row button into a numbered OnButtonClick event that carries
 * CurrentItem. The constructor must build the elements before CreateListView and the event wiring
 * run, since both use them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.WinControls.UI;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace elbeLix
{
    public class CallInformationBarButtonGroup : RadRibbonBarButtonGroup
    {
        #region Variables

        public delegate void DelegateButtonClick(object sender, ButtonClickEventArgs args);
        public event DelegateButtonClick OnButtonClick;
        RadRibbonBarButtonGroup InformationGroup = null;
        public RadRibbonBarButtonGroup ButtonGroup = null;
        public RadLabelElement Label1 = null;
        public RadButtonElement Button1 = null;
        public RadButtonElement Button2 = null;
        public RadButtonElement Button3 = null;
        RadButtonElement NextButton = null;
        RadButtonElement PreviousButton = null;
        RadSplitButtonElement DetailButton = null;

        RadListView lvOldCalls = null;

        /// <summary>
        /// The call shown in Label1; it stays null until the first AddCallItem, and navigation does
        /// nothing while it is null.
        /// </summary>
        public CallItem CurrentItem;
        public List<CallItem> ItemList = null;

        /// <summary>
        /// Each icon property returns a fixed base64 string that Base64ToImage decodes into the
        /// image for one element in InitializeComponent.
        /// </summary>
        private string PhoneIcon
        {
            get
            {
                return "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAA9ElEQVQ4jb2SL0pEcRSFvzNMEHEJBoMiuAqLouIOXMEEo8U6S5lsMhgcsWkRFJNRDDZRJswoDH4GJzzevPdjLF445dx/5x4u/Gck6QNnVa5bq9kCjpJ0WmYcAtPSkqskAu9J3qqYcQL3rQqSLANDYEdtWnAOrFaJJqkfBYVzubZbF46mAXVji7mm4gPgIsl3lVQ76jbwVFSgjpI8qLtqd8btJXlkEQ+SvAADYAxcq5fApzpI8tx+3W/zbRJLoPYHTSbeqRvqSD0BjtWxugnc1IvnTFTXgB6wkmRfnQJLQE9dT/La8mQAnAIT4KsFE6Bf9OGv8QMnRm36tQRvuwAAAABJRU5ErkJggg==";
            }
        }
        private string CompanyIcon
        {
            get
            {
                return "iVBORw0KGgoAAAANSUhEUgAAAA8AAAAPCAYAAAA71pVKAAAA6UlEQVQokZXSsUoDQRDG8d+ZcIlgJSGNkNYujRLBQksRbawFnyMvYOELpPURbHwFS4tYWdqkMSKGKHZqkT1Z17ucDgx8++38h1l2GspjHUNcBn2H94ra7+jgHDN8RjkLfqcM6uIC8wRKcx7qupChhyus1Y0VxStOssi4rRoriSdsQSMyn9HCPj7wgGNs4Bqn2MEI99CM4B4GQW+GM/SRB72NmwJYieAc7Qqdl/i/4LwGaEf+D7hVAaSNVv8ydl2jpWPXvrn4qjPs4REHFgvzhkOLb8twhJdw18QYdjGxfC3TnATO9J9gkdMvhq9Ck0B618YAAAAASUVORK5CYII=";
            }
        }
        private string TaskIcon
        {
            get
            {
                return "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAABRklEQVQ4jY2TMUjDQBiFP+sh1ElBKip1Dg6Hq5ip3SxkEixOFocOBhzdInR1jZsgFBFBURHd2rh0EEGRTJk6Seng1MGpFIckel7S6IOD49197/6fu5tAUanRmQIuAYukRsArsOU5Zjc2cxp8E8F1YEEbReANOFJThQZvRP7Ac8y+XkKp0XkAyoa0BVAIfLcnUuAsPfXvb5+BF0Aa0j4RUc86/JFG964uRkAbWImsqlB6HsSw55gtHTakXQAeFRjgTESTu7Se/4CbwF4uHfkXXAt8d5QZYEh7LgsG5R2M0Y4Oz66t12M4M8CQ9jIwJHyBAM35inWQXyoeq/tEgvzRPuH17gI9oDWZn7a0itIDDGnPAKvAIXAd+O4QYHGzmtg7roLPwHfLGdX9CugC26VG51xdSDlNABXgXTdrwCnhL8u6le/vrJpfi9thSaoYAMEAAAAASUVORK5CYII=";
            }
        }
        private string AddIcon
        {
            get
            {
                return "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAADC0lEQVQ4jV2RTWgdVRiGn++cc2du7l8aaVqELGpCS20u0dpmk0UN0oUiCEJBN+7EQCmo1J+tKxGKglLFLBTduBDpQsGNIkGxoLVBS7Sk1mhMa2pyc/9n7p2ZM+e4kJa27+pdvM/meYW7MnPitfrs4fsX7hkbnTcFM4kocufXOp14afnXtcULHz2/cvtebpb7Hn21ODc7febwAwdPjo6NKtEa0RpRGkTAefLh0F34+er7v1y+dvqHD54bAuib8IP1qS+OHZt9OiyVxGuDNwZMAQkCVBBgigG7amXZN7FnttnuzpWnjn+6cfFzqwBq1ZEzh6YPHM9FkXnBesi8R9kIZSPyoIAqjeCLRVR5hIeOHHpEBeZNAD352Cv1sFL+cHr6gJhCAYfglSYX4amZcQ6Ol7gca6qlkMgLIoIoRacbHxmZmDunyqXiQqIK6lqjQ2pzUpuTOUeOuqXIiSFHYbQmRjMASmM1tWd3bcEknnlRmuUrG9QqZSrlIgZBi77lOc4caWQZK8AgzVnvZWA0yuh5kzsm08TS78RcWr3KJy89gcj/4FitAsAzExFgEeCNn1r80UhorO/Q2NiaNN1oiC5UMDpETIh1/s5/Aes8Anig0YzYutGl32rTbrUxzsuaUaaui1X+TCo8/NaPiCiUEpZeOIqIcOKz6wSBxltL2u/T295mZ3MTnw3WjFaFpXIY1Eu796Kru4idwecWyQYIgvee7b83sc6hnMUOYrJem7y7TSj5kglGRhez1J5UpqJMdS+hDrHJEBW3QEA82G6LNEnwucVnCbbfIswi14vcou6ufrVVnX7yXl3QR8Px/eRhFaUULkv47tJfnDv/O/9ut8mHMT6JyQc9dP8GLsvf3fr2nY8VwIGp/S/GncFS48oyaauPHTqyxLHyT8LKRo9smJAPY7J+E9dcxyXJ14NMvXyH7Mdfv1hcvd54O0mjZ1Fe4T1u0MVGO+Rxkzxu4bPUiQTveczp9vmz6d1vAVA/9eVMP+ovJL3NeRs197mkj7fpGqhvXJ4vtr8/+9vt+/8ATNR4D2MZPiMAAAAASUVORK5CYII=";
            }
        }

        /// <summary>
        /// Next moves toward the end of ItemList (newer additions) and Previous toward index 0.
        /// With [A, B, C] and C current, Previous gives index 2-1=1, so B, and enables Next;
        /// Previous again reaches A at index 0 and disables itself.
        /// </summary>
        private void NextPreviousButton_Click(object sender, EventArgs e)
        {
            if (CurrentItem == null) return;

            RadButtonElement button = (RadButtonElement)sender;
            int pos = -1;

            if (button.Name == "NextButton")
            {
                // Pressing at the last item only disables the button, so the index never runs past
                // the end.
                if (CurrentItem == ItemList.Last())
                    NextButton.Enabled = false;
                else
                {
                    // IndexOf compares references, as CallItem does not override Equals; if one
                    // instance was added twice, the first position is used.
                    pos = ItemList.IndexOf(CurrentItem);
                    CurrentItem = ItemList[pos + 1];
                    SetLabelText(CurrentItem);
                    PreviousButton.Enabled = true;

                    if (CurrentItem == ItemList.Last())
                        NextButton.Enabled = false;
                }
            }
            else if (button.Name == "PreviousButton")
            {
                if (CurrentItem == ItemList[0])
                    PreviousButton.Enabled = false;
                else
                {
                    pos = ItemList.IndexOf(CurrentItem);
                    CurrentItem = ItemList[pos - 1];
                    SetLabelText(CurrentItem);
                    NextButton.Enabled = true;

                    if (CurrentItem == ItemList.First())
                        PreviousButton.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Maps the pressed element's Name to a number: 1 to 3 for the ribbon buttons, 4 to 6 for
        /// the list cell buttons (named "Cell" plus the column name), and 0 for any other name.
        /// Nothing is raised when there are no subscribers.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            if (OnButtonClick != null)
            {
                int v = 0;
                switch (((RadButtonElement)sender).Name)
                {
                    case "Button1": v = 1; break;
                    case "Button2": v = 2; break;
                    case "Button3": v = 3; break;
                    case "CellButton1": v = 4; break;
                    case "CellButton2": v = 5; break;
                    case "CellButton3": v = 6; break;
                }
                // The args always carry CurrentItem, the call in the label, whichever list row
                // held the pressed cell button.
                OnButtonClick(sender, new ButtonClickEventArgs(v, CurrentItem));
            }
        }

        #endregion


        public CallInformationBarButtonGroup()
        {
            // InitializeComponent must come first: CreateListView adds the list host to
            // DetailButton, and the handlers below attach to buttons it creates.
            InitializeComponent();
            CreateListView();
            ItemList = new List<CallItem>();
            Button1.Click += new EventHandler(Button_Click);
            Button2.Click += new EventHandler(Button_Click);
            Button3.Click += new EventHandler(Button_Click);
            // With the arrow hidden, the dropdown opens only through ActionButton_Click, which
            // sizes the columns first.
            DetailButton.ArrowButton.Visibility = Telerik.WinControls.ElementVisibility.Collapsed;
            DetailButton.ActionButton.Click += new EventHandler(ActionButton_Click);
            NextButton.Click += new EventHandler(NextPreviousButton_Click);
            // Navigation and detail stay disabled until AddCallItem supplies a call.
            NextButton.Enabled = false;
            PreviousButton.Click += new EventHandler(NextPreviousButton_Click);
            PreviousButton.Enabled = false;
            DetailButton.Enabled = false;
        }

        /// <summary>
        /// The newest call becomes current, so Next stays disabled, and Previous is enabled once
        /// there is an earlier call to go back to.
        /// </summary>
        public void AddCallItem(CallItem item)
        {
            ItemList.Add(item);
            CurrentItem = item;
            // The three empty strings fill the button columns; lvOldCalls_CellCreating draws
            // buttons in those cells in place of the values.
            lvOldCalls.Items.Add(new object[] { item.PhoneNumber, item.CallDate, "", "", "" });
            SetLabelText(CurrentItem);
            DetailButton.Enabled = true;

            if (ItemList.Count > 1)
                PreviousButton.Enabled = true;
        }
        /// <summary>
        /// Example: number "123", company "X" and a 9:30 call give "123 - X - 9:30", with the time
        /// in the current culture's short format.
        /// </summary>
        private void SetLabelText(CallItem item)
        {
            Label1.Text = item.PhoneNumber + " - " + item.CompanyName + " - " + item.CallDate.ToShortTimeString();
        }
        /// <summary>
        /// Best-fits every column to its current cells before opening, so rows added since the last
        /// opening are measured too.
        /// </summary>
        private void ActionButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewDetailColumn col in lvOldCalls.Columns)
            {
                col.AutoSizeMode = ListViewBestFitColumnMode.AllCells;
                col.BestFit();
            }
            DetailButton.ShowDropDown();
        }

        #region INIT - Gui

        /// <summary>
        /// Nests a vertical group (label and three action buttons) and a vertical group of three
        /// 16x22 buttons inside this horizontal group; the second group's fixed 17x68 size holds
        /// the three 22-pixel-high buttons (66) stacked.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "asdasd";
            this.Text = "CallInformation";
            this.AutoSize = true;
            this.Orientation = Orientation.Horizontal;

            InformationGroup = new RadRibbonBarButtonGroup();
            InformationGroup.AutoSize = true;
            InformationGroup.Orientation = Orientation.Vertical;

            ButtonGroup = new RadRibbonBarButtonGroup();
            ButtonGroup.AutoSize = false;
            ButtonGroup.Orientation = Orientation.Vertical;

            Label1 = new RadLabelElement();
            Label1.Name = "Label1";
            Label1.AutoSize = true;
            Label1.Image = Base64ToImage(PhoneIcon);
            Label1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            Label1.Text = "Label1";
            Label1.ToolTipText = "Label1";

            Button1 = new RadButtonElement();
            Button1.Name = "Button1";
            Button1.AutoSize = true;
            Button1.ShowBorder = false;
            Button1.Image = Base64ToImage(CompanyIcon);
            Button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            Button1.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            Button1.Text = "Button1";
            Button1.ToolTipText = "Button1";

            Button2 = new RadButtonElement();
            Button2.Name = "Button2";
            Button2.AutoSize = true;
            Button2.ShowBorder = false;
            Button2.Image = Base64ToImage(TaskIcon);
            Button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            Button2.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            Button2.Text = "Button2";
            Button2.ToolTipText = "Button2";

            Button3 = new RadButtonElement();
            Button3.Name = "Button3";
            Button3.AutoSize = true;
            Button3.ShowBorder = false;
            Button3.Image = Base64ToImage(AddIcon);
            Button3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            Button3.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            Button3.Text = "Button3";
            Button3.ToolTipText = "Button3";
            
            NextButton = new RadButtonElement();
            NextButton.Name = "NextButton";
            NextButton.ShowBorder = false;
            NextButton.AutoSize = false;
            NextButton.Size = new Size(16, 22);
            NextButton.BorderThickness = new Padding(1,1,1,1);
            NextButton.Font = new System.Drawing.Font("Segoe UI", 5.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            NextButton.Text = "▲";
            NextButton.ToolTipText = "Next";

            PreviousButton = new RadButtonElement();
            PreviousButton.Name = "PreviousButton";
            PreviousButton.ShowBorder = false;
            PreviousButton.AutoSize = false;
            PreviousButton.BorderThickness = new Padding(1,1,1,1);
            PreviousButton.Size = new Size(16, 22);
            PreviousButton.Font = new System.Drawing.Font("Segoe UI", 5.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            PreviousButton.Text = "▼";
            PreviousButton.ToolTipText = "Previous";

            DetailButton = new RadSplitButtonElement();
            DetailButton.Name = "DetailButton";
            DetailButton.BorderThickness = new Padding(1,1,1,1);
            DetailButton.AutoSize = false;
            DetailButton.Size = new Size(16, 22);
            DetailButton.Text = "≡";
            DetailButton.ToolTipText = "Detail";
            DetailButton.Font = new System.Drawing.Font("Segoe UI", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            DetailButton.TextAlignment = System.Drawing.ContentAlignment.BottomCenter;

            InformationGroup.Items.Add(Label1);
            InformationGroup.Items.Add(Button1);
            InformationGroup.Items.Add(Button2);
            InformationGroup.Items.Add(Button3);
            ButtonGroup.Items.Add(NextButton);
            ButtonGroup.Items.Add(PreviousButton);
            ButtonGroup.Items.Add(DetailButton);
            this.Items.Add(InformationGroup);
            this.Items.Add(ButtonGroup);

            ButtonGroup.Size = new Size(17, 68);
        }
        /// <summary>
        /// Builds a details-view list with columns Number, Date, Button1, Button2 and Button3 and
        /// places it in DetailButton's dropdown through a RadHostItem with a minimum size of
        /// 310x250.
        /// </summary>
        private void CreateListView()
        {
            lvOldCalls = new RadListView();
            ListViewDetailColumn numberCol = new ListViewDetailColumn("Number", "Number");
            ListViewDetailColumn dateCol = new ListViewDetailColumn("Date", "Date");
            ListViewDetailColumn button1 = new ListViewDetailColumn("Button1", "Button1");
            ListViewDetailColumn button2 = new ListViewDetailColumn("Button2", "Button2");
            ListViewDetailColumn button3 = new ListViewDetailColumn("Button3", "Button3");
            lvOldCalls.Columns.AddRange(new ListViewDetailColumn[] { numberCol, dateCol, button1, button2, button3 });
            lvOldCalls.ViewType = ListViewType.DetailsView;
            lvOldCalls.CellCreating += new ListViewCellElementCreatingEventHandler(lvOldCalls_CellCreating);
            lvOldCalls.CreateControl();
            lvOldCalls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvOldCalls.HorizontalScroll.Visible = false;

            RadHostItem radHostItem = new RadHostItem(lvOldCalls);
            radHostItem.MinSize = new Size(310, 250);
            DetailButton.Items.Add(radHostItem);
        }

        #endregion
        
        /// <summary>
        /// Only data cells of the three button columns are replaced; header cells and the Number
        /// and Date cells keep their default element.
        /// </summary>
        private void lvOldCalls_CellCreating(object sender, ListViewCellElementCreatingEventArgs e)
        {
            if (e.CellElement is DetailListViewDataCellElement && (e.CellElement.Data == lvOldCalls.Columns["Button1"] || e.CellElement.Data == lvOldCalls.Columns["Button2"] || e.CellElement.Data == lvOldCalls.Columns["Button3"]))
            {
                ButtonCellElement buttonCell = new ButtonCellElement(((DetailListViewDataCellElement)e.CellElement).RowElement, e.CellElement.Data);
                buttonCell.Button.Text = e.CellElement.Data.HeaderText;
                // The name becomes "CellButton1" to "CellButton3", the names Button_Click maps to
                // 4 to 6.
                buttonCell.Button.Name = "Cell" + e.CellElement.Data.Name;
                buttonCell.Button.Click += new EventHandler(Button_Click);
                e.CellElement = buttonCell;
                e.CellElement.Capture = true;
            }
        }
        /// <summary>
        /// A list cell that adds a RadButtonElement as a child and blanks its own text, so only the
        /// button's caption shows.
        /// </summary>
        private class ButtonCellElement : DetailListViewDataCellElement
        {
            public RadButtonElement Button;


            public ButtonCellElement(DetailListViewVisualItem owner, ListViewDetailColumn column)
                : base(owner, column)
            {
            }
            protected override void CreateChildElements()
            {
                base.CreateChildElements();
                Button = new RadButtonElement();
                this.Children.Add(Button);
            }

            public override void Synchronize()
            {
                base.Synchronize();
                this.Text = "";
            }
        }

        #region Functions
        /// <summary>
        /// Decodes a base64 string to bytes and reads an image from them; Convert.FromBase64String
        /// throws FormatException on input that is not valid base64.
        /// </summary>
        public Image Base64ToImage(string str)
        {
            byte[] imageBytes = Convert.FromBase64String(str);
            Image image;

            using (MemoryStream ms = new MemoryStream(imageBytes))
            {
                // Convert byte[] to Image
                image = Image.FromStream(ms);
            }
            return image;
        }
        #endregion
    }
}

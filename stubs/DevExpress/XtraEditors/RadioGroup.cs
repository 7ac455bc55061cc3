// Stand-in for DevExpress.XtraEditors.RadioGroup (DevExpress WinForms): a panel of System.Windows.Forms
// radio buttons, one per item of Properties.Items.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class RadioGroup : Panel
    {
        private int selectedIndex = -1;

        public RadioGroup()
        {
            Properties = new RepositoryItemRadioGroup(this);
        }

        public RepositoryItemRadioGroup Properties { get; }

        public event EventHandler SelectedIndexChanged;

        /// <summary>Index of the checked item; -1 when none (an index outside the items checks none).</summary>
        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                int index = value >= 0 && value < Properties.Items.Count ? value : -1;
                var buttons = Controls.OfType<RadioButton>().ToList();
                for (int i = 0; i < buttons.Count; i++)
                    buttons[i].Checked = i == index;
                SetIndex(index);
            }
        }

        public object EditValue
        {
            get => selectedIndex >= 0 ? Properties.Items[selectedIndex].Value : null;
            // In this stub, a value that matches no item unchecks every button and reads back as
            // null; DevExpress keeps the given EditValue and sets SelectedIndex to -1.
            set => SelectedIndex = Properties.Items.FindIndex(i => Equals(i.Value, value));
        }

        private void SetIndex(int index)
        {
            if (selectedIndex == index)
                return;
            selectedIndex = index;
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Makes one radio button per item, top to bottom.</summary>
        internal void Rebuild()
        {
            SuspendLayout();
            Controls.Clear();
            int top = 4;
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                var button = new RadioButton { Text = Properties.Items[i].Description ?? Convert.ToString(Properties.Items[i].Value), Left = 6, Top = top, AutoSize = true };
                button.CheckedChanged += (s, e) => { if (button.Checked) SetIndex(index); };
                Controls.Add(button);
                top += button.PreferredSize.Height + 4;
            }
            ResumeLayout(true);
            if (selectedIndex >= Properties.Items.Count)
                SetIndex(-1);
        }
    }

    /// <summary>The settings of a RadioGroup: its items.</summary>
    public class RepositoryItemRadioGroup : ISupportInitialize
    {
        private readonly RadioGroup owner;
        private bool initializing;

        internal RepositoryItemRadioGroup(RadioGroup owner)
        {
            this.owner = owner;
            Items.Changed = () => { if (!initializing) owner.Rebuild(); };
        }

        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();

        public void BeginInit() => initializing = true;

        public void EndInit()
        {
            initializing = false;
            owner.Rebuild();
        }
    }
}

/*
 * Acts as a placeholder window that opens the form named in its Program's ProgramParameter. After
 * the form has loaded, a background task waits until it has been shown. It then goes back to the
 * UI thread to create the named type, hand it the current RadProgram through its Program property,
 * close itself and open the new form. Errors are shown to the user and also close the placeholder.
 */
using System;
using System.Windows.Forms;

namespace jalvoTra
{
    public partial class frmLoadMdiChildByName : mdiChild
    {
        public frmLoadMdiChildByName()
        {
            InitializeComponent();            
        }

        /// <summary>Set once the form has been shown, i.e. its load has finished.</summary>
        private volatile bool IsLoaded;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            IsLoaded = true;
        }

        private void frmLoadMdiChildByName_Load(object sender, EventArgs e)
        {           

            // The task runs outside the Load handler so the placeholder can be shown while it
            // waits.
            var task = new System.Threading.Tasks.Task(() => LoadMdiChild());
            task.Start();


        }
        private void LoadMdiChild()
        {
            // Polls every 100 ms until OnShown sets IsLoaded, so Invoke only runs on a shown form.
            while (!IsLoaded)
            {
                System.Threading.Thread.Sleep(100);
            }

            this.Invoke(new Action(() =>
            {
                try
                {
                var progamPatameters = this.Program.ProgramParameter;

                if (!string.IsNullOrWhiteSpace(progamPatameters))
                {
                    // The text before the first dot is used as the assembly name. With no dot,
                    // IndexOf gives -1 and Substring throws, and the catch below handles it.
                    var at = progamPatameters.Substring(0, progamPatameters.IndexOf('.'));

                    var wowParameterHandle = Activator.CreateInstance(at, progamPatameters);

                    // Create form and Pass RadProgram to the form
                    var formWithParameter = wowParameterHandle.Unwrap();
                    var radP = RadProgram.program;
                    System.Reflection.PropertyInfo prop = formWithParameter.GetType().GetProperty("Program");
                    prop.SetValue(formWithParameter, Convert.ChangeType(radP, prop.PropertyType), null);

                    this.Close();
                    RadMain.Instance.OpenForm(radP, (mdiChild)formWithParameter);
                }
                else
                {
                    var ea = new ArgumentNullException("Cannot open window: " + this.Program.MenuName + " - 'Program parameters' = null!");
                    Helper.ShowException(ea);
                }
                }
                catch (Exception ex)
                {
                    Helper.ShowException(ex);
                    // The form may already have been closed by the success path before the
                    // exception was thrown, so it is only closed if not yet disposed.
                    if (!this.IsDisposed) this.Close();
                }
            }));                       

        }
        
    }
}

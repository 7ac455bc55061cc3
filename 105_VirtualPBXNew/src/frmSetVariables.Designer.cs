using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace VirtualPBXNew
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmSetVariables : Telerik.WinControls.UI.RadForm
    {
        private ApiClients.CompanyServiceAPI.ICompanyAnonymousCallsClient companyAnonymousCallsClient;
        public string content;
        public string value;
        public string name;
        private bool anonymousCalls = false;

        public frmSetVariables()
        {
            InitializeComponent();
            companyAnonymousCallsClient = Autofac.ResolutionExtensions.Resolve<ApiClients.CompanyServiceAPI.ICompanyAnonymousCallsClient>(jalvoTra.IOC.diContainer);
        }
        private async void frmSetVariables_Load(object sender, EventArgs e)
        {
            this.radTxtName.Text = name;
            this.radTxtValue.Text = value;
            this.radTxtContentHolder.Text = content;
            var response = await companyAnonymousCallsClient.GetCompanyAnonymousCalls(jalvoTra.Helper.company.Id);
            if (response.Success)
            {
                if (response.Data != null)
                {
                    anonymousCalls = response.Data.AnonymousInboundCalls;
                }
            }
        }
        private void radBtnSave_Click(object sender, EventArgs e)
        {
            if (anonymousCalls)
            {
                if (this.radTxtValue.Text.Contains("${PAI}"))
                {
                    var pattern = "(\\$\\{FILTER\\(a\\-f,\\$\\{SHA1\\(\\$\\{PAI\\}[a-zA-Z0-9]+\\)\\}\\)\\})";

                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);

                    // MATCH THE REGEX WITH INPUT
                    System.Text.RegularExpressions.Match m = r.Match(this.radTxtValue.Text);
                    if (!m.Success)
                    {
                        this.radLblPattern.Text = "Does not match pattern ${FILTER(a-f,${SHA1(${PAI} Value )})}";
                        return;
                    }
                }
            }
            
            content = this.radTxtContentHolder.Text;
            value = radTxtValue.Text;
            name = radTxtName.Text;
            DialogResult = DialogResult.OK;
        }
        private void radBtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        
    }
}

/*
 * Shows one offer in a form, loads it from the form parameters, and answers the view model's
 * requests for a salesman's company and for sending the offer by e-mail. WPF_LoadCompleted hooks
 * the view model's callbacks, copies company, order, offer and company name from an OpenOfferData
 * parameter, and awaits LoadData before the base load continues. SendOfferEmailEvent fills an ERP
 * e-mail template with salesman and customer details and opens the send-mail form with the offer
 * file attached. Layout text set before the view has loaded is held in layout and applied in
 * OnBootStrapperViewLoaded. OpenOrderEvent messages open the named order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using jalvoTra.Properties;
using Autofac;
using Events;
using OfferSystem.ViewModels;
using OfferSystem.Models;
using jalvoTra.Classes;
using Serilog;
using jalvoTra.Emails;
using WebOrderModel.WCFServiceClasses;
using OfferSystem.Delegates;

namespace jalvoTra;
public class OfferDetailView : WpfForm<OfferDetailViewModel>, ISupportLayoutSerialize, Caliburn.Micro.IHandle<OpenOrderEvent>
{
    /// <summary>
    /// Tells SetLayoutData whether the view exists yet. Until then, layout text is only buffered.
    /// </summary>
    private bool bootStrapperIsReady = false;
    /// <summary>
    /// Layout text that arrived before the view loaded. It is applied and cleared once the view is
    /// ready.
    /// </summary>
    private string layout = null;

    private System.ComponentModel.IContainer components = null;

    public OfferDetailView(Autofac.IContainer container) : base(container)
    {
        
    }

    /// <summary>
    /// The base call waits until LoadData has completed, so the base load sees a view model that
    /// already holds its data.
    /// </summary>
    public override async void WPF_LoadCompleted()
    {
        // The current company is only a default. A Data parameter of type OpenOfferData overrides
        // it below.
        ViewModel.CompanyId = Helper.CurrentCompany;
        ViewModel.ShowLoadedEvent += ShowLoadTime;
        ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
        ViewModel.SendOffer += SendOfferEmailEvent;
        // Hooks the delegate that the view model calls to resolve a salesman's company for an
        // order.
        ViewModel.SalemanCompanyId += ViewModel_SalemanCompanyId;

        if (ViewModel != null && Parameters != null)
        {
            object dataParam;
            // Only the Data entry is read. Its company, order, offer and company name seed the
            // view model before LoadData.
            if (Parameters.TryGetValue(FormParameterNames.Data, out dataParam))
            {
                OpenOfferData data = dataParam as OpenOfferData;
                ViewModel.CompanyId = data.CompanyId;
                ViewModel.OrderId = data.OrderId;
                ViewModel.OfferId = data.OfferId;
                ViewModel.CompanyName = data.CompanyName;
            }
        }

        await ViewModel.LoadData();

        base.WPF_LoadCompleted();
    }

    /// <summary>
    /// Finds the Company of the employee who is the Salesman on the given order. With no row, it
    /// falls back to the logged-in user's company; with several rows, the first one is used. For
    /// example, if order 42's salesman has Company 3, the method returns 3. The nolock hints read
    /// without taking shared locks.
    /// </summary>
    private int ViewModel_SalemanCompanyId(int orderId)
    {
        DataRow? dataRow = null;

        DataTable dt = MDIMain.GetDataTable(@"select Company from Employees with (nolock) where Id in (Select Salesman " +
                    " from orders with (nolock) where Id = @Id )", new object[] { "@Id", orderId });

        if (dt.Rows.Count > 0)
        {
            dataRow = dt.Rows[0];
        }

        if (dataRow == null)
        {
            return Helper.loginResult.UserLogin.Company;
        }
        return Helper.GetInt(dataRow, "Company");
    }

    protected override void OnBootStrapperViewLoaded()
    {
        base.OnBootStrapperViewLoaded();
        EventSender.Subscribe(this);
        OnThemeChanged();
                        
        // Set before the buffered layout is replayed. SetLayoutData checks this flag and would
        // otherwise store the text again.
        bootStrapperIsReady = true;
        if (!string.IsNullOrWhiteSpace(layout))
        {
            SetLayoutData(layout);
            layout = null;
        }
        OnThemeChanged();
                
        // Reruns any search text already in the box. Null or whitespace text is skipped.
        string text = RadProgram.Search;
        if (!string.IsNullOrWhiteSpace(text))
        {
            RadProgram.Search = text;
            OnRefreshBySearchBox(text);
        }
    }

    /// <summary>
    /// Returns the view model's layout stream as text, or an empty string when the view model or
    /// the stream is missing.
    /// </summary>
    public string GetLayoutData()
    {
        string layoutSettings = "";

        if(ViewModel != null)
        {
            Stream stream = ViewModel.GetLayout();

            if(stream != null )
            {
                StreamReader sr = new StreamReader(stream);
                layoutSettings = sr.ReadToEnd();
            }
        }
                                                
        return layoutSettings;
    }

    /// <summary>
    /// Before the view is ready, only the latest text is kept. After that, non-blank text is handed
    /// to the view model as a UTF-8 memory stream.
    /// </summary>
    public void SetLayoutData(string layoutData)
    {
        if (!bootStrapperIsReady)
        {
            layout = layoutData;
        }
        else
        {
            if(ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutData);
                MemoryStream memoryStream = new MemoryStream(byteArray);

                ViewModel.SetLayout(memoryStream);
            }            
        }
    }

    /// <summary>
    /// Tracks a single offer: true when the view model or offer is missing or the offer's
    /// ObjectState is not Unchanged. The setter ignores assignments.
    /// </summary>
    public override bool HasChanges
    {
        get { return ViewModel == null || ViewModel.Offer == null || ViewModel.Offer.ObjectState != WpfControls.Layout.ObjectState.Unchanged; }
        set { }
    }

    private void ViewModel_CloseProgramEvent()
    {
        Close();
    }

    /// <summary>
    /// Opens the order given in the message through the main window's form handler. The message is
    /// not filtered here.
    /// </summary>
    void Caliburn.Micro.IHandle<OpenOrderEvent>.Handle(OpenOrderEvent message)
    {
        RadMain.OpenFormHandler.OpenOrder(message.OrderId);
    }

    /// <summary>
    /// Delegates straight to the view model. The following two methods do the same.
    /// </summary>
    internal void DownloadPDF()
    {
        ViewModel.DownloadPDF();
    }

    internal void AddDefaultTemplates()
    {
        ViewModel.AddDefaultTemplates();
    }

    public void SendOffer()
    {
        ViewModel.SendOfferEmail();
    }

    /// <summary>
    /// Fills the ERP offer template's From, To, Subject, Body and Bcc fields with salesman and
    /// customer values. Then it opens the send-mail form with the offer file attached and returns
    /// that form's result to the view model.
    /// </summary>
    public bool SendOfferEmailEvent(OfferEmailData data)
    {        
        DataRow? dataRow = Helper.GetErpDocument(EnumERPDocument.Offer_ixmeren);

        // From and To are lower-cased, and so are the addresses later substituted into To.
        // Subject, body and Bcc keep their case.
        string mailFrom = Helper.GetText(dataRow, "EmailFrom").ToLower();
        string mailTo = Helper.GetText(dataRow, "EmailTo").ToLower();
        string mailSubject = Helper.GetText(dataRow, "EmailSubject");
        string mailBody = Helper.GetText(dataRow, "EmailBody");
        string mailBcc = Helper.GetText(dataRow, "EmailBcc");

        string salesPersonCompanyName = data.SalemanCompany.Name;
        string salesPersonName = data.Saleman.Name;
        string salesPersonTitle = data.Saleman.JobTitle;
        string salesPersonPhone = data.Saleman.Phone;
        string salesPersonEmail = data.Saleman.EmailAddress;

        // The salesman's and customer's addresses fill the two To tags.
        mailTo = StringExtentions.ReplaceTagsToContent(mailTo, "<%SalesPersonEmail%>", salesPersonEmail.ToLower());
        mailTo = StringExtentions.ReplaceTagsToContent(mailTo, "<%CompanyEmail%>", data.Customer.Email.ToLower());

        // The subject takes the customer name and the salesman's company. The body takes the
        // contact person and the salesman's company, name, phone and e-mail.
        mailSubject = StringExtentions.ReplaceTagsToContent(mailSubject, "<%CompanyName%>", data.Customer.Name);
        mailSubject = StringExtentions.ReplaceTagsToContent(mailSubject, "<%SalesPersonCompany%>", salesPersonCompanyName);

        mailBody = StringExtentions.ReplaceTagsToContent(mailBody, "<%ContactPerson%>", data.Customer.ContactPerson);
        mailBody = StringExtentions.ReplaceTagsToContent(mailBody, "<%SalesPersonCompany%>", salesPersonCompanyName);
        mailBody = StringExtentions.ReplaceTagsToContent(mailBody, "<%SalesPersonName%>", salesPersonName);
        mailBody = StringExtentions.ReplaceTagsToContent(mailBody, "<%SalesPersonPhone%>", salesPersonPhone);
        mailBody = StringExtentions.ReplaceTagsToContent(mailBody, "<%SalesPersonEmail%>", salesPersonEmail.ToLower());

        // A StandardSignature tag is removed from the body, and GetEmailWithSignature then
        // rebuilds the body with the default signature built from the salesman's details.
        if (StringExtentions.ContainsTag(mailBody, "<%StandardSignature%>"))
        {
            mailBody = StringExtentions.ReplaceTagsToContent(mailBody, "<%StandardSignature%>", "");
            mailBody = Helper.GetEmailWithSignature(SignatureType.Default, 0, mailBody, data.Customer.Id, salesPersonName, salesPersonTitle, salesPersonPhone, salesPersonEmail);
        }

        // The signature flags are false because a signature enters the body only through the tag
        // handling above. The single attachment is the offer file at data.FilePath.
        PrintJobParameters printJobParameters = new PrintJobParameters()
        {
            Title = data.Title,
            PrintJob = 1,
            ProgramName = "Send Offer",
            FileType = EnumPrintFileType.pdf,
            From = mailFrom,
            To = mailTo,
            Subject = mailSubject,
            Body = mailBody,
            BCC = mailBcc,
            AttachmentFilePaths = new List<string>() { data.FilePath },
            Company = data.Customer.Id,
            SignaturType = SignatureType.Default,
            RowLogin = null,
            addSignatureToBody = false,
            addSignatureToHtmlBody = false
        };

        return Helper.ShowSendMailForm(printJobParameters);
    }

    protected override void Dispose(bool disposing)
    {
        // The designer container is disposed only on explicit disposal, and the base dispose
        // follows in every case.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(800, 450);
        Text = "OfferDetailView";
    }
}

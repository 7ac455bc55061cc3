/*
 * Hosts the event management view model in a form: it sets the company and filters, loads data
 * asynchronously and applies any layout text that arrived before loading finished. It has the same
 * layout buffering as the other list forms, including the bootStrapperIsReady flag and the stored
 * layout string. Saves publish a SaveEvent without a view model type. Every SaveDoneEvent received
 * clears HasChanges, then either closes the form or resets the ribbon; the source of the event is
 * not checked.
 */
using Autofac;
using Caliburn.Micro;
using EventManagement.Presentations;
using EventManagement.ViewModels;
using jalvoTra.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Events;
using WpfControls;

namespace jalvoTra
{
  /// <purpose>
  /// Visa event hantering 
  /// </purpose>
  public class EventManagementForm : WpfForm<EventManagementViewModel>,
      IHandle<SaveDoneEvent>
  {
    private bool bootStrapperIsReady = false;
    private string layout = null;
    #region Component Designer generated code
    private System.ComponentModel.IContainer components = null;
    #endregion

    public EventManagementForm(Autofac.IContainer container)
      : base(container)
    {
    }

    protected override async void OnBootStrapperViewLoaded()
    {
      base.OnBootStrapperViewLoaded();

      // Subscription is skipped when there is no event sender, in which case SaveDoneEvent is
      // never delivered.
      if (this.EventSender != null)
      {
        this.EventSender.Subscribe(this);
      }


      if (this.ViewModel != null)
      {
        ViewModel.CompanyId = Helper.CurrentCompany;

        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> filter = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
        ViewModel.Filters = filter;

        // Because the method is async void, this await returns control to the caller; the rest of
        // the method runs after loading completes.
        await this.ViewModel.LoadData();
      }


      OnThemeChanged(); // refresh the theme to get correct colors on tabcontrols after setting item data

      // Set before the replay so SetLayoutData passes the stored text to the view model instead of
      // storing it again.
      this.bootStrapperIsReady = true;
      if (!string.IsNullOrWhiteSpace(this.layout))
      {
        this.SetLayoutData(this.layout);
        this.layout = null;
      }

      OnThemeChanged(); // refresh the theme to get correct colors on tabcontrols after setting item data

      string searchText = this.RadProgram.Search;

      // Data is loaded again after the layout is applied and before the saved search text is
      // re-applied.
      await this.ViewModel.LoadData();

      if (!string.IsNullOrWhiteSpace(searchText))
      {
        this.RadProgram.Search = searchText;
        this.OnRefreshBySearchBox(searchText);
      }
    }

    public string GetLayoutData()
    {
      var result = "";

      if (ViewModel != null)
      {
        var layoutStream = ViewModel.GetLayout();

        if (layoutStream != null)
        {
          var sr = new System.IO.StreamReader(layoutStream);
          result = sr.ReadToEnd();
        }
      }

      return result;
    }

    public void SetLayoutData(string layoutData)
    {
      if (!this.bootStrapperIsReady)
      {
        this.layout = layoutData;
      }
      else if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
      {
        var byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
        var stream = new System.IO.MemoryStream(byteArray);
        ViewModel.SetLayout(stream);
      }
    }

    void IHandle<SaveDoneEvent>.Handle(SaveDoneEvent e)
    {
      this.HasChanges = false;

      // A missing SaveEvent is treated the same as a request to close on success.
      if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
      {
        this.Close();
      }
      else if (this.RadProgram.ribclass != null)
      {
        RadProgram.ribclass.OnOpenForm();
      }
    }

    public override bool OnSave()
    {
      PublishEvent(new SaveEvent(false));
      return false;
    }

    public override bool OnSave(bool AllowRefresh)
    {
      // OnSave(true) publishes SaveEvent(false), and OnSave(false) publishes SaveEvent(true); both
      // overloads return false.
      PublishEvent(new SaveEvent(!AllowRefresh));
      return false;
    }

    #region Component Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 450);
      this.Text = "EventManagementForm";
    }

    #endregion
  }
}

/*
 * Hosts a company configuration view model in a WinForms form. After the hosted view loads, the
 * form subscribes to the event sender, gives the view model the current company id and hooks its
 * load-time and close events. It then awaits the data load and translates the view. Layout text
 * that arrives before loading has finished is held in a field and applied once the form is ready.
 * Layout passes to and from the view model as UTF-8 text streams, and HasChanges is derived from
 * the configuration's object state.
 */
using Autofac;
using Caliburn.Micro;
using Communicator.Services.DTO;
using CustomerContracts.ViewModels;
using WpfControls.Layout;
using Mobiles.Contracts.DTOs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using TaldeFen.Enums;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Export;
using Telerik.WinControls.Localization;
using Telerik.WinControls.Primitives;
using System.Timers;
using WpfControls;
namespace jalvoTra
{
  public class CompanyContractConfigurationView : WpfForm<CompanyConfigurationViewModel>
  {
    public CompanyContractConfigurationView(Autofac.IContainer container)
            : base(container)
    { }

    /// <summary>
    /// Stays false until data loading in OnBootStrapperViewLoaded has completed; SetLayoutData
    /// checks it to choose between applying layout and holding it.
    /// </summary>
    private bool bootStrapperIsReady = false;
    /// <summary>
    /// Layout text received before the form was ready; it is replayed once loading completes and
    /// then cleared.
    /// </summary>
    private string layout = null;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Being async void, this returns to its caller at the LoadData await, so setting the ready
    /// flag, applying the held layout and refreshing the search all happen only after the data has
    /// loaded.
    /// </summary>
    protected override async void OnBootStrapperViewLoaded()
    {
      base.OnBootStrapperViewLoaded();

      EventSender.Subscribe(this);

      if (ViewModel != null)
      {
        ViewModel.CompanyId = Helper.CurrentCompany;
        ViewModel.ShowLoadedEvent += ShowLoadTime;
        ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
        await ViewModel.LoadData();

        ViewModel.Translate();
      }

      OnThemeChanged();
      bootStrapperIsReady = true;
      if (!string.IsNullOrWhiteSpace(layout))
      {
        // The ready flag is already set, so this call takes the apply branch instead of storing
        // the text again.
        SetLayoutData(layout);
        layout = null;
      }

      OnThemeChanged();

      // A search text already present in the program's search box is written back and used to
      // refresh, so the view opens filtered by it.
      var searchText = RadProgram.Search;
      if (!string.IsNullOrWhiteSpace(searchText))
      {
        RadProgram.Search = searchText;
        OnRefreshBySearchBox(searchText);
      }
    }

    #region Serialize
    /// <summary>
    /// Reads the view model's layout stream to its end as text, giving an empty string when there
    /// is no view model or no layout stream.
    /// </summary>
    public string GetLayoutData()
    {
      var serializerData = "";
      if (ViewModel != null)
      {
        var layout = ViewModel.GetLayout();
        if (layout != null)
        {
          var sr = new StreamReader(layout);
          serializerData = sr.ReadToEnd();
        }
      }

      return serializerData;
    }

    /// <summary>
    /// Before loading completes, the text is only stored, and a later call replaces it; afterwards,
    /// null or whitespace text is ignored and any other text reaches the view model as a UTF-8
    /// memory stream.
    /// </summary>
    public void SetLayoutData(string layoutData)
    {
      if (!bootStrapperIsReady)
      {
        layout = layoutData;
        return;
      }

      if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
      {
        var byteArray = Encoding.UTF8.GetBytes(layoutData);
        var stream = new MemoryStream(byteArray);

        ViewModel.SetLayout(stream);
      }
    }
    #endregion Serialize

    public override bool HasChanges 
    { 
      get
      {
        if (ViewModel == null)
          return false;

        // Any object state other than Unchanged counts as a change; the setter discards assigned
        // values.
        return ViewModel.Configuration.ObjectState != ObjectState.Unchanged;
      }
      set
      {

      }
    }

    /// <summary>
    /// Raised by the view model to ask for the form to close.
    /// </summary>
    private void ViewModel_CloseProgramEvent()
    {
      this.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 450);
      this.Text = "CompanyContractConfigurationView";
    }
  }
}

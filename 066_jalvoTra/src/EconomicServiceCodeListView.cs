using Autofac;
using Caliburn.Micro;
using CustomerContracts.ViewModels;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Events;
using WpfControls;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace jalvoTra
{
  /// <purpose>
  /// Viser Ekonomiska Tjänstekoder 
  /// </purpose>
  public class EconomicServiceCodeListView : WpfForm<EconomicServiceCodeListViewModel>, ISupportLayoutSerialize
  {
    private bool bootStrapperIsReady = false;
    private string layout = null;

    #region Component Designer generated code
    private System.ComponentModel.IContainer components = null;
    #endregion

    public EconomicServiceCodeListView(Autofac.IContainer container)
      : base(container)
    {
    }

    /// <summary>
    /// Load order: subscribe, apply any layout stored before loading, refresh data, then reapply a
    /// pending search on top of the loaded rows.
    /// </summary>
    protected override void OnBootStrapperViewLoaded()
    {
      base.OnBootStrapperViewLoaded();

      // Registrera i händelsehanteraren
      EventSender.Subscribe(this);

      OnThemeChanged(); // refresh the theme to get correct colors on tabcontrols after setting item data

      // Set before replaying the stored layout, otherwise SetLayoutData would store it again
      // instead of applying it.
      this.bootStrapperIsReady = true;
      if (!string.IsNullOrWhiteSpace(this.layout))
      {
        SetLayoutData(this.layout);
        this.layout = null;
      }

      OnThemeChanged(); // refresh the theme to get correct colors on tabcontrols after setting item data


      string searchText = this.RadProgram.Search;

      // Data is loaded before the search is reapplied so the search filters the refreshed rows
      // rather than being replaced by them.
      this.OnRefresh();
      this.ViewModel.ViewLoaded();

      if (!string.IsNullOrWhiteSpace(searchText))
      {
        this.RadProgram.Search = searchText;
        this.OnRefreshBySearchBox(searchText);
      }
    }

    public string GetLayoutData()
    {
      string result = "";
      if (this.ViewModel != null)
      {
        System.IO.Stream layoutStream = ViewModel.GetLayout();
        if (layoutStream != null)
        {
          System.IO.StreamReader sr = new System.IO.StreamReader(layoutStream);
          result = sr.ReadToEnd();
        }
      }
      return result;
    }

    /// <summary>
    /// Layout received before the bootstrapper view loads is stored and applied once loading
    /// finishes; blank layout data is ignored afterwards.
    /// </summary>
    public void SetLayoutData(string layoutData)
    {
      if (!this.bootStrapperIsReady)
      {
        this.layout = layoutData;
      }
      else if (this.ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
      {
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
        System.IO.MemoryStream stream = new System.IO.MemoryStream(byteArray);
        this.ViewModel.SetLayout(stream);
      }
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
      this.Text = "EconomicServiceCodeListView";
    }

    #endregion
  }
}

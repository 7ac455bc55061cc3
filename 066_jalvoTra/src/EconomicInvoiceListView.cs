/*
 * Invoice list form for a view model that takes filters and serialized layout. On load, it
 * subscribes to the event sender and passes the form's filters as identity-to-values pairs. It
 * then applies layout text held from before loading and replays the search box text. Layout moves
 * between the form and the view model as UTF-8 text streams.
 */
using Autofac;
using Caliburn.Micro;
using Events;
using EconomicWPF.ViewModels;
using Mobiles.Contracts;
using Mobiles.Contracts.DTOs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.WinControls.UI;

namespace jalvoTra
{
  public class EconomicInvoiceListView : WpfForm<EconomicInvoiceListViewModel>, ISupportLayoutSerialize
  {
    public EconomicInvoiceListView(Autofac.IContainer container)
            : base(container)
    { }

    /// <summary>
    /// Stays false until OnBootStrapperViewLoaded runs; SetLayoutData checks it to choose between
    /// applying layout and holding it.
    /// </summary>
    private bool bootStrapperIsReady = false;
    private string layout = null;
    private System.ComponentModel.IContainer components = null;

    protected override void OnBootStrapperViewLoaded()
    {
      base.OnBootStrapperViewLoaded();

      EventSender.Subscribe(this);

      if (ViewModel != null)
      {
        // ToDictionary throws ArgumentException if two filters share the same Identity.
        ViewModel.Filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
      }

      OnThemeChanged();
      bootStrapperIsReady = true;
      if (!string.IsNullOrWhiteSpace(layout))
      {
        // The ready flag is already set, so this call applies the held layout instead of storing
        // it again.
        SetLayoutData(layout);
        layout = null;
      }

      OnThemeChanged();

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
    /// Before loading, only the latest text is stored; afterwards, null or whitespace text is
    /// ignored and any other text reaches the view model as a UTF-8 memory stream.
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
      this.Text = "EconomicInvoiceListView";
    }
  }
}

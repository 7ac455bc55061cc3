/*
 * Contract list form that forwards list actions to its view model and the main window's form
 * handler. On load, it subscribes to the event sender and passes the form's filters to the view
 * model as identity-to-values pairs. It then applies any held layout, runs OnCompanyChanged and
 * replays the search text. Order events and redeemed contracts open orders through the form
 * handler, while extension and closed dates are set by the view model.
 */
using Autofac;
using Caliburn.Micro;
using elbeLix;
using CommonDTO;
using AutoMapper;
using System.Windows.Forms;
using WpfControls.Layout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Telerik.WinControls.UI;
using CustomerContracts.ViewModels;
using WpfControls;
using Events;
using System.IO;

namespace jalvoTra
{
  public class ContractListView : WpfForm<ContractListViewModel>, IHandle<OpenOrderEvent>
  {
    public ContractListView(Autofac.IContainer container)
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
        SetLayoutData(layout);
        layout = null;
      }

      OnThemeChanged();

      // The search text is captured before OnCompanyChanged runs and then written back and used to
      // refresh.
      var searchText = RadProgram.Search;

      OnCompanyChanged();

      if (!string.IsNullOrWhiteSpace(searchText))                                           
      {
        RadProgram.Search = searchText;
        OnRefreshBySearchBox(searchText);
      }
    }
                               
    #region Serialize
    /// <summary>
    /// Before loading, the text is only stored and replayed later; afterwards, null or whitespace
    /// text is ignored and any other text reaches the view model as a UTF-8 memory stream.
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

    void IHandle<OpenOrderEvent>.Handle(OpenOrderEvent message)
    {
      // Opens the order with the event's id through the main window's form handler.
      RadMain.OpenFormHandler.OpenOrder(message.OrderId);
    }

    /// <summary>
    /// Both date methods await the view model directly, so ViewModel must exist.
    /// </summary>
    public async Task SetExtensionDate()
    {
      await ViewModel.SetExtensionDate();
    }

    public async Task SetClosedDate()
    {
      await ViewModel.SetClosedDate();
    }

    /// <summary>
    /// The redeemed contract ids are handed to OpenNewOrder as given.
    /// </summary>
    public void RedeemContracts(List<int> redeemedContracts)
    {
      RadMain.OpenFormHandler.OpenNewOrder(redeemedContracts);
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
    }
  }
}

using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Autofac;
using VelroRa.ViewModels;
using WpfControls;

namespace jalvoTra
{
  public partial class VelroRaWhitelabelResellerDetailView : 
    WpfForm<WhitelabelResellerDetailViewModel>
  {
    /// <summary>
    /// Stays false until OnBootStrapperViewLoaded runs, so SetLayoutData calls made before then are
    /// held back and replayed.
    /// </summary>
    private bool bootStrapperIsReady = false;
    /// <summary>
    /// Layout text held back until the view is ready; cleared once applied so it is never applied
    /// twice.
    /// </summary>
    private string layout = null;

    public VelroRaWhitelabelResellerDetailView(Autofac.IContainer container) : base(container)
    {
    }

    /// <summary>
    /// Override RegisterView on WPF ViewModel with handling
    /// for things to do after the BootStrapper have loaded the WPF View
    /// Example calling EventReceiver, applying theme etc.
    /// </summary>
    protected override void OnBootStrapperViewLoaded()
    {
      base.OnBootStrapperViewLoaded();

      // Subscribe on event
      EventSender?.Subscribe(this);

      if (ViewModel != null)
      {
        ViewModel.CompanyId = Helper.CurrentCompany;
        // The view model can close this form and report load time through these events.
        ViewModel.ShowLoadedEvent += ShowLoadTime;
        ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
        ViewModel.Translate();
      }

      // Apply theme when load is done
      OnThemeChanged();

      // We are now ready to assign any layout if there is any
      bootStrapperIsReady = true;
      // Applies any layout that SetLayoutData stored before the view was ready.
      if (!string.IsNullOrWhiteSpace(layout))
      {
        // Set layoutdata
        SetLayoutData(layout);
        layout = null;
      }

      // Apply theme when load is done
      OnThemeChanged();

      // Search on if any search criteria exist on RadProgram
      var search = RadProgram.Search;
      if (!string.IsNullOrWhiteSpace(search))
      {
        RadProgram.Search = search;
        OnRefreshBySearchBox(search);
      }
    }

    /// <summary>
    /// Returns the view model layout as text, or an empty string when there is no view model or no
    /// layout stream.
    /// </summary>
    public string GetLayoutData()
    {
      string layout = "";
      if (ViewModel != null)
      {
        Stream LayoutSource = ViewModel.GetLayout();
        if (LayoutSource != null)
        {
          StreamReader reader = new StreamReader(LayoutSource);
          layout = reader.ReadToEnd();
        }
      }

      return layout;
    }

    public void SetLayoutData(string layoutData)
    {
      // Before the view is ready the layout is only stored, including empty or whitespace text.
      if (!bootStrapperIsReady)
        layout = layoutData;
      else if (ViewModel != null && !string.IsNullOrWhiteSpace(layoutData))
      {
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
        var reader = new MemoryStream(byteArray);
        ViewModel.SetLayout(reader);
      }
    }

    /// <summary>
    /// You can override this to check if you have changed any data on your listview
    /// without this the save button would be enabled allways
    /// Also remember to make use of the OnAcceptChanges inside the WPF part when you save some data
    /// to reset the listview so this is not acting as "has changes"
    /// </summary>
    public override bool HasChanges
    {
      // Changes come only from the state of the single reseller, so it must not be null once a
      // view model exists.
      get => ViewModel != null ? ViewModel.WhitelabelReseller.ObjectState != WpfControls.Layout.ObjectState.Unchanged : false;
      // Assignments are ignored; the value is always computed from the reseller.
      set { }
    }

    private void ViewModel_CloseProgramEvent()
    {
      Close();
    }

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
  }
}

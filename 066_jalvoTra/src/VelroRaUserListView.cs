namespace jalvoTra
{
  using System;
  using System.ComponentModel;
  using System.IO;
  using System.Linq;
  using System.Windows.Forms;
  using Autofac;
  using Caliburn.Micro;
  using VelroRa.ViewModels;
  using VelroRa.Presentations;

  public partial class VelroRaUserListView : 
    WpfForm<UserListViewModel>,
    IHandle<Events.SaveDoneEvent>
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

    public VelroRaUserListView(Autofac.IContainer container) : base(container)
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
      if (EventSender != null)
        EventSender.Subscribe(this);

      if (ViewModel != null)
      {
        // Copies the host filters into the view model keyed by Identity; duplicate Identity values
        // make ToDictionary throw.
        ViewModel.Filters = Filter.ToDictionary(x => x.Identity, x => x.StringValues);
        ViewModel.CompanyId = Helper.CurrentCompany;
      }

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
        // Reassigns the current search text before the search runs for it.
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
        // Layout text is passed to the view model as a UTF-8 stream, the same text GetLayoutData
        // reads back.
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(layoutData);
        var reader = new MemoryStream(byteArray);
        ViewModel.SetLayout(reader);
      }
    }

    void IHandle<Events.SaveDoneEvent>.Handle(Events.SaveDoneEvent e)
    {
      // Marks the form clean before it closes, so closing does not ask about unsaved changes.
      HasChanges = false;
      // A missing SaveEvent is treated like close-on-success.
      if (e.SaveEvent == null || e.SaveEvent.CloseOnSucces)
        Close();
      else if (RadProgram.ribclass != null)
        RadProgram.ribclass.OnOpenForm();
    }

    /// <summary>
    /// You can override this to check if you have changed any data on your listview
    /// without this the save button would be enabled allways
    /// Also remember to make use of the OnAcceptChanges inside the WPF part when you save some data
    /// to reset the listview so this is not acting as "has changes"
    /// </summary>
    public override bool HasChanges 
    { 
      get
      {
        // The form has changes when any user is not in the Unchanged state.
        return ViewModel != null && ViewModel.Users.Any(x => x.ObjectState != WpfControls.Layout.ObjectState.Unchanged);
      }
      set => base.HasChanges = value; 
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

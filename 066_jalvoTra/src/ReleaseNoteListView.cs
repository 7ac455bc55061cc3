using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using ReleaseNotesWPF.Presentations;
using ReleaseNotesWPF.ViewModels;

namespace jalvoTra
{
  public partial class ReleaseNoteListView : 
    WpfForm<ReleaseNoteListViewModel>, 
    ISupportLayoutSerialize,
    IHandle<Events.SelectionChangedEvent>,
    IHandle<Events.LanguageChanged>,
    IHandle<Events.OpenPageEvent>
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

    public ReleaseNoteListView(Autofac.IContainer container) : base(container)
    {
    }

    /// <summary>
    /// Override RegisterView on WPF ViewModel with handling
    /// for things to do after the BootStrapper have loaded the WPF View
    /// Example calling EventReceiver, applying theme etc.
    /// </summary>
    protected override void OnBootStrapperViewLoaded()
    {
      // EventSender is used without a null check here, unlike some sibling forms.
      base.OnBootStrapperViewLoaded();

      // Subscribe on event
      EventSender.Subscribe(this);

      if (ViewModel != null)
      {
        ViewModel.CompanyId = Helper.CurrentCompany;
        ViewModel.ShowLoadedEvent += ShowLoadTime;
        ViewModel.CloseProgramEvent += ViewModel_CloseProgramEvent;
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
      // The list has changes when any release note is not in the Unchanged state.
      get => ViewModel != null ? ViewModel.ReleaseNotes.Any(m => m.ObjectState != WpfControls.Layout.ObjectState.Unchanged) : false; 
      // Assignments are ignored; the value is always computed from the release notes.
      set { }
    }

    void IHandle<Events.LanguageChanged>.Handle(Events.LanguageChanged message)
    {
      Translate();
    }

    void IHandle<Events.SelectionChangedEvent>.Handle(Events.SelectionChangedEvent message)
    {
    }

    private void ViewModel_CloseProgramEvent()
    {
      Close();
    }

    /// <summary>
    /// Opens a release note detail form for the selected note; events for other view model types or
    /// other selections are ignored.
    /// </summary>
    void IHandle<Events.OpenPageEvent>.Handle(Events.OpenPageEvent message)
    {
      if (message.ViewModelType != typeof(ReleaseNoteViewModel))
        return;

      ReleaseNote releaseNote = message.Selected as ReleaseNote;
      if (releaseNote == null)
        return;

      Dictionary<string, object> parameters = new Dictionary<string, object>();
      // The detail form reads the note from this key in its Parameters.
      parameters.Add(FormParameterNames.Data, releaseNote);
      RadMain.Instance.OpenWpfForm(typeof(ReleaseNoteViewModel), parameters);
    }

    public virtual void Translate()
    {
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

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Autofac;
using Caliburn.Micro;
using ReleaseNotesWPF.Presentations;
using ReleaseNotesWPF.ViewModels;

namespace jalvoTra
{
  public partial class ReleaseNoteView : 
    WpfForm<ReleaseNoteViewModel>, 
    ISupportLayoutSerialize,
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

    public ReleaseNoteView(Autofac.IContainer container) : base(container)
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
      EventSender.Subscribe(this);

      if (ViewModel != null)
      {
        // Takes the employee from the login result, so a user must be logged in before this form
        // loads.
        ViewModel.EmployeeId = Helper.loginResult.UserLogin.ID;
        ViewModel.EmployeeCompany = Helper.loginResult.UserLogin.Company;
        ViewModel.CompanyId = Helper.CurrentCompany;
        ViewModel.CloseProgramEvent += ViewModel_CLoseProgramEvent;
        ViewModel.ChangeProgramTextEvent += ViewModel_ChangeProgramTextEvent;
        ViewModel.ShowLoadedEvent += ShowLoadTime;
      }

      // Parameters come from the opener, such as the list form, holding the chosen release note
      // under the Data key.
      if (ViewModel != null && Parameters != null)
      {
        object data;
        if (Parameters.TryGetValue(FormParameterNames.Data, out data))
        {
          // If the Data value is not a ReleaseNote this becomes null and the next line throws.
          ReleaseNote releaseNote = data as ReleaseNote;
          ViewModel.SoftwareId = releaseNote.SoftwareId;
          ViewModel.ReleaseNoteId = releaseNote.Id;
        }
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

      // Called without a null check, so this form needs a view model by this point.
      ViewModel.Translate();

      // Refreshes last, after the note ids, layout and search have been set.
      OnRefresh();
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
    /// Opens another release note form for the selected note; other view model types and selections
    /// are ignored.
    /// </summary>
    void IHandle<Events.OpenPageEvent>.Handle(Events.OpenPageEvent message)
    {
      if (message.ViewModelType != typeof(ReleaseNoteViewModel))
        return;

      ReleaseNote releaseNote = message.Selected as ReleaseNote;
      if (releaseNote == null)
        return;

      Dictionary<string, object> parameters = new Dictionary<string, object>();
      parameters.Add(FormParameterNames.Data, releaseNote);
      RadMain.Instance.OpenWpfForm(typeof(ReleaseNoteViewModel), parameters);
    }

    private void ViewModel_CLoseProgramEvent()
    {
      Close();
    }

    private void ViewModel_AddFileAttachmentEvent(int fileId, string filePath)
    {
      RadMain.Instance.AddFileToAttachmentList(fileId, filePath);
    }

    /// <summary>
    /// Lets the view model set the form caption, for example to name the open note.
    /// </summary>
    private void ViewModel_ChangeProgramTextEvent(string text)
    {
      Text = text;
    }

    /// <summary>
    /// You can override this to check if you have changed any data on your listview
    /// without this the save button would be enabled allways
    /// Also remember to make use of the OnAcceptChanges inside the WPF part when you save some data
    /// to reset the listview so this is not acting as "has changes"
    /// </summary>
    public override bool HasChanges
    {
      // Change tracking is left to the view model; there is none without a view model.
      get => ViewModel != null ? ViewModel.HasChanges : false;
      set { }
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

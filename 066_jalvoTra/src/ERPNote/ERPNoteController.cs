/*
 * Keeps an in-memory cache of notes that belong to one program and record, loads it from the
 * jalvoTraNotes table on demand, saves single note edits through a one-row DataTable and rebuilds
 * a grid data source from the cache. A controller can hand out clones that share its note objects.
 * Each save pushes the added, changed or deleted note into the main controller, its clones and
 * sibling clones that show the same record. A `_hasChanged` flag links the two halves:
 * `SaveChanges` sets it, and `GetDataSource` rebuilds only when it is set or when `RecordId`
 * differs from `LastRecordId`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Telerik.WinControls.UI.Docking;
using Translations;

namespace jalvoTra.ERPNote
{
    public class ERPNoteController : IDisposable
    {
        /// <summary>
        /// Program id used with `_recordId` to filter the cache and to query the database.
        /// </summary>
        private int _programId;
        /// <summary>
        /// Clones created from this controller; only a main controller fills this list, and saves
        /// are pushed to its entries that have the same `RecordId`.
        /// </summary>
        private List<ERPNoteController> _noteControllers = null;
        /// <summary>
        /// Controller this one was cloned from, or null for a main controller;
        /// `SaveParentChildChanges` and `Dispose` use it to find the linked controllers.
        /// </summary>
        private ERPNoteController _mainNoteController = null;
        /// <summary>
        /// Starts at -1 and `_lastRecordId` at -2, so the first `GetDataSource` call always
        /// rebuilds.
        /// </summary>
        private int _recordId = -1;
        private int _lastRecordId = -2;
        /// <summary>
        /// Set by `SaveChanges` and by saves on linked controllers; cleared by `GetDataSource`
        /// after a rebuild.
        /// </summary>
        private bool _hasChanged = false;

        public const string NoteCountFiledName = "NoteCount";

        public List<JalvoTraNote> Notes = new List<JalvoTraNote>();

        public ERPNoteController(int programId, int recordId)
        {
            _programId = programId;
            _recordId = recordId;

        }

        #region Properties  

        /// <summary>
        /// Clone the note controller this will fill out the Notes. ParentNote to the newly created child note. 
        /// </summary>
        public ERPNoteController Clone
        {
            get
            {
                // The clone gets a new list (`ToList` in `CurrentRecordNotes`) holding the same
                // note objects, so edits to a note object show in both controllers. Adding to or
                // removing from one list does not change the other.
                var clone = new ERPNoteController(_programId, _recordId);
                // Assign current notes.
                if (this.Notes.Count > 0)
                {
                    // Only notes for the current program and record are copied. Notes cached for
                    // other records stay with this controller.
                    clone.Notes = this.CurrentRecordNotes;
                }
                // assign note main base controller.
                clone._mainNoteController = this;

                // create a new list to store the clone controllers
                if (_noteControllers == null)
                {
                    _noteControllers = new List<ERPNoteController>();
                }
                // add the new controller to the parent list of controllers.
                _noteControllers.Add(clone);

                return clone;
            }
        }

        public int RecordId
        {
            get
            {
                return _recordId;
            }
            set
            {
                _recordId = value;
            }
        }
        /// <summary>
        /// Queries with program -1 and record -1, so callers get the jalvoTraNotes column layout to
        /// bind to.
        /// </summary>
        public DataTable ERPNoteDataTable
        {
            get
            {
                return ERPNoteHelper.GetERPNotes(-1, -1);
            }
        }

        public int LastRecordId
        {
            get
            {
                return _lastRecordId;
            }
            set
            {
                _lastRecordId = value;
            }
        }

        /// <summary>
        /// Filters the whole cache, which can also hold notes that `SaveParentChildChanges` added
        /// for other records, down to the current program and record.
        /// </summary>
        public List<JalvoTraNote> CurrentRecordNotes
        {
            get
            {
                return Notes.Where(note => note.ProgramId == _programId && note.RecordId == _recordId).ToList();
            }
        }

        /// <summary>
        /// Return a new JalvoTraNote entity populated with specific value such as WlOptId,ProgramId and RecordId.
        /// These returned value can be used to be populated into the various controls.
        /// </summary>
        public JalvoTraNote NewERPNoteEntity
        {
            get
            {
                // Id -1 marks a note that is not yet saved; the operator comes from the current
                // login and the category defaults to 5.
                return new JalvoTraNote
                {
                    Id = -1,
                    WLOperatorID = Helper.loginResult.System.WLOperatorId,
                    ProgramId = _programId,
                    RecordId = _recordId,
                    Category = 5
                };
            }
        }

        /// <summary>
        /// Reads the database on every access and does not touch the cache; rows come newest edit
        /// first.
        /// </summary>
        private List<JalvoTraNote> CurrentRecordDBNotes
        {
            get
            {
                List<JalvoTraNote> notes = new List<JalvoTraNote>();
                var erpnoteRows = ERPNoteHelper.GetERPNotes(_programId, _recordId);
                foreach (DataRow row in erpnoteRows.Rows)
                {
                    notes.Add(GetERPNoteEntityFromRow(row));
                }
                return notes;
            }
        }

        #endregion

        /// <summary>
        /// This will save all changes on the DB . It also synchronize in memory data combining _notes and the saved database data.
        /// </summary>
        public JalvoTraNote SaveChanges(JalvoTraNote note, DataTable dt)
        {
            // `dt` is expected to hold at most the one row for this note; an empty table means a
            // new note.
            DataRow dataRow = dt.Rows.Count > 0 ? dt.Rows[0] : dt.NewRow();
            if (dt.Rows.Count == 0)
            {
                dt.Rows.Add(dataRow);
                dataRow["WLOperatorID"] = note.WLOperatorID;
                dataRow["jalvoTraID"] = note.ProgramId;
                dataRow["RecordID"] = note.RecordId;
                dataRow["Note"] = note.Note;
                dataRow["Category"] = note.Category;
            }
            else if (dataRow.RowState == DataRowState.Deleted)
            {
                // The cache entry is removed before the database save; `RemoveNote` expects
                // exactly one cached note with this Id.
                RemoveNote(this.Notes, note.Id);
            }
            else
            {
                dataRow["Note"] = note.Note;
                dataRow["Category"] = note.Category;
            }
            // The row state is captured before `SaveDataTable` so the branches below and the
            // propagation know whether the note was added, modified or deleted.
            var noteStatus = dataRow.RowState;
            dt = MDIMain.SaveDataTable(dt);

            // populate the change
            if (dt.Rows.Count > 0)
            {
                dataRow = dt.Rows[0];
                // Copies values filled in by the database (identity and audit columns) back into
                // the caller's note object, which is also the object cached below.
                note.Id = (int)dataRow["Id"];
                note.Created = (DateTime)dataRow["Created"];
                note.CreatedUser = dataRow["CreatedUser"].ToString();
                note.LastEdit = (DateTime)dataRow["LastEdit"];
                note.LastEditUser = dataRow["LastEditUser"].ToString();

                // For a new note, the caller's object itself goes into the cache. Any other state
                // only refreshes the cached copy, and `UpdateNote` ignores notes that are not
                // cached.
                if (noteStatus == DataRowState.Added)
                {
                    Notes.Add(note);
                }
                else
                {
                    UpdateNote(Notes, note);
                }
            }

            SaveParentChildChanges(note, noteStatus);

            // Forces the next `GetDataSource` call to rebuild even when the record id has not
            // changed.
            _hasChanged = true;

            return note;
        }

        public void FillNotes(DataRow dataRow)
        {
            // The database is read only when nothing is cached for this record and the row's
            // NoteCount column reports notes. Example: NoteCount 3 with an empty cache loads 3
            // notes; a second call finds them cached and skips the query.
            var notes = this.CurrentRecordNotes;
            // try to populate the _notes if col 
            if (notes.Count == 0 && IsNotesAvailable(dataRow))
            {
                this.Notes.AddRange(this.CurrentRecordDBNotes);
            }
        }

        /// <summary>
        /// Skips the rebuild when the record is unchanged and nothing was saved since the last
        /// call. Callers must set LastRecordId themselves. The column order in the values below
        /// must match the jalvoTraNotes table.
        /// </summary>
        public DataTable GetDataSource(DataTable dataSource)
        {
            // if the record did not changed then return the datasource
            if (LastRecordId == RecordId && !_hasChanged)
            {
                return dataSource;
            }
            if (dataSource != null)
            {
                // Existing rows are cleared first, so when there are no notes the same table comes
                // back empty, or null if null was passed in.
                dataSource.Rows.Clear();
            }
            var notes = this.CurrentRecordNotes;

            if (notes.Count > 0)
            {
                if (dataSource == null)
                {
                    // With no table supplied, an empty one is built only when there are rows to
                    // add.
                    dataSource = ERPNoteHelper.GetERPNotes(-1, -1);
                }
                foreach (var note in notes)
                {
                    dataSource.Rows.Add(new object[] { note.Id, note.WLOperatorID, note.ProgramId,
                                                       note.RecordId, note.Note, note.Category, note.Created,
                                                       note.CreatedUser, note.LastEdit, note.LastEditUser});
                }

                // Marks the rebuilt rows as Unchanged, so a later save of this table does not
                // treat them as new inserts.
                dataSource.AcceptChanges();
            }
            _hasChanged = false;
            

            return dataSource;
        }

        /// <summary>
        /// Searches the whole cache, not only the current record, and returns null for an unknown
        /// Id.
        /// </summary>
        public string GetToolTipText(int noteId)
        {
            var note = Notes.Where(n => n.Id == noteId).FirstOrDefault();
            if (note != null)
            {
                StringBuilder details = new StringBuilder();
                details.AppendLine(Translation.GetTranslation("Created") + "      : " + note.Created.ToString("dd.MM.yyyy HH:mm"));
                details.AppendLine(Translation.GetTranslation("CreatedUser") + "  : " + note.CreatedUser);
                details.AppendLine(Translation.GetTranslation("LastEdit") + "     : " + note.LastEdit.ToString("dd.MM.yyyy HH:mm"));
                details.AppendLine(Translation.GetTranslation("LastEditUser") + " : " + note.LastEditUser);
                return details.ToString();
            }
            return null;
        }

        /// <summary>
        /// Drops the cache and the clone list without disposing the clones. A disposed controller
        /// has null Notes, which `SaveParentChildChanges` skips.
        /// </summary>
        public void Dispose()
        {
            Notes.Clear();
            Notes = null;

            if (_noteControllers != null)
            {
                _noteControllers.Clear();
                _noteControllers = null;
            }

            // Unregisters this clone from its main controller so later saves are no longer pushed
            // to it; `Single` expects it to be registered exactly once.
            if (_mainNoteController != null && _mainNoteController._noteControllers != null)
            {
                _mainNoteController._noteControllers.Remove(
                    _mainNoteController._noteControllers.Where(n => n == this).Single());

                _mainNoteController = null;
            }
        }

        /// <summary>
        /// Column jalvoTraID maps to `ProgramId`. The int and DateTime casts need non-null values
        /// in those columns.
        /// </summary>
        private JalvoTraNote GetERPNoteEntityFromRow(DataRow row)
        {
            return new JalvoTraNote
            {
                Id = (int)row["Id"],
                WLOperatorID = (int)row["WLOperatorID"],
                ProgramId = (int)row["jalvoTraID"],
                RecordId = (int)row["RecordID"],
                Note = row["Note"].ToString(),
                Category = (int)row["Category"],
                Created = (DateTime)row["Created"],
                CreatedUser = row["CreatedUser"].ToString(),
                LastEdit = (DateTime)row["LastEdit"],
                LastEditUser = row["LastEditUser"].ToString(),
            };
        }

        /// <summary>
        /// `Single` throws when no cached note, or more than one, has this Id.
        /// </summary>
        private void RemoveNote(List<JalvoTraNote> notes, int noteId)
        {
            notes.Remove(notes.Where(n => n.Id == noteId).Single());
        }


        /// <summary>
        /// Does nothing when the note is not cached.
        /// </summary>
        private void UpdateNote(List<JalvoTraNote> notes, JalvoTraNote note)
        {
            // Only the editable and last-edit fields are copied; Created and CreatedUser keep
            // their cached values.
            var noteToBeUpdated = notes.Where(n => n.Id == note.Id).FirstOrDefault();
            if (noteToBeUpdated == null)
            {
                return;
            }
            noteToBeUpdated.Note = note.Note;
            noteToBeUpdated.Category = note.Category;
            noteToBeUpdated.LastEdit = note.LastEdit;
            noteToBeUpdated.LastEditUser = note.LastEditUser;
        }

        /// <summary>
        /// A main controller notifies its clones on the same record. A clone notifies its main
        /// controller whatever its record, and the sibling clones on its own record except itself.
        /// Example: main M with clones A (record 5) and B (record 5); a save on A updates M and B,
        /// and a save on M updates A and B.
        /// </summary>
        private void SaveParentChildChanges(JalvoTraNote note, DataRowState noteStatus)
        {
            // no clone object found.
            if (_mainNoteController == null)
            {
                if (_noteControllers != null)
                {
                    // this is a base controller - update all child controllers.
                    SaveParentChildChanges(_noteControllers.Where(r => r.RecordId == this.RecordId).ToList(), note, noteStatus);
                }
            }
            else
            {
                // clone object found. 
                SaveParentChildChanges(new List<ERPNoteController> { _mainNoteController }, note, noteStatus);
                if (_mainNoteController._noteControllers != null)
                {
                    // make sure that can update the other clone object list
                    SaveParentChildChanges(_mainNoteController._noteControllers.Where(r => r != this && r.RecordId == this.RecordId).ToList(), note, noteStatus);
                }
            }
        }


        private void SaveParentChildChanges(List<ERPNoteController> noteControllerList, JalvoTraNote note, DataRowState noteStatus)
        {
            foreach (var nc in noteControllerList)
            {
                // Disposed controllers have null Notes and are skipped.
                if (nc.Notes != null)
                {
                    // Marks the controller so its next `GetDataSource` call rebuilds.
                    nc._hasChanged = true;
                    if (noteStatus == DataRowState.Added)
                    {
                        // If the controller already caches notes for that record, the saved object
                        // is appended. Otherwise all notes of the record are read from the
                        // database, which already holds the new note, so the cache gets the full
                        // set rather than a single entry.
                        if (nc.Notes.Any(n => n.ProgramId == note.ProgramId && n.RecordId == note.RecordId))
                        {
                            nc.Notes.Add(note);
                        }
                        else
                        {
                            foreach (DataRow row in ERPNoteHelper.GetERPNotes(note.ProgramId, note.RecordId).Rows)
                            {
                                nc.Notes.Add(GetERPNoteEntityFromRow(row));
                            }
                        }
                    }
                    else if (noteStatus == DataRowState.Modified)
                    {
                        UpdateNote(nc.Notes, note);
                    }
                    else if (noteStatus == DataRowState.Deleted)
                    {
                        // `RemoveAll` tolerates a note that this controller never cached, unlike
                        // `RemoveNote`.
                        nc.Notes.RemoveAll(n => n.Id == note.Id);
                    }
                }
            }
        }

        /// <summary>
        /// All three checks must pass: the column exists, it is not DBNull, and its value converts
        /// to a non-zero integer.
        /// </summary>
        private bool IsNotesAvailable(DataRow dataRow)
        {
            // try to populate the _notes if col is found and NoteCount is > 0 
            return dataRow.Table.Columns.Contains(ERPNoteController.NoteCountFiledName) &&
                   dataRow[ERPNoteController.NoteCountFiledName] != DBNull.Value &&
                   Convert.ToInt32(dataRow[ERPNoteController.NoteCountFiledName]) != 0;
        }
    }
}

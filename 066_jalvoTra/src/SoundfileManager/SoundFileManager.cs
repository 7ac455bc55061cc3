/*
 * Copies, moves and overwrites PBX sound files between components of a source and a target
 * company, and keeps the target's SoundFiles table in step. FillAllPbxComponents sets both company
 * IDs and loads their virtual PBX data. From that data it builds the source list, holding
 * allowed-type components that own sound files, and the target list, holding every allowed-type
 * component. Each Complete*Event call runs the file operation through the sound file API, then
 * adds or updates a row in the target dataset and may queue the source file for deletion. OnSave
 * writes the target dataset, while DeleteOldSoundFiles marks the queued files directly in the
 * database.
 */
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using Autofac;

namespace jalvoTra.SoundfileManager
{
    // Sound File Management Class
    public class SoundFileManager
    {
        #region Fields
        /// <summary>
        /// When source and target company are equal, both fields hold the same DataSet, so rows
        /// added to the target also appear in the source.
        /// </summary>
        private DataSet DsTargetPbxData;
        private DataSet DsSourcePbxData;
        public List<PBXComponent> TargetFileComponets;
        public List<PBXComponent> SourceFileComponents;
        /// <summary>
        /// Source files of completed update and move operations, unique by ID, waiting for
        /// DeleteOldSoundFiles.
        /// </summary>
        private List<SoundFileObject> LstDeletingFiles;
        /// <summary>
        /// Both IDs start at 0 and are set by FillAllPbxComponents; ReloadTargetComponentList uses
        /// whatever TargetCompanyID holds then.
        /// </summary>
        public int TargetCompanyID = 0;
        public int SourceCompanyID = 0;
        /// <summary>
        /// Program ID handed to SaveDataSet by OnSave; -1 when the constructor gets none.
        /// </summary>
        private int Program = -1;
        private readonly ISoundFileApiClient soundfileApiClient;
        #endregion
        #region Constructors
        public SoundFileManager(int ProgramID = -1)
        {
            Program = ProgramID;
            TargetFileComponets = new List<PBXComponent>();
            SourceFileComponents = new List<PBXComponent>();
            LstDeletingFiles = new List<SoundFileObject>();
            // Runs while both company IDs are still 0, so the first load fetches company 0 once
            // for both sides. It also runs before the API client is resolved.
            GetPbxData();
            soundfileApiClient = IOC.diContainer.Resolve<ISoundFileApiClient>();
        }
        #endregion
        #region Data Methods
        //Get Pbx Data
        private void GetPbxData()
        {
            // The current login and the role from GetUserRole go to GetVirtualPbxData with each
            // company ID. Equal IDs lead to a single fetch shared by both sides.
            var login = Helper.loginResult.UserLogin.Login;

            if (TargetCompanyID == SourceCompanyID)
            {
                var resutlt = MDIMain.GetVirtualPbxData(SourceCompanyID, GetUserRole(), login);
                DsSourcePbxData = resutlt;
                DsTargetPbxData = resutlt;
            }
            else
            {
                DsSourcePbxData = MDIMain.GetVirtualPbxData(SourceCompanyID, GetUserRole(), login);
                DsTargetPbxData = MDIMain.GetVirtualPbxData(TargetCompanyID, GetUserRole(), login);
            }

            FillSourceComponentList(DsSourcePbxData);
            FillTargetComponentList(DsTargetPbxData);
        }
        public DataSet GetTargetDataSet()
        {
            return DsTargetPbxData;
        }
        public DataSet GetSourceDataSet()
        {
            return DsSourcePbxData;
        }
        //Complete Source Component List
        private void FillSourceComponentList(DataSet DsPbx)
        {
            List<PBXComponent> lstPbxComp = new List<PBXComponent>();
            // Only tables named in SoundFileCanBeAdded that also have an Extension column become
            // components. ID and Company are cast straight to int.
            foreach (DataTable dt in DsPbx.Tables)
            {
                if (!SoundFileCanBeAdded(dt.TableName))
                {
                    continue;
                }
                if (!dt.Columns.Contains("Extension"))
                {
                    continue;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    PBXComponent pc = new PBXComponent();
                    pc.Name = dt.TableName;
                    pc.ID = (int)dr["ID"];
                    pc.Company = (int)dr["Company"];
                    pc.TypeName = dt.TableName;
                    pc.Extension = dr["Extension"].ToString();
                    
                    // HasSoundFileControl also counts rows flagged ToBeDeleted, while
                    // CreateSoundFileList drops them, so a component can end up with an empty
                    // list.
                    if (HasSoundFileControl(DsPbx, pc.Extension))
                    {
                        pc.SoundFiles = CreateSoundFileList(DsPbx, pc.Extension);
                    }
                    lstPbxComp.Add(pc);

                }
                
            }
            // Keeps only components with at least one sound file not flagged for deletion.
            SourceFileComponents = lstPbxComp.Where(m => m.SoundFiles != null && m.SoundFiles.Count > 0).ToList();
        }
        public void ReloadTargetComponentList()
        {
            var login = Helper.loginResult.UserLogin.Login;
            // Refetches only the target company and replaces the target dataset. The source
            // dataset keeps its own instance, even if both were shared before.
            DataSet res = MDIMain.GetVirtualPbxData(TargetCompanyID, GetUserRole(), login);
            DsTargetPbxData = res;
            FillTargetComponentList(res);
        }
        //Complete Target Component List
        private void FillTargetComponentList(DataSet DsPbx)
        {
            List<PBXComponent> lstPbxComp = new List<PBXComponent>();
            foreach (DataTable dt in DsPbx.Tables)
            {
                if (!SoundFileCanBeAdded(dt.TableName))
                {
                    continue;
                }
                if (!dt.Columns.Contains("Extension"))
                {
                    continue;
                }
                foreach (DataRow dr in dt.Rows)
                {
                    PBXComponent pc = new PBXComponent();
                    pc.Name = dt.TableName;
                    pc.ID = (int)dr["ID"];
                    pc.Company =(int) dr["Company"];
                    pc.TypeName = dt.TableName;
                    pc.Extension = dr["Extension"].ToString();
                    // Unlike the source list, target extensions are also converted to int, so each
                    // target Extension must be numeric. All target components are kept, with or
                    // without sound files.
                    pc.ExtensionInt = Convert.ToInt32( dr["Extension"]);

                    if (HasSoundFileControl(DsPbx, pc.Extension))
                    {
                        pc.SoundFiles = CreateSoundFileList(DsPbx, pc.Extension);
                    }
                    lstPbxComp.Add(pc);

                }
            }
            TargetFileComponets = lstPbxComp;
        }
        private bool SoundFileCanBeAdded(string TypeName)
        {
            bool Ischecked = false;
            // Table names are compared with this list exactly as written, case included.
            List<string> lstAllowedTypes = new List<string>() {
                "IVR",
                "Queues",
                "ReadNumbers",
                "Decisions",
                "Calendars",
                "Voicemails",
                "GetPhone",
                "SayNumbers",
                "DISA",
                "Meetme",
                "QueueCallBack",
                "Moh",
                "Announcements"
            };
            Ischecked =  lstAllowedTypes.Contains(TypeName);
            return Ischecked;
        }
        //Check if this component has SoundFile Controls
        private bool HasSoundFileControl(DataSet data,string Extension)
        {
            bool ischecked = false;
            // Needs a SoundFiles table in the dataset; the extension is compared as a quoted
            // string.
            DataRow[] foundRows = data.Tables["SoundFiles"].Select(" Extension = '" + Extension + "'");
            ischecked =  foundRows != null && foundRows.Length > 0;
            return ischecked;
        }
        //Create Sound File List From DataSet
        private List<SoundFileObject> CreateSoundFileList(DataSet data, string Extension)
        {
            List<SoundFileObject> lstSoundFiles = new List<SoundFileObject>();
            // Scans the whole SoundFiles table for each component and keeps rows of this extension
            // that are not flagged ToBeDeleted. A null ToBeDeleted counts as not flagged.
            foreach (DataRow dr in data.Tables["SoundFiles"].Rows)
            {

                bool toBeDeleted = dr["ToBeDeleted"] != DBNull.Value && (bool)dr["ToBeDeleted"];

                if (dr["Extension"].ToString() == Extension && !toBeDeleted)
                {
                    // A null or empty Language becomes "en" and a null SubID becomes "". A null
                    // Path or FileContent stays null.
                    SoundFileObject SFO = new SoundFileObject()
                    {
                        ID = (int)dr["ID"],
                        Company = (int)dr["Company"],
                        Language = (!dr.IsNull("Language") && dr.Field<string>("Language") != "") ? dr["Language"].ToString(): "en",
                        Path = dr.IsNull("Path") ? null :dr["Path"].ToString(),
                        Extension = dr["Extension"].ToString(),
                        SubID = dr.IsNull("SubID") ? "" : dr["SubID"].ToString(),
                        FileContent = dr.IsNull("FileContent") ? null : (byte[])dr["FileContent"]
                    };

                    lstSoundFiles.Add(SFO);
                }
            }
            return lstSoundFiles;
        }
        //Look for the same Sound File in the target dataset
        public bool IsDublicateSoundFile(SoundFileObject TargetSoundFile)
        {
            // Returns true when the target has no SoundFiles row with the same extension, company,
            // language and SubID, and false when one exists. An empty or null SubID matches rows
            // whose SubID is null or empty.
            bool noDublicate = true;
            DataRow[] foundRows = null;

            if (String.IsNullOrEmpty(TargetSoundFile.SubID))
            {
                foundRows = DsTargetPbxData.Tables["SoundFiles"].Select(" Extension = '" + TargetSoundFile.Extension + "'"
                + " AND Company = " + TargetSoundFile.Company +
                " AND Language = '" + TargetSoundFile.Language + "'" + " AND (SubID IS NULL OR SubID = '')");
            }
            else
            {
                foundRows = DsTargetPbxData.Tables["SoundFiles"].Select(" Extension = '" + TargetSoundFile.Extension + "'"
                + " AND Company = " + TargetSoundFile.Company +
                " AND Language = '" + TargetSoundFile.Language + "'" + " AND SubID = '" + TargetSoundFile.SubID + "'");
            }

            if (foundRows != null && foundRows.Length > 0)
            {
                noDublicate = false;
            }

            return noDublicate;
        }
        //Get the smallest available number which could be used as SubID
        public int GetAvailableMinSubID(List<SoundFileObject> MohSoundFileList)
        {
            // A null list gives 1. Otherwise the result is the first number from 1 to 99 not used
            // as a SubID; for example SubIDs "1", "2" and "4" give 3. If 1 to 99 are all taken,
            // the result stays 0.
            int MinAvailableNumber = 0;

            if (MohSoundFileList == null)
            {
                MinAvailableNumber++;
                return MinAvailableNumber;
            }

            for (int i = 1; i < 100; i++)
            {
                // SubIDs are compared as text, so "01" does not occupy 1.
                if (!MohSoundFileList.Exists(delegate (SoundFileObject m) { return m.SubID == i.ToString(); }))
                {
                    MinAvailableNumber = i;
                    break;
                }
            }


            return MinAvailableNumber;
        }
        //Clone a given Pbx Component
        public PBXComponent ClonePbxComponent(PBXComponent SrcPbxComp)
        {
            // Copies the identifying fields, SoundSubID and Targetlanguage, but not ExtensionInt.
            PBXComponent copyPbxComp = new PBXComponent();
            copyPbxComp.Company = SrcPbxComp.Company;
            copyPbxComp.Extension = SrcPbxComp.Extension;
            copyPbxComp.ID = SrcPbxComp.ID;
            copyPbxComp.Name = SrcPbxComp.Name;
            copyPbxComp.SoundSubID = SrcPbxComp.SoundSubID;
            copyPbxComp.Targetlanguage = SrcPbxComp.Targetlanguage;
            copyPbxComp.TypeName = SrcPbxComp.TypeName;
            List<SoundFileObject> lstSoundFiles = new List<SoundFileObject>();
            // Sound files are copied into new objects, IsSelected included, which the overwrite
            // events use to find the file to replace. FileContent and the upload flags are not
            // copied.
            if (SrcPbxComp.SoundFiles != null)
            {
                foreach (SoundFileObject item in SrcPbxComp.SoundFiles)
                {
                    SoundFileObject soundObj = new SoundFileObject();
                    soundObj.Company = item.Company;
                    soundObj.Extension = item.Extension;
                    soundObj.ID = item.ID;
                    soundObj.IsSelected = item.IsSelected;
                    soundObj.Language = item.Language;
                    soundObj.Path = item.Path;
                    // An empty SubID becomes null in the copy.
                    soundObj.SubID = item.SubID == "" ? null: item.SubID;
                    lstSoundFiles.Add(soundObj);
                }
                copyPbxComp.SoundFiles = lstSoundFiles;

            }
            return copyPbxComp;

        }
        //Get a filtered list of files from Pbx Source
        public void FillAllPbxComponents(int SrcCompanyID, int TrgtCompanyID)
        {
            // Both IDs must be set before GetPbxData runs, since it reads them to decide what to
            // fetch.
            TargetCompanyID = TrgtCompanyID;
            SourceCompanyID = SrcCompanyID;
            GetPbxData();
        }
        //Add a sound file to deleting list
        private void AddToDeletingList(SoundFileObject Sobj)
        {
            // A file already queued under the same ID is not added again, so it is marked only
            // once.
            var existingItem = LstDeletingFiles.Exists(x => x.ID == Sobj.ID);
            if (!existingItem)
            {
                LstDeletingFiles.Add(Sobj);
            }
        }
        // Copy a File and Move it to the Right Directory
        public async Task<SoundFileEvent> CompleteCopyEvent(SoundFileEvent copyEvent)
        {
            // Copies the source file to the destination through the COPY route. It then records a
            // new target row built from the destination's extension, SoundSubID, company and
            // target language.
            SoundFileObject sourceFile = copyEvent.SourceSoundFile;
            PBXComponent destinationComponent = copyEvent.TargetPbxComponent;
            // isMoh picks the API calls and decides whether the new row gets a language; Moh rows
            // get null.
            var isMoh = IsMohFile(destinationComponent.Extension);

            var response = await CallSoundApi(copyEvent, SoundApiRoutes.COPY, isMoh);

            SoundFileObject NewSoundFile = new SoundFileObject()
            {
                ID = destinationComponent.ID,
                Extension = destinationComponent.Extension,
                SubID = destinationComponent.SoundSubID,
                Company = destinationComponent.Company,
                Language = isMoh ? null : copyEvent.TargetPbxComponent.Targetlanguage,
                IsUploaded = response.Success
            };

            // The event completes only when the API succeeded and no row with ID null or below 1
            // has the same extension, SubID and language. Otherwise it fails and stores the API
            // message.
            if (HasCreatedSoundFile(NewSoundFile) == false && response != null && response.Success)
            {
                AddToDataSet(NewSoundFile);
                copyEvent.IsCompleted = true;
            }
            else
            {
                copyEvent.IsCompleted = false;
                copyEvent.ErrorMessage = response.Message;
            }
            return copyEvent;
        }

        // Update a File and Move it to the Right Directory
        public async Task<SoundFileEvent> CompleteUpdateEvent(SoundFileEvent updateEvent)
        {
            // Same steps as CompleteCopyEvent on the COPY route, but on success the source file is
            // also queued for deletion, which takes effect when DeleteOldSoundFiles runs.
            SoundFileObject sourceFile = updateEvent.SourceSoundFile;
            PBXComponent destinationComponent = updateEvent.TargetPbxComponent;
            var isMoh = IsMohFile(destinationComponent.Extension);

            var response = await CallSoundApi(updateEvent, SoundApiRoutes.COPY, isMoh);

            SoundFileObject NewSoundFile = new SoundFileObject()
            {
                ID = destinationComponent.ID,
                Extension = destinationComponent.Extension,
                SubID = destinationComponent.SoundSubID,
                Company = destinationComponent.Company,
                Language = isMoh ? null : updateEvent.TargetPbxComponent.Targetlanguage,
                IsUploaded = response.Success
            };

            if (HasCreatedSoundFile(NewSoundFile) == false && response != null && response.Success)
            {
                AddToDataSet(NewSoundFile);
                updateEvent.IsCompleted = true;
                AddToDeletingList(sourceFile);
            }
            else
            {
                updateEvent.IsCompleted = false;
                updateEvent.ErrorMessage = response.Message;
            }
            return updateEvent;
        }
        // Move a File and MOve it to the Right Directory
        public async Task<SoundFileEvent> CompleteMoveEvent(SoundFileEvent moveEvent)
        {
            // Uses the MOVE route; on success adds the new target row and queues the source file
            // for deletion.
            SoundFileObject sourceFile = moveEvent.SourceSoundFile;
            PBXComponent destinationComponent = moveEvent.TargetPbxComponent;
            var isMoh = IsMohFile(destinationComponent.Extension);

            var response = await CallSoundApi(moveEvent, SoundApiRoutes.MOVE, isMoh);

            SoundFileObject newSoundFile = new SoundFileObject()
            {
                ID = destinationComponent.ID,
                Extension = destinationComponent.Extension,
                SubID = destinationComponent.SoundSubID,
                Company = destinationComponent.Company,
                Language = isMoh ? null : moveEvent.TargetPbxComponent.Targetlanguage,
                IsUploaded = response.Success
            };

            if (HasCreatedSoundFile(newSoundFile) == false && response.Success)
            {
                AddToDataSet(newSoundFile);
                AddToDeletingList(sourceFile);
                moveEvent.IsCompleted = true;
            }
            else
            {
                moveEvent.IsCompleted = false;
                moveEvent.ErrorMessage = response.Message;
            }
            return moveEvent;
        }

        /// <summary>
        /// Copies over an existing file. Instead of adding a row, it updates the target row of the
        /// destination's selected sound file.
        /// </summary>
        public async Task<SoundFileEvent> CompleteOverwriteEvent(SoundFileEvent overwriteEvent)
        {
            SoundFileObject sourceFile = overwriteEvent.SourceSoundFile;
            PBXComponent destinationComponent = overwriteEvent.TargetPbxComponent;
            var isMoh = IsMohFile(destinationComponent.Extension);

            var response = await CallSoundApi(overwriteEvent, SoundApiRoutes.COPY, isMoh);

            SoundFileObject newSoundFile = new SoundFileObject()
            {
                ID = destinationComponent.ID,
                Extension = destinationComponent.Extension,
                SubID = destinationComponent.SoundSubID,
                Company = destinationComponent.Company,
                Language = isMoh ? null : overwriteEvent.TargetPbxComponent.Targetlanguage,
                IsUploaded = response.Success
            };



            if (HasCreatedSoundFile(newSoundFile) == false && response.Success)
            {
                // Finds the file flagged IsSelected in the destination's cloned list;
                // UpdateSoundFileFromDataset then looks its row up by ID.
                var OverwriteObject = destinationComponent.SoundFiles.FirstOrDefault(m => m.IsSelected == true);
                UpdateSoundFileFromDataset(newSoundFile, OverwriteObject);
                overwriteEvent.IsCompleted = true;
            }
            else
            {
                overwriteEvent.IsCompleted = false;
                overwriteEvent.ErrorMessage = response.Message;
            }
            return overwriteEvent;
        }

        /// <summary>
        /// Combines move and overwrite: the MOVE route, an update of the selected destination row,
        /// and the source file queued for deletion.
        /// </summary>
        public async Task<SoundFileEvent> CompleteMoveAndOverwriteEvent(SoundFileEvent moveOverwriteEvent)
        {
            SoundFileObject sourceFile = moveOverwriteEvent.SourceSoundFile;
            PBXComponent destinationComponent = moveOverwriteEvent.TargetPbxComponent;
            var isMoh = IsMohFile(destinationComponent.Extension);

            var response = await CallSoundApi(moveOverwriteEvent, SoundApiRoutes.MOVE, isMoh);

            SoundFileObject newSoundFile = new SoundFileObject()
            {
                ID = destinationComponent.ID,
                Extension = destinationComponent.Extension,
                SubID = destinationComponent.SoundSubID,
                Company = destinationComponent.Company,
                Language = isMoh ? null : moveOverwriteEvent.TargetPbxComponent.Targetlanguage,
                IsUploaded = response.Success
            };


            if (HasCreatedSoundFile(newSoundFile) == false && response.Success)
            {
                var targetSoundObject = destinationComponent.SoundFiles.FirstOrDefault(m => m.IsSelected == true);
                UpdateSoundFileFromDataset(newSoundFile, targetSoundObject);
                AddToDeletingList(sourceFile);
                moveOverwriteEvent.IsCompleted = true;
            }
            else
            {
                moveOverwriteEvent.IsCompleted = false;
                moveOverwriteEvent.ErrorMessage = response.Message;
            }
            return moveOverwriteEvent;
        }

        /// <summary>
        /// Takes the from-values from the source file and the to-values from the destination
        /// component. For Moh the languages are left out and the MusicOnHold calls are used, so
        /// COPY to destination extension "2010" calls CopyMusicOnHold.
        /// </summary>
        private async Task<CommonDTO.ResponseDTO> CallSoundApi(SoundFileEvent copyEvent, SoundApiRoutes endpoint, bool isMoh)
        {
            var copySourceSoundFile = copyEvent.SourceSoundFile;
            var copyDestinationComponent = copyEvent.TargetPbxComponent;

            var fromLanguage = copySourceSoundFile.Language;
            var fromExtension = copySourceSoundFile.Extension;
            var fromCompanyID = copySourceSoundFile.Company.ToString();
            var fromSubID = copySourceSoundFile.SubID;
            var toLanguage = isMoh ? null : copyDestinationComponent.Targetlanguage;
            var toExtension = copyDestinationComponent.Extension;

            var toCompanyId = copyDestinationComponent.Company.ToString();
            var toSubId = copyDestinationComponent.SoundSubID;

            switch (endpoint)
            {
                case SoundApiRoutes.COPY:
                    if (isMoh)
                        return await soundfileApiClient.CopyMusicOnHold(fromExtension, fromCompanyID, fromSubID, toExtension, toCompanyId, toSubId);
                    return await soundfileApiClient.CopySoundFile(fromLanguage, fromExtension, fromCompanyID, fromSubID, toLanguage, toExtension, toCompanyId, toSubId);

                case SoundApiRoutes.MOVE:
                    if (isMoh)
                        return await soundfileApiClient.MoveMusicOnHold(fromExtension, fromCompanyID, fromSubID, toExtension, toCompanyId, toSubId);
                    return await soundfileApiClient.MoveSoundFile(fromLanguage, fromExtension, fromCompanyID, fromSubID, toLanguage, toExtension, toCompanyId, toSubId);

                default:
                    throw new Exception("Unhandled soundfile api case");
            }
        }

        /// <summary>
        /// Takes the first target row with the target's ID and adds a Created column if missing, as
        /// AddToDataSet also does. It writes the source object's FileContent and marks the row
        /// uploaded and converted; Language, SubID and Extension stay as they were.
        /// </summary>
        public void UpdateSoundFileFromDataset(SoundFileObject source, SoundFileObject target)
        {
            DataRow dr = DsTargetPbxData.Tables["SoundFiles"].Select(String.Format("ID = {0}", target.ID))[0];
            if (!dr.Table.Columns.Contains("Created"))
            {
                dr.Table.Columns.Add("Created", typeof(DateTime));
            }
            dr["FileContent"] = source.FileContent;
            dr["IsUploaded"] = true;
            dr["IsConverted"] = true;
        }

        public void DeleteOldSoundFiles()
        {
            // Each queued file is marked in the database right away, apart from OnSave. The queue
            // is then emptied, so a second call does nothing.
            foreach (SoundFileObject item in LstDeletingFiles)
            {
                WillBeDeletedByRuby(item);
            }

            LstDeletingFiles.Clear();
        }
        private bool IsMohFile(string extension)
        {
            // An extension counts as Moh only when it parses as an integer from 2000 to 2099:
            // "2050" is Moh, while "2100" and "A20" are not.
            var convertedSuccess = int.TryParse(extension, out int result);
            if (convertedSuccess)
            {
                return result >= 2000 && result < 2100;
            }
            return false;
        }
        /// <summary>
        /// Check if target already has created a sound file with certain extension, subID and language
        /// </summary>
        public bool HasCreatedSoundFile(SoundFileObject SearchingObj)
        {
            // Only rows whose ID is null or below 1 are searched, so rows with positive IDs never
            // match. For example, extension "2010", SubID "3" and a null language give "(ID IS
            // NULL OR ID < 1) AND Extension = 2010 AND SubID = 3 AND Language IS NULL".
            var c = SearchingObj.SubID == null ? "IS NULL" : "= " + SearchingObj.SubID;
            var d = SearchingObj.Language == null ? "IS NULL" : "= '" + SearchingObj.Language + "'";

            DataRow[] idvalues = DsTargetPbxData.Tables["SoundFiles"].Select("(ID IS NULL OR ID < 1) AND Extension = " + SearchingObj.Extension + " AND SubID " + c + " AND Language " + d);
            if (idvalues.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        //Delete Sound File
        private void WillBeDeletedByRuby(SoundFileObject DeleteObj)
        {
            //Soundfile will be deleted by the ruby program that generates the actual pbx files
            byte[] DelContent = System.Text.Encoding.ASCII.GetBytes("Delete by ruby generator");

            // The update goes straight to the database. The object array lists the parameter names
            // first, then their values in the same order.
            MDIMain.ExecuteNonQuery("UPDATE [PBXdata].[dbo].[SoundFiles] SET ToBeDeleted = 1, FileContent = @content WHERE ID=@ID",
                    new object[] { "@content", "@ID", DelContent, DeleteObj.ID });


        }
        #endregion
        #region DataFack
        public void OnSave()
        {
            // Saves the whole target dataset, including rows added or updated by the
            // Complete*Event methods. Queued deletions are not part of this save.
            MDIMain.SaveDataSet(Program, DsTargetPbxData);
        }

        #endregion
        #region DatasetManagement
        //Add To Dataset
        private void AddToDataSet(SoundFileObject NewFileObj)
        {
            // ToBeDeleted, Created and isUploaded are added when the table lacks them, so the
            // assignments below find their columns.
            if (!DsTargetPbxData.Tables["SoundFiles"].Columns.Contains("ToBeDeleted"))
            {
                DsTargetPbxData.Tables["SoundFiles"].Columns.Add("ToBeDeleted", typeof(System.Boolean));
            }
            if (!DsTargetPbxData.Tables["SoundFiles"].Columns.Contains("Created"))
            {
                DsTargetPbxData.Tables["SoundFiles"].Columns.Add("Created", typeof(DateTime));
            }
            if (!DsTargetPbxData.Tables["SoundFiles"].Columns.Contains("isUploaded"))
            {
                DsTargetPbxData.Tables["SoundFiles"].Columns.Add("isUploaded", typeof(System.Boolean));
            }

            var NewRow = DsTargetPbxData.Tables["SoundFiles"].NewRow();

            NewRow["FileContent"] = NewFileObj.FileContent;
            NewRow["Language"] = NewFileObj.Language;
            NewRow["Extension"] = NewFileObj.Extension;
            NewRow["Company"] = NewFileObj.Company;
            NewRow["SubID"] = NewFileObj.SubID;
            NewRow["IsConverted"] = true;
            NewRow["ToBeDeleted"] = false;
            NewRow["isUploaded"] = NewFileObj.IsUploaded;
            // Created is stored in UTC.
            NewRow["Created"] = DateTime.Now.ToUniversalTime();

            DsTargetPbxData.Tables["SoundFiles"].Rows.Add(NewRow);

        }
        /// <summary>
        /// The destination is cloned, so the event carries its own copy of the component and its
        /// sound files. Changes to the event's target do not reach TargetFileComponets.
        /// </summary>
        public SoundFileEvent CreateSoundFileOperation(PBXComponent DestComponent, SoundFileObject SourceFile, SoundFileEventType EventType)
        {
            PBXComponent copyPbxComp = ClonePbxComponent(DestComponent);
            SoundFileEvent sfEvnt = new SoundFileEvent();
            sfEvnt.TargetPbxComponent = copyPbxComp;
            sfEvnt.SourceSoundFile = SourceFile;
            sfEvnt.FileEvent = EventType;
            return sfEvnt;
        }
        #endregion

        #region Local Methods
        private string GetUserRole()
        {
            // Full access is checked first, so a user with both functions gets "Admin"; a user
            // with neither gets "User".
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_PBXDesignerFullAccess))
            {
                return "Admin";
            }
            if (Helper.ValidateEmployeeFunction(EmployeeFunctions.ipoffice_PBXDesignerDealerAccess))
            {
                return "Dealers";
            }

            return "User";
        }
        #endregion

        /// <summary>
        /// Chooses between the copy and move calls in CallSoundApi.
        /// </summary>
        private enum SoundApiRoutes
        {
            COPY,
            MOVE
        }
    }

    #region Sound File Objects
    /// <summary>
    /// One sound file, either read from a SoundFiles row or built for a new one; IsSelected marks
    /// the file an overwrite replaces.
    /// </summary>
    public class SoundFileObject
    {
        public int ID { get; set; }
        public string SubID { get; set; }
        public int Company { get; set; }
        public string Extension { get; set; }
        public string Language { get; set; }
        public string Path { get; set; }
        public byte[] FileContent { get; set; }
        public bool IsFileDownloaded { get; set; }
        public bool IsUploaded { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsSelected { get; set; }
    }

    public class SoundFileSubID
    {
        public string SubID { get; set; }
        public string Description { get; set; }
        public string State { get; set; }
    }
    #endregion
}

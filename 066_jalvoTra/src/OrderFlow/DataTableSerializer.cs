/*
 * Writes DataTables into an XML file that carries its schema, and reads them back by table name.
 * Several tables can share one file. Remembered file paths live in the registry under the base
 * file name followed by the logged-in operator id, so with base name `ProductGroupTasks` and
 * operator 12 the key is `ProductGroupTasks12`. Loading and saving both update that entry. Any
 * read whose file is missing falls back to the remembered path. A save with no existing file opens
 * a Save As dialog, and a cancelled dialog returns false.
 */
using Autofac;
using DependencyInjection;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace jalvoTra.OrderFlow
{
    public class DataTableSerializer
    {
        readonly IRegistryHandler registryHandler;
        string fileName = null;

        public DataTableSerializer(string fileName)
        {
            this.fileName = fileName;
            // The registry handler is resolved from the Autofac container when the serializer is
            // built, so the container must be set up first.
            registryHandler = IOC.diContainer.Resolve<IRegistryHandler>();
        }

        public bool SaveFile(DataTable dt)
        {

            string registryFilePath = GetRegistryFilePath();
            return SaveToLocal(dt, registryFilePath);
        }

        public bool SaveFileAs(DataTable ds)
        {
            // With no file path, `File.Exists` is false, so this always opens the Save As dialog.
            return SaveToLocal(ds);
        }

        public DataTable LoadFile(string caption, string tableName)
        {
            var file = Helper.OpenFileDialog($"{caption}", $"{this.fileName}  (*.xml)|*.xml");
            if (file != null)
            {
                // The chosen path is remembered before the file is read, so later calls without a
                // path use it.
                SaveRegistryFilePath(file);
                return GetData(tableName,file);
            }
            return null;
        }

        public DataTable GetData(string tableName, string file = null)
        {
            // A null or missing file falls back to the remembered path; the returned table still
            // belongs to the DataSet read from the file.
            var ds = GetDataFromFile(file);
            if (ds != null &&  ds.Tables.Contains(tableName))
            {
                return ds.Tables[tableName];
            }

            return null;
           
        }

        public string GetFilePath(string tableName)

        {
            // Returns the remembered path only when that file exists and contains the named table.
            var data = GetData(tableName);

            if (data != null)
            {
                return GetRegistryFilePath();
            }
            return null;
        }

        public bool IsExist(string tableName)
        {
            return GetData(tableName) != null;
        }

        public DataSet GetDataFromFile(string file = null)
        {
            // A missing or null path is replaced by the registry path; if that file is missing
            // too, null is returned.
            if (!File.Exists(file))
            {
                file = GetRegistryFilePath();
            }

            DataSet ds = null;
            if (File.Exists(file))
            {
                ds = new DataSet();
                ds.ReadXml(file);
            }
            return ds;
        }

        /// <summary>
        /// A path that does not exist on disk also opens the dialog. A cancel sets the file to
        /// null, and `SaveData` then returns false.
        /// </summary>
        private bool SaveToLocal(DataTable dt, string file = null)
        {

            // If no registry file exists then show the saveAs dialog
            if (!File.Exists(file))
            {
                SaveFileDialog folderBrowserDialog = new SaveFileDialog();

                folderBrowserDialog.FileName = this.fileName + ".xml";

                folderBrowserDialog.Filter = this.fileName + "  (*.xml)|*.xml";

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    file = folderBrowserDialog.FileName;

                }
                else
                {
                    file = null;
                }
            }
            return SaveData(dt, file);
        }

        private bool SaveData(DataTable dt, string file)
        {
            if (!string.IsNullOrWhiteSpace(file))
            {

                // The existing file is read first so other tables stored in it are kept. Only the
                // table with the same name is replaced.
                var ds = GetDataFromFile(file);
                if (ds == null)
                {
                    ds = new DataSet();
                }
                // If the table already exists then remove it
                if (ds.Tables.Contains(dt.TableName))
                {
                    ds.Tables.Remove(dt.TableName);
                }

                // Now accept all changes on the default data table 
                //(so we can find all deleted rows later on using this data table)
                dt.AcceptChanges();

                // Now make a copy of this data table
                var copiedDt = dt.Copy();

                // Add our copied data table to our ds
                ds.Tables.Add(copiedDt);

                // Write our data structure to file
                ds.WriteXml(file, XmlWriteMode.WriteSchema);

                SaveRegistryFilePath(file);

                return true;
            }

            return false;
        }
        private string GetRegistryFilePath()
        {
            return registryHandler.GetValue($"{this.fileName}{Helper.loginResult.System.WLOperatorId}", "");
        }

        private void SaveRegistryFilePath(string file)
        {
            registryHandler.SetValue($"{this.fileName}{Helper.loginResult.System.WLOperatorId}", file);
        }

    }
}

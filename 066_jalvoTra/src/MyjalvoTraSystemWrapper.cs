using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// The client side of a menu program (MyjalvoTraSystem): its combos and combo sources, which
    /// are fetched from the order service once and kept on the program (TableEditdata,
    /// bCombosInited), its stored procedure's input parameters, and running it as a system command.
    /// </summary>
    public static class MyjalvoTraSystemWrapper
    {
        /// <summary>
        /// Runs the program when it is a system command (CommandType 9): SQLName is the command
        /// line and ProgramParameter its arguments. False when the program is not one, so the
        /// caller opens it as a program.
        /// </summary>
        public static bool ExecuteSystemCommand(MyjalvoTraSystem program)
        {
            if (program == null || program.CommandType != MyjalvoTraSystem.COMMAND_SYSTEM_COMMAND)
                return false;
            Process.Start(new ProcessStartInfo(program.SQLName.Trim(), program.ProgramParameter ?? string.Empty) { UseShellExecute = true });
            return true;
        }

        /// <summary>
        /// Opens PuTTY on a server (a row of Servers) through the PuTTY system-command program:
        /// its SQLName is the command line, and each "{Column}" in its ProgramParameter is replaced
        /// by that column of the server's row (e.g. "-ssh {IP}").
        /// </summary>
        public static void RunPutty(int serverId, int programId)
        {
            MyjalvoTraSystem putty = Helper.loginResult?.jalvoTras?.FirstOrDefault(p => p.ID == programId);
            if (putty == null)
                return;
            DataTable servers = MDIMain.GetDataTable("SELECT * FROM Servers WITH (NOLOCK) WHERE Id = @id", "@id", serverId);
            if (servers == null || servers.Rows.Count == 0)
                return;
            DataRow server = servers.Rows[0];
            string arguments = putty.ProgramParameter ?? string.Empty;
            foreach (DataColumn column in servers.Columns)
                arguments = arguments.Replace("{" + column.ColumnName + "}", Convert.ToString(server[column]));
            Process.Start(new ProcessStartInfo(putty.SQLName.Trim(), arguments) { UseShellExecute = true });
        }

        /// <summary>
        /// Fetches the program's combos and their sources for the current company, once; the
        /// result stays on the program until bCombosInited is reset (a company change).
        /// </summary>
        public static void InitComboData(MyjalvoTraSystem program)
        {
            if (program == null || (program.bCombosInited && program.TableEditdata != null))
                return;
            MyProgramData data = MDIMain.GetProgramData(program.ID, Helper.company.Id, "@Company", Helper.company.Id);
            program.TableEditdata = new MyTableEditData
            {
                Combos = data?.Combos,
                ComboSources = data?.ComboSources ?? new DataSet(),
                ProgramId = program.ID
            };
            program.bCombosInited = true;
        }

        /// <summary>The program's combos (null when it has none).</summary>
        public static MyjalvoTraCombo[] GetCombos(MyjalvoTraSystem program)
        {
            InitComboData(program);
            return program.TableEditdata.Combos;
        }

        /// <summary>The program's combo sources: one table per combo, named after the combo's ColumnName.</summary>
        public static DataSet GetComboSources(MyjalvoTraSystem program)
        {
            InitComboData(program);
            return program.TableEditdata.ComboSources;
        }

        /// <summary>
        /// Loads the combo sources of a program's table edit data again (only the combos, not the
        /// rows) and puts them in the data and in the program's cache.
        /// </summary>
        public static void RefreshComboSources(MyTableEditData data, int programId)
        {
            byte[] bytes = Helper.ZalmenixData.GetTableEditDataZipped2(false, true, programId, Helper.company.Id,
                new string[] { "" }, false, Helper.GetDefaultParameters().ToArray());
            MyTableEditData fresh = DecompressTableEditData(bytes, null);
            if (fresh == null)
                return;
            data.ComboSources = fresh.ComboSources;
            if (fresh.Combos != null)
                data.Combos = fresh.Combos;
            var program = Helper.loginResult?.jalvoTras?.FirstOrDefault(p => p.ID == programId);
            if (program?.TableEditdata != null)
            {
                program.TableEditdata.Combos = data.Combos;
                program.TableEditdata.ComboSources = data.ComboSources;
            }
        }

        /// <summary>
        /// Unpacks table edit data the order service sent; the combos named in precreatedCombos
        /// (by lower-cased SQLName) are handed their source table. Null stays null.
        /// </summary>
        public static MyTableEditData DecompressTableEditData(byte[] data, Dictionary<string, Action<DataTable>> precreatedCombos)
        {
            return data == null ? null : MyTableEditData.Decompress(data, precreatedCombos);
        }

        /// <summary>
        /// The input parameters of the program's stored procedure, for the ribbon's parameter
        /// fields; empty for a program that is not a stored procedure.
        /// </summary>
        public static List<SQLParameterInfoDisplay> GetSQLSeverInputParameters(MyjalvoTraSystem program)
        {
            var result = new List<SQLParameterInfoDisplay>();
            if (program == null || program.CommandType != MyjalvoTraSystem.COMMAND_TYPE_STORED)
                return result;
            MySqlStoredInfo info = MDIMain.GetStoredInputParameters(program.SQLName, program.ID);
            if (info?.Parameters != null)
                result.AddRange(info.Parameters.Select(p => new SQLParameterInfoDisplay(p)));
            return result;
        }
    }

    /// <summary>
    /// Flags of a program that come with its row of the program table (MyjalvoTraSystem.Row) and
    /// have no member of their own.
    /// </summary>
    public static class MyjalvoTraSystemRowExtensions
    {
        extension(MyjalvoTraSystem program)
        {
            /// <summary>Whether the program's BeforeOpen commands run before its data loads; null when the row has no such value.</summary>
            public bool? ExecuteBeforeOpen => GetFlag(program, "ExecuteBeforeOpen");

            /// <summary>Whether the program's AfterOpen commands run after its data loaded; null when the row has no such value.</summary>
            public bool? ExecuteAfterOpen => GetFlag(program, "ExecuteAfterOpen");
        }

        private static bool? GetFlag(MyjalvoTraSystem program, string column)
        {
            DataRow row = program?.Row;
            if (row == null || !row.Table.Columns.Contains(column))
                return null;
            return HelperWeb.getNullable<bool>(row, column);
        }
    }
}

/*
 * Chooses the extension number to hand out for a table. It treats the operator's
 * ExtensionStartNumbers rows, ordered by StartNo, as consecutive ranges. GetNewExtensionIfExceeded
 * keeps a proposed number that lies inside the table's range or above its overflow start, and
 * otherwise replaces it with the overflow start from GetExtentionStartIfExceeded. The start-number
 * table is queried once, on first use, through MDIMain and needs Helper.loginResult to exist then.
 * ReservedExtensions is loaded when the type is initialised.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalvoTra.Classes
{
    public class ExtensionNumberHelper
    {
        /// <summary>
        /// Cached in a static field for the life of the process; nothing in this class resets it.
        /// </summary>
        private static DataTable dtExtensionStartNumbers = null;
        /// <summary>
        /// Filled once during type initialisation. Later changes to ReservedExtensions rows are not
        /// picked up unless the list is reassigned.
        /// </summary>
        public static List<int> ReservedExtensions = GetReservedExtentions();

        private static DataTable ExtensionStartNumbers
        {
            get
            {
                if (dtExtensionStartNumbers == null)
                {
                    dtExtensionStartNumbers = MDIMain.GetDataTable("SELECT TableName,StartNo FROM ExtensionStartNumbers WITH (NOLOCK) WHERE " +
                                               "WLOperatorID =  " + Helper.loginResult.System.WLOperatorId.ToString() + " " +
                                               "ORDER BY StartNo ");
                }
                return dtExtensionStartNumbers;
            }
        }

        /// <summary>
        /// Gives the overflow start for a table. From GetExtensionStartNo, 4000 gives 40000, 1
        /// gives 100000, 200 gives 200000 and 600 gives 600000. Any other start n gives 10n + 100,
        /// so 8000 gives 80100.
        /// </summary>
        private static int GetExtentionStartIfExceeded(string tableName)
        {
            //Exceeded extension always use the first extension setting
            int startNo = MDIMain.GetExtensionStartNo(tableName,0,false);
            int startNoIfExceeded = 0;
            if (startNo == 4000)
            {
                startNoIfExceeded = startNo * 10;
            }
            else if (startNo == 1)
            {
                startNoIfExceeded = 100000;
            }
            //Means switch board
            else if (startNo == 200 || startNo == 600)
            {
                startNoIfExceeded = startNo * 1000;
            }
            else
            {
                startNoIfExceeded = (startNo * 10) + 100;
            }

            return startNoIfExceeded;
        }

        /// <summary>
        /// For example, with start 8000 and range 8000–8100 the overflow start is 80100. 80150 is
        /// above it and is returned as is. 8050 lies in range and is kept. 8100 reaches the
        /// exclusive end, so 80100 is returned.
        /// </summary>
        public static int GetNewExtensionIfExceeded(string tableName, int extentionNext)
        {
            int startNoIfExceeded = GetExtentionStartIfExceeded(tableName);

            if (extentionNext > startNoIfExceeded)
            {
                return extentionNext;
            }

            // A table with no ExtensionStartNumbers row gets null here, and the proposed number is
            // returned unchanged.
            Tuple<int,int> extension = GetExtensionRange(tableName);

            if (extension != null &&
                IsExtensionExceed(tableName,extentionNext, extension.Item1, extension.Item2))
            {
                //TableName extention has exceeded limit. Assign extenstion start number with zero e.g. 8000 -> 80000
                extentionNext = startNoIfExceeded; //Assinging external number GetExtentionStartIfExceeded(SHOP) for Shop extension 8000- 8100
            }
            return extentionNext;
        }

        private static bool IsExtensionTableExist(string tableName)
        {
            return ExtensionStartNumbers.Select("TableName = '" + tableName + "'").Any();
        }

        /// <summary>
        /// True when the number is below the overflow start and outside [startNo, endNo). The end
        /// is exclusive, and &amp;&amp; binds tighter than ||, so endNo -1 disables the upper
        /// bound.
        /// </summary>
        private static bool IsExtensionExceed(string tableName,int extention, int startNo, int endNo)
        {
            int startNoIfExceeded = GetExtentionStartIfExceeded(tableName);
            return extention < startNoIfExceeded && (extention < startNo || extention >= endNo && endNo != -1);
        }
        
        /// <summary>
        /// The start comes from the table's first matching row, and the end from the next row's
        /// StartNo; the last row gets start + 100. Start 1 always ends at 100. A range wider than
        /// 100 is cut to start + 100 unless it starts at 200, 600 or 4000. For example, 3000
        /// followed by 4000 becomes 3000–3100, while 200 followed by 600 keeps 200–600.
        /// </summary>
        private static Tuple<int,int> GetExtensionRange(string tableName)
        {
            if (!IsExtensionTableExist(tableName))
            {
                return null;
            }

            int startNo = 0;
            int endNo = -1;

            for (int i = 0; i < ExtensionStartNumbers.Rows.Count; i++)
            {
                //get table extension start no
                if (ExtensionStartNumbers.Rows[i].Field<string>("TableName").IsEquals(tableName))
                {
                    startNo = ExtensionStartNumbers.Rows[i].Field<int>("StartNo");
                    //get next extension start
                    if (i + 1 < ExtensionStartNumbers.Rows.Count)
                    {
                        endNo = ExtensionStartNumbers.Rows[i + 1].Field<int>("StartNo");
                    }
                    break;
                }
            }

            int maxEndNo = 100;
            if (endNo == -1)
            {
                endNo = startNo + maxEndNo;
            }

            if (startNo == 1)
            {
                endNo = 100; // table user
            }
            else if (endNo - startNo > maxEndNo && startNo != 200 &&
                startNo != 600 &&
                startNo != 4000)
            {
                endNo = startNo + maxEndNo;
            }
            return new Tuple<int, int>(startNo, endNo);
        }

        /// <summary>
        /// Reads every row of ReservedExtensions, converting Extension to int.
        /// </summary>
        private static List<int> GetReservedExtentions()
        {
            List<int> reservedExtensions = MDIMain.GetDataTable("SELECT Extension FROM ReservedExtensions WITH (NOLOCK)").AsEnumerable()
                                                             .Select(ext => ext.Field<int>("Extension")).ToList();
            return reservedExtensions;
        }

        public static bool IsReservedExtension(int extension)
        {
            bool result = false;
            if (ReservedExtensions.Contains(extension))
            {
                result = true;
            }
            return result;
        }
    }
}

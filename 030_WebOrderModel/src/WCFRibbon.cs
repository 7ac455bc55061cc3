/*
 * Describes one ribbon control: where it sits (tab, group and sort order), what it runs (Command
 * and DisableSQLCommand) and its icon. It is either deserialized through its protobuf tags or
 * built from a DataRow. ColumnType and RibbonType read its int codes as enums. Parameter and the
 * cached bitmap are not serialized.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using ProtoBuf;

namespace WebOrderModel
{
    [ProtoContract]
    public class MyjalvoTraRibbon
    {
        [ProtoMember(1)]
        public int ID { get; set; }
        [ProtoMember(2)]
        public int ERPID { get; set; }
        [ProtoMember(3)]
        public int FormTypeID { get; set; }
        [ProtoMember(4)]
        public String RibbonTab { get; set; }
        [ProtoMember(5)]
        public String GroupName { get; set; }
        [ProtoMember(6)]
        public String Name { get; set; }
        [ProtoMember(7)]
        public int? Sort { get; set; }
        [ProtoMember(8)]
        public int ERPColumnType { get; set; }
        [ProtoMember(9)]
        public bool? Horisontal { get; set; }
        [ProtoMember(10)]
        public int ControlType { get; set; }
        [ProtoMember(11)]
        public String Command { get; set; }
        [ProtoMember(12)]
        public String DisableSQLCommand { get; set; }
        [ProtoMember(13)]
        public byte[] Icon { get; set; }
        [ProtoMember(14)]
        public bool? NeverDisabled { get; set; }
        [ProtoMember(15)]
        public bool AutoRefresh { get; set; }

        [ProtoMember(16)]
        public string ShortCutKey { get; set; }

        [ProtoMember(17)]
        public string DropDownButtonName { get; set; }

        public Object Parameter { get; set; }

        Bitmap bmp = null;

        public MyjalvoTraRibbon()
        {

        }
        /// <summary>
        /// Command, DisableSQLCommand and GroupName read DBNull as an empty string. The four ints
        /// are cast directly, so those columns must hold non-null ints. The other columns go
        /// through HelperWeb, where DBNull becomes the type's default: Horisontal and NeverDisabled
        /// become false rather than null, while Sort uses getNullable and stays null.
        /// </summary>
        public MyjalvoTraRibbon(DataRow row)
        {
            this.Command = row["Command"].ToString();
            this.ControlType = (int)row["ControlType"];
            this.DisableSQLCommand = row["DisableSQLCommand"].ToString();
            this.ERPColumnType = (int)row["ERPColumnType"];
            this.ERPID = (int)row["ERPID"];
            this.FormTypeID = (int)row["FormTypeID"];
            this.GroupName = row["GroupName"].ToString();
            this.Horisontal = HelperWeb.getValue<bool>(row, "Horisontal");
            this.Icon = HelperWeb.getValue<byte[]>(row, "Icon");
            this.ID = HelperWeb.getValue<int>(row, "ID");
            this.Name = HelperWeb.getValue<string>(row, "Name");
            this.NeverDisabled = HelperWeb.getValue<bool>(row, "NeverDisabled");
            this.RibbonTab = HelperWeb.getValue<string>(row, "RibbonTab");
            this.Sort = HelperWeb.getNullable<int>(row, "Sort");
            this.AutoRefresh = HelperWeb.getValue<bool>(row, "AutoRefresh");
            this.ShortCutKey = HelperWeb.getValue<string>(row, "ShortCutKey");
            this.DropDownButtonName = HelperWeb.getValue<string>(row, "DropDownButtonName");
        }

        /// <summary>
        /// The cast has no range check, so an unknown number gives an enum value that has no name.
        /// </summary>
        public EnumColumntypes ColumnType
        {
            get
            {
                return (EnumColumntypes)this.ERPColumnType;
            }
        }
        /// <summary>
        /// The setter writes straight to ControlType, so the two always agree.
        /// </summary>
        public EnumRibonTypes RibbonType
        {
            get
            {
                return (EnumRibonTypes)this.ControlType;
            }
            set
            {
                this.ControlType = (int)value;
            }

        }
        public bool IsFilterOrGroup()
        {
            return this.ColumnType == EnumColumntypes.Grouping || this.ColumnType == EnumColumntypes.Filter;
        }


        /// <summary>
        /// A null Horisontal counts as not horizontal.
        /// </summary>
        public bool IsHorizontal
        {
            get
            {
                return (this.Horisontal != null && this.Horisontal.Value);
            }
        }

        /// <summary>
        /// Decodes Icon once and keeps the bitmap, returning null when there is no icon; a later
        /// change to Icon does not replace the cached bitmap. The MemoryStream is not disposed,
        /// because a GDI+ Bitmap needs its stream for its whole lifetime.
        /// </summary>
        public Image GetImage()
        {
            if (bmp == null && this.Icon != null)
                bmp = new Bitmap(new MemoryStream(this.Icon));
            return bmp;
        }
        public override string ToString()
        {
            return this.Name;
        }
    }


}

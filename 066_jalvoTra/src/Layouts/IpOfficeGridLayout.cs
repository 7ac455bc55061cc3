using System.Collections.Generic;
using System.IO;
using System.Linq;
using jalvoTra;

namespace IpOffice.zalmeNixColumnLayout
{
    /// <summary>
    /// The grid layout file (*.dat): the saved layout of each program, one entry per ProgramId,
    /// written with protobuf as Rad3Program declares its saved members.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class IpOfficeGridLayout
    {
        [ProtoBuf.ProtoMember(1)]
        public List<Rad3Program> Programs { get; set; } = new List<Rad3Program>();

        public static IpOfficeGridLayout Load(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                return ProtoBuf.Serializer.Deserialize<IpOfficeGridLayout>(stream);
            }
        }

        public void Save(string file)
        {
            using (FileStream stream = File.Create(file))
            {
                ProtoBuf.Serializer.Serialize(stream, this);
            }
        }

        /// <summary>
        /// Gives a newly opened program the saved layout of its program (grid, filters, search,
        /// columns), if this file holds one, and gives back that saved entry (the program itself
        /// when none is saved).
        /// </summary>
        public Rad3Program ReplaceProgram(Rad3Program radprogram)
        {
            if (Programs == null || radprogram?.program == null)
                return radprogram;
            Rad3Program saved = Programs.FirstOrDefault(p => p.ProgramId == radprogram.program.ID);
            if (saved == null || ReferenceEquals(saved, radprogram))
                return radprogram;
            radprogram.GridLayout = saved.GridLayout;
            radprogram.RibbonFilters = saved.RibbonFilters;
            radprogram.ToolWindowFilters = saved.ToolWindowFilters;
            radprogram.Search = saved.Search;
            radprogram.FilterStr = saved.FilterStr;
            radprogram.FilterParameters = saved.FilterParameters;
            radprogram.DataColumns = saved.DataColumns;
            radprogram.AutoExpandGroups = saved.AutoExpandGroups;
            radprogram.CustomLayout = saved.CustomLayout;
            radprogram.ShowGroupPanel = saved.ShowGroupPanel;
            radprogram.ShowRowFilter = saved.ShowRowFilter;
            return saved;
        }
    }
}

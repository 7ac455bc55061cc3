/*
 * Attaches one widget control, with a parameter string, to an entry identified by JalvoTraID.
 */
namespace ErpService.Contracts.DTO
{
    public class MyjalvoTraWidgetDTO
    {
        public int ID { get; set; }
        public int JalvoTraID { get; set; }
        public int WidgetControlID { get; set; }
        public string Parameter { get; set; }
    }
}

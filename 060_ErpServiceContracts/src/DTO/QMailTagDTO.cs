/*
 * Describes one tag: its QMailTagType, name, value, an integer value ID and a description.
 */
namespace ErpService.Contracts.DTO
{
    public class QMailTagDTO
    {
        public QMailTagType TagType { get; set; }
        public string TagName { get; set; }
        public string TagValue { get; set; }
        public int TagValueID { get; set; }
        public string TagDescription { get; set; }
    }
}

/*
 * Holds a function-key document id, an optional label length cap and a description.
 */
namespace VirtualPBXNew
{
    public class PhoneTypeTemplateInfo
    {
        public int FuncKeyDocRecId { get; set; }
        public int? FuncKeyLabelMaxLen { get; set; }

        public string Description { get; set; }       
    }
}

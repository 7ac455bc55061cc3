/*
 * Holds a file for a WLOperatorID: its name, a byte array named FileNameBytes and a description.
 */
namespace ErpService.Contracts.DTO
{
    public class QMailAttachedFileDTO
    {
        public int WLOperatorID { get; set; }
        public string FileName { get; set; }
        public byte[] FileNameBytes { get; set; }
        public string Description { get; set; }
    }
}

/*
 * Holds one attached file for a WLOperatorID: an ID, a file name and a byte array named
 * FileNameBytes.
 */
namespace ErpService.Contracts.DTO
{
    public class JalvoTraAttachedFilesDTO
    {
        public int Id { get; set; }

        public int WLOperatorID { get; set; }

        public string FileName { get; set; }

        public byte[] FileNameBytes { get; set; }
    }
}

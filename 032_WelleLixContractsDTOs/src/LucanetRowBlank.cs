/*
 * Plain data row of text and numeric id properties, without logic.
 */
namespace WelleLix.Contracts.DTOs
{
    public class LucanetRowBlank
    {
        public long? LucanetId { get; set; }
        public string Kontractno { get; set; }
        public string KBProdukt { get; set; }
        public string Produkt { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads 0, whereas the nullable ids stay null.
        /// </summary>
        public long KBProduktId { get; set; }
        public long? ProduktId { get; set; }
        public string Periode { get; set; }
    }
}

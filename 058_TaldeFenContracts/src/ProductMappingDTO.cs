/*
 * Holds one mapping row with audit fields; every property is a plain auto-property, so IDs, names
 * and timestamps are only as consistent as whoever fills them.
 */
using System;

namespace TaldeFen.Contracts
{
    /// <summary>
    /// Maps a Zenranix product identifier to a product for one white-label operator.
    /// </summary>
    public class ProductMappingDTO
    {
        public int ID {
            get; set; }

        public int WlOperatorID {
            get; set; }

        public string WlOperatorName {
            get; set; }

        public string Description {
            get; set; }

        public string ZenranixProductIdentifier {
            get; set; }

        public int ProductID {
            get; set; }

        public string ProductName {
            get; set; }

        /// <summary>
        /// Created and LastEdit are non-nullable, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime Created {
            get; set; }

        public string CreatedUser {
            get; set; }

        public DateTime LastEdit {
            get; set; }

        public string LastEditUser {
            get; set; }
    }
}

/*
 * Defines an offer status with a name, a description, a LockFile flag and audit fields. OfferDTO
 * carries an OfferStatusId and a status name of the same kind.
 */
using System;

namespace OfferSystem.Contracts.DTOs
{
    public class OfferStatusDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool LockFile { get; set; }
        public DateTime Created { get; set; }
        public string CreatedUser { get; set; }
        public DateTime LastEdit { get; set; }
        public string LastEditUser { get; set; }
    }
}

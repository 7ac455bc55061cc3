/*
 * Holds one address as five strings and gives it value equality. Equals compares the fields one by
 * one, and GetHashCode XORs their hashes. Two instances that Equals accepts always get the same
 * hash, so the type can serve as a dictionary key or hash set entry.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class ExternalAdressDTO : IEquatable<ExternalAdressDTO>
    {
        public string Vejkode { get; set; }
        public string Vejnavn { get; set; }
        public string Postnr { get; set; }
        public string Postnrnavn { get; set; }
        public string Kommunekode { get; set; }

        public bool Equals(ExternalAdressDTO other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // Every field goes through string.Equals, so null values compare as values.
            return string.Equals(Kommunekode, other.Kommunekode) &&
                   string.Equals(Vejkode, other.Vejkode) &&
                   string.Equals(Vejnavn, other.Vejnavn) &&
                   string.Equals(Postnr, other.Postnr) &&
                   string.Equals(Postnrnavn, other.Postnrnavn);
        }

        public override int GetHashCode()
        {
            int hashKommunekode = Kommunekode == null ? 0 : Kommunekode.GetHashCode();
            int hashVejkode = Vejkode == null ? 0 : Vejkode.GetHashCode();
            int hashVejnavn = Vejnavn == null ? 0 : Vejnavn.GetHashCode();
            // A null field hashes to 0; Postnr also hashes empty or whitespace to 0.
            int hashPostnr = string.IsNullOrWhiteSpace(Postnr) ? 0 : Postnr.GetHashCode();
            int hashPostnrnavn = Postnrnavn == null ? 0 : Postnrnavn.GetHashCode();

            // XOR ignores which field a value came from. Vejkode "a" with Vejnavn "b" hashes the
            // same as the swapped pair, and two fields holding the same string cancel to 0. Equals
            // still tells such instances apart.
            return hashKommunekode ^ hashVejkode ^ hashVejnavn ^ hashPostnr ^ hashPostnrnavn;
        }
    }
}

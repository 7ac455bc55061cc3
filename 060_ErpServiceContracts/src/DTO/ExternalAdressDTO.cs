using System;

namespace ErpService.Contracts.DTO
{
    /// <summary>
    /// Value equality over the five address strings.
    /// </summary>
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

            // Postnr goes through string.Equals; the other fields call Equals on the instance's
            // own value.
            return Kommunekode.Equals(other.Kommunekode) &&
                   Vejkode.Equals(other.Vejkode) &&
                   Vejnavn.Equals(other.Vejnavn) &&
                   string.Equals(Postnr, other.Postnr) &&
                   Postnrnavn.Equals(other.Postnrnavn);
        }

        public override int GetHashCode()
        {
            int hashKommunekode = Kommunekode.GetHashCode();
            int hashVejkode = Vejkode.GetHashCode();
            int hashVejnavn = Vejnavn.GetHashCode();
            // Only Postnr is normalised: null, empty or whitespace hashes to 0.
            int hashPostnr = string.IsNullOrWhiteSpace(Postnr) ? 0 : Postnr.GetHashCode();
            int hashPostnrnavn = Postnrnavn.GetHashCode();

            // An XOR of the field hashes; equal field hashes cancel each other.
            return hashKommunekode ^ hashVejkode ^ hashVejnavn ^ hashPostnr ^ hashPostnrnavn;
        }
    }
}

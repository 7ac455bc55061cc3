/*
 * Holds one address as two nullable integer codes and three strings, and gives it value equality.
 * Equals compares all five fields, and GetHashCode XORs their hashes, so two instances Equals
 * accepts get the same hash and can share a dictionary or hash set.
 */
using System;

namespace ErpService.Contracts.DTO
{
    public class AddressDTO : IEquatable<AddressDTO>
    {
        public int? KomKod { get; set; }
        public int? VejKod { get; set; }
        public string VejAdrNavn { get; set; }
        public string PostNr { get; set; }
        public string PostDistTxt { get; set; }

        public bool Equals(AddressDTO other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;


            // Nullable Equals counts two empty codes as equal and an empty code against a value as
            // unequal. Static string.Equals is ordinal and also matches two nulls.
            return KomKod.Equals(other.KomKod) &&
                   VejKod.Equals(other.VejKod) &&
                   string.Equals(VejAdrNavn, other.VejAdrNavn) &&
                   string.Equals(PostNr, other.PostNr) &&
                   string.Equals(PostDistTxt, other.PostDistTxt);
        }

        public override int GetHashCode()
        {
            int hashKomKod = KomKod.GetHashCode();
            int hashVejKod = VejKod.GetHashCode();
            int hashVejAdrNavn = VejAdrNavn == null ? 0 : VejAdrNavn.GetHashCode();
            int hashPostNr = string.IsNullOrWhiteSpace(PostNr) ? 0 : PostNr.GetHashCode();
            int hashPostDistTxt = string.IsNullOrWhiteSpace(PostDistTxt) ? 0 : PostDistTxt.GetHashCode();

            // With KomKod 101 and every other field null, the result is 101, because an empty int?
            // and each null string give 0. An empty or whitespace PostNr or PostDistTxt also gives
            // 0.
            return hashKomKod ^ hashVejKod ^ hashVejAdrNavn ^ hashPostNr ^ hashPostDistTxt;
        }
    }
}

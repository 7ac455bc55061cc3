/*
 * Holds a phone number with its description, set through the constructor or the properties.
 */
namespace jalvoTra.Classes
{
    public class PhoneNumberDetail
    {
        public PhoneNumberDetail()
        {}

        public PhoneNumberDetail(string number, string description)
        {
            Number = number;
            Description = description;
        }

        public string Number { get; set; }

        public string Description { get; set; }
    }
}

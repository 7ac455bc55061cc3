/*
 * A profile that can be assigned to mobile numbers, with its type ID and name.
 */
namespace jalvoTra.Mobile.BusinessObjects
{
    public class UsageProfile
    {
        public int ID { get; set; }

        public int ProfileTypeID { get; set; }

        public string Name { get; set; }
    }
}

/*
 * Holds an IP address, its hostname and a table name as settable strings.
 */
namespace BlockedNumbers.Contracts
{
    public class BlockedIpAddress
    {
        public string Ip { get; set; }
        public string Hostname { get; set; }
        public string TableName { get; set; }
    }
}

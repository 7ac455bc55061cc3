/*
 * Data holder carrying a single configuration string in its public Config field.
 */
namespace PhoneConfig
{
    public class FallbackConfigItem
    {
        public string Config;
    }
}

/*
 * Lets configuration be read by an enum member, whose name serves as the lookup key.
 */
using Microsoft.Extensions.Configuration;

namespace jalvoTra
{
    public static class ConfigurationExtension
    {
        public static string GetValue(this IConfiguration configuration, ConfigurationValues configurationValue) => configuration[configurationValue.ToString()];
    }
}

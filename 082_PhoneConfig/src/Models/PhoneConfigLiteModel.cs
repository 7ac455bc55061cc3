using System.Collections.Generic;

namespace PhoneConfig.Models
{
    /// <summary>
    /// A parsed phone configuration: the text itself, its settings by name and its keys.
    /// </summary>
    public class PhoneConfigLiteModel
    {
        public string RawConfig { get; set; }
        public Dictionary<string, string> PhoneSettings { get; set; }
        public List<PhoneFunctionKey> FunctionKeys { get; set; }
    }
}

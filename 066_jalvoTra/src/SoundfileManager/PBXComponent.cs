using System.Collections.Generic;

namespace jalvoTra.SoundfileManager
{
    /// <summary>
    /// One PBX component (a row of a component table such as IVR or Queues) with the sound files
    /// stored under its extension; the target grid binds to these properties.
    /// </summary>
    public class PBXComponent
    {
        public int ID { get; set; }
        public int Company { get; set; }
        public string Name { get; set; }
        /// <summary>Name of the component table the row came from, e.g. "Moh".</summary>
        public string TypeName { get; set; }
        public string Extension { get; set; }
        /// <summary>The extension as a number, so the grid sorts it numerically.</summary>
        public int ExtensionInt { get; set; }
        /// <summary>Sub id the copied or moved file gets at this component.</summary>
        public string SoundSubID { get; set; }
        /// <summary>Language the copied or moved file gets at this component.</summary>
        public string Targetlanguage { get; set; }
        public List<SoundFileObject> SoundFiles { get; set; }
    }
}

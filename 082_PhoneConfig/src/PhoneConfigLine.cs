/*
 * Serializable settings for one phone line or DECT handset: extension, name, credentials, handset
 * ID, ringer and call features such as DND and call forwarding. The Description attributes give
 * display text for property-grid style editors and carry no logic.
 */
using System;
using System.ComponentModel;
using PhoneConfig.Models;
using System.Xml.Serialization;
using JavaScriptValidation;
using JavaScriptValidation.Domain;
using System.Web;

namespace PhoneConfig
{
    [Serializable]
    public class PhoneConfigLine
    {
        /// <summary>
        /// Line number of this extension on the phone; no range is enforced here.
        /// </summary>
        [Description("Extension Line No for phone")]
        public int Line { get; set; }

        [Description("Extension Number")]
        public string Extension { get; set; }

        [Description("Extension Name")]
        public string Name { get; set; }

        [Description("Password for Phone")]
        public string Password { get; set; }

        public string UserName { get; set; }

        [Description("Dect Handset ID")]
        public string DectHandsetID { get; set; }

        public string Ringer { get; set; }

        public bool ShowMissedCalls { get; set; }

        [Description("DND for Phone")]
        public bool Dnd { get; set; }

        [Description("Call forward setting for Phone")]
        public string Cfwd { get; set; }

        [Description("If it sets True, default proxy: sip.zalmenix.dk")]
        public bool UseProxy { get; set; }

        [Description("Sip Domain")]
        public string SipDomain { get; set; }
    }
}

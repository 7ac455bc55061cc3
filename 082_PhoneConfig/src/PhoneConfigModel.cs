/*
 * Serializable model of one phone's full configuration. It covers identity (MAC, model, company,
 * white-label operator), lines and DECT bases, speed dials and function keys, network settings
 * such as proxy, SIP port and VLANs, and raw XML fragments for the phonebook, company and local
 * config. The constructor starts SpeedDials as an empty list and stamps TIME. Lines and DectBases
 * start empty through their backing fields, while FunctionKeys stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PhoneConfig.Models;
using System.Xml.Serialization;
using JavaScriptValidation.Domain;
using JavaScriptValidation;

namespace PhoneConfig
{
    [Serializable]

    public class PhoneConfigModel
    {
        private List<PhoneConfigLine> lines = new List<PhoneConfigLine>();

        private List<DectBases> dectBases = new List<DectBases>();

        public PhoneConfigModel()
        {
            SpeedDials = new List<SpeedDial>();
            // Format yyMMddhhmmtt: two-digit year, month, day, 12-hour hour, minutes and the
            // culture's AM/PM designator, which alone tells morning from afternoon; the value is
            // the local time at construction.
            TIME = string.Format("{0:yyMMddhhmmtt}", DateTime.Now);
        }

        [Description("MAC Address of Phone")]
        public string MAC { get; set; }

        [Description("CurrentTime")]
        public string TIME { get; set; }

        [Description("CurrentTime [READONLY]")]
        public int CompanySum { get; set; }
        
        /// <summary>
        /// The MultilineStringEditor lets a property grid edit this XML as multi-line text.
        /// </summary>
        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("XML Configuration for SpeedDials")]
        public string PhonebookConfig { get; set; }

        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("XML Configuration for Company")]
        public string CompanyConfig { get; set; }

        [Description("Company Id")]
        public int Company { get; set; }

        [Description("Enable VPN")]
        public bool EnableVPN { get; set; }

        [Description("SRTP")]
        public bool SRTP { get; set; }

        public List<PhoneConfigLine> Lines
        {
            get => lines;
            set => lines = value;
        }

        public List<DectBases> DectBases
        {
            get => dectBases;
            set => dectBases = value;
        }

        [Description("Proxy Server")]
        public string Proxy { get; set; }

        [Description("SIP Port Number")]
        public int SIPPort { get; set; }

        [Description("Registartion start date")]
        public string HandsetRegistrationStart { get; set; }

        public bool Use24HourFormat { get; set; }

        public bool CallWaiting { get; set; }

        public string Timezone { get; set; }

        /// <summary>
        /// These codes match those produced by PhoneConfigHelper.GetShortNameLanguage.
        /// </summary>
        [Description("Language for Phone (da => Danish, en => English, es => Spanish, de => German, se => Swedish, nl => Dutch, fr => French ")]
        public string Language { get; set; }

        [Description("Type of Phone")]
        public string Model { get; set; }

        [Description("WLOperator Name")]
        public string WhiteLabel { get; set; }

        [Description("WLOperator ID")]
        public int wloperatorID { get; set; }

        public string VoiceVLAN { get; set; }

        public string PCVLAN { get; set; }

        [Description("Local XML Configuration")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LocalConfig { get; set; }

        public string ipnsystem { get; set; }

        [Description("SpeedDial Setting for Phone")]
        public List<SpeedDial> SpeedDials { get; set; }

        public List<PhoneFunctionKey> FunctionKeys { get; set; }

        [Description("Function Key Count")]
        public int FuncKeyCount { get; set; }

        [Description("SideCar Key Count")]
        public int SideCarCount { get; set; }

        [Description("Value of NoPickupFkeys")]
        public int NoPickupFkeys { get; set; }

        public string UserAgent { get; set; }

        /// <summary>
        /// Gives the same result as PhoneConfigHelper.ToUnicode, reachable from a model instance.
        /// </summary>
        public string ToUnicode(string str)
        {
           return PhoneConfigHelper.ToUnicode(str);
        }
    }
}

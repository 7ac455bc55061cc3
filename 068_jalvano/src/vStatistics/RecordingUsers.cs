using System;
using System.Xml.Serialization;

namespace jalvano.vStatistics
{
    [Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [XmlType(Namespace = "http://tempuri.org/")]
    public enum RecordingUsers
    {
        ipoffice,
        minside,
    }
}

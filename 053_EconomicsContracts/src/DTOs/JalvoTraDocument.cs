/*
 * Maps a JSON object onto a document record holding a name, a RecId, the email sender, recipients,
 * subject and body, and a language.
 */
using System.Text.Json.Serialization;

namespace Economics.Contracts.DTOs
{
    public class JalvoTraDocument
    {

        /// <summary>
        /// JsonPropertyName fixes each JSON key for System.Text.Json; most keys are camelCase, but
        /// WLOperatorID keeps its exact casing, and matching uses these keys rather than the C#
        /// names.
        /// </summary>
        [JsonPropertyName("id")]
        public int ID { get; set; }
        [JsonPropertyName("WLOperatorID")]
        public int WLOperatorID { get; set; }

        [JsonPropertyName("name")]
        public string Name { get; set; }

        [JsonPropertyName("recId")]
        public int RecId { get; set; }

        [JsonPropertyName("emailFrom")]
        public string EmailFrom { get; set; }

        [JsonPropertyName("emailTo")]
        public string EmailTo { get; set; }

        [JsonPropertyName("emailBcc")]
        public string EmailBcc { get; set; }

        [JsonPropertyName("emailSubject")]
        public string EmailSubject { get; set; }

        [JsonPropertyName("emailBody")]
        public string EmailBody { get; set; }

        [JsonPropertyName("language")]
        public string Language { get; set; }
    }
}

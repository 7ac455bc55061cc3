/*
 * Describes a JSON error body, read from the top down. EconomicError holds the summary, and its
 * errors list holds per-customer groups whose customer object lists field-level messages. No
 * member has an ignore condition, so writing one out emits every key, including nulls and zeros.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Economic.ThirdPartyModels.Models
{
    public class EconomicError
    {
        [JsonPropertyName("message")]
        public string Message { get; set; }

        [JsonPropertyName("errorCode")]
        public string ErrorCode { get; set; }

        [JsonPropertyName("developerHint")]
        public string DeveloperHint { get; set; }

        [JsonPropertyName("logId")]
        public string LogId { get; set; }

        [JsonPropertyName("httpStatusCode")]
        public int HttpStatusCode { get; set; }

        /// <summary>
        /// Each list item is read through its customer key; any other key in an item is skipped and
        /// leaves CustomerErrors null.
        /// </summary>
        [JsonPropertyName("errors")]
        public List<EconomicCustomerErrors> Errors { get; set; }

        [JsonPropertyName("logTime")]
        public DateTime LogTime { get; set; }

        [JsonPropertyName("schemaPath")]
        public string SchemaPath { get; set; }

        [JsonPropertyName("errorCount")]
        public int ErrorCount { get; set; }
    }

    public class EconomicCustomerErrors
    {
        [JsonPropertyName("customer")]
        public EconomicErrorList CustomerErrors { get; set; }
    }

    public class EconomicErrorList
    {
        [JsonPropertyName("errors")]
        public List<EconomicErrorMessage> Errors { get; set; }
    }

    public class EconomicErrorMessage
    {
        [JsonPropertyName("propertyName")]
        public string PropertyName { get; set; }

        [JsonPropertyName("errorMessage")]
        public string Message { get; set; }

        [JsonPropertyName("errorCode")]
        public string ErrorCode { get; set; }

        /// <summary>
        /// InputValue is an int, so inputValue must be a JSON integer; a string or a fractional
        /// number makes deserialization throw.
        /// </summary>
        [JsonPropertyName("inputValue")]
        public int InputValue { get; set; }

        [JsonPropertyName("developerHint")]
        public string DeveloperHint { get; set; }
    }
}

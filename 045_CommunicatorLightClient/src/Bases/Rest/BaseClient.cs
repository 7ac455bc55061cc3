using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

namespace Communicator.Light.Client.Bases.Rest
{
    /// <summary>
    /// Shared helpers of the REST clients.
    /// </summary>
    public abstract class BaseClient
    {
        /// <summary>
        /// The body as UTF-8 JSON; the request classes name their fields with JsonProperty.
        /// </summary>
        protected HttpContent GetContent(object body)
        {
            var json = JsonConvert.SerializeObject(body);

            return new StringContent(json, Encoding.UTF8, "application/json");
        }
    }
}

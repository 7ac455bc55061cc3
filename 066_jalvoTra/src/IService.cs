using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace jalvoTra
{
    /// <summary>
    /// Interface for general catching of GET requests
    /// </summary>
    [ServiceContract]
    public interface IService
    {
        /// <summary>
        /// The wildcard template sends every GET path below the root to this one method, with the
        /// whole remaining path in arguments. The bare body style returns the stream as the raw
        /// response.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/{*arguments}")]
        System.IO.Stream Get(string arguments);
    }
}

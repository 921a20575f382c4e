/*
 * Declares a service that supplies an HttpClientHandler for building HttpClient instances.
 */
using System.Net.Http;

namespace ObvaTia
{
    public interface IHttpClientHandlerService
    {
        HttpClientHandler GetInsecureHandler();
    }
}

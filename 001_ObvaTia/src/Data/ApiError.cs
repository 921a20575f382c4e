/*
 * Holds the message that handleResponse reads from a failed response's JSON body.
 */
namespace ObvaTia.Data
{
    public class ApiError
    {
        public string error { get; set; }
    }
}

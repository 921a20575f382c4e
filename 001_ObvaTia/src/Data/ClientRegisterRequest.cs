using System;

namespace ObvaTia.Data
{
    /// <summary>
    /// Registration body serialized as JSON with lowercase property names.
    /// </summary>
    public class ClientRegisterRequest
    {
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public string confirmPassword { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}

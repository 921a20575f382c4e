namespace ObvaTia.Models
{
    /// <summary>
    /// A KYC document; a blank Path means nothing is uploaded yet.
    /// </summary>
    public class Document
    {
        public string _id { get; set; }
        public string Type { get; set; }
        public string Number { get; set; }
        public string Path { get; set; }
        public string Format { get; set; }
        public bool Uploaded { get; set; }
    }
}

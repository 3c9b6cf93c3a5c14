/*
 * Plain holder for an HTTP reply: the status code and text, the body bytes, the headers and the
 * content type.
 */
namespace PlayerIOClient.Internal {
    internal class HttpResponse {
        public int StatusCode;
        public string StatusText;
        public byte[] Content;
        public System.Collections.Generic.Dictionary<string,string> Headers;
        public string ContentType;
    }
}

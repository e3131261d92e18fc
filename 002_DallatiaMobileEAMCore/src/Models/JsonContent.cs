/*
 * HttpContent that writes any object as JSON using Json.NET. The object is held until the request
 * body is sent, so changes made to it after construction show up in the output.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Dallatia.Mobile.EAM.Core.Models
{
    public class JsonContent : HttpContent
    {
        /// <summary>
        /// Shared static serializer with default settings, used for every instance.
        /// </summary>
        private static readonly JsonSerializer _serializer = new JsonSerializer();

        private readonly object _object;

        public JsonContent(object obj)
        {
            Headers.ContentType = new MediaTypeHeaderValue("application/json");
            _object = obj;
        }

        /// <summary>
        /// Reporting an unknown length means the handler cannot set Content-Length up front and
        /// sends the body without it, for example chunked.
        /// </summary>
        protected override bool TryComputeLength(out long length)
        {
            length = -1;
            return false;
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            return Task.Factory.StartNew(() =>
            {
                // The UTF-8 encoding is written without a byte-order mark. leaveOpen is true so
                // that disposing the writer flushes the text but leaves the HTTP stream for the
                // handler to close.
                using (var sw = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
                using (var jtw = new JsonTextWriter(sw))
                {
                    _serializer.Serialize(jtw, _object);
                }
            });
        }
    }
}

// Stand-in for UnityEngine.WWWForm: form fields encoded as application/x-www-form-urlencoded, or as
// multipart/form-data once binary data is added; repeated names are kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<(string name, byte[] value, bool binary)> fields = new List<(string, byte[], bool)>();
        private readonly string boundary = "form-boundary-" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) => fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), false));

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        /// <summary>
        /// Unity's version also takes an optional file name and MIME type; this one takes neither,
        /// so every part gets its field name plus ".dat" and application/octet-stream.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents) => fields.Add((fieldName, contents, true));

        private bool multipart => fields.Any(f => f.binary);

        public Dictionary<string, string> headers => new Dictionary<string, string>
        {
            ["Content-Type"] = multipart ? "multipart/form-data; boundary=" + boundary : "application/x-www-form-urlencoded"
        };

        public byte[] data
        {
            get
            {
                if (!multipart)
                    return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.name) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.value)))));
                var body = new MemoryStream();
                void Write(string text) => body.Write(Encoding.UTF8.GetBytes(text));
                foreach (var entry in fields)
                {
                    Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + entry.name + "\"");
                    Write(entry.binary ? "; filename=\"" + entry.name + ".dat\"\r\nContent-Type: application/octet-stream\r\n\r\n" : "\r\n\r\n");
                    body.Write(entry.value);
                    Write("\r\n");
                }
                Write("--" + boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }
}

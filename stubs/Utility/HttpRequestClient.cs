// Stand-in for the maker's utility library (NORVAVAN.Utility): JSON over HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;

namespace NORVAVAN.Utility
{
    public static class HttpRequestClient
    {
        /// <summary>
        /// GET url with the query values (URL-encoded) and the headers; reads the JSON answer into T. Errors are thrown.
        /// </summary>
        public static T JsonGet<T>(string url, Dictionary<string, string> query, List<KeyValuePair<string, string>> headers)
        {
            StringBuilder address = new StringBuilder(url);
            char separator = url.Contains("?") ? '&' : '?';
            foreach (KeyValuePair<string, string> item in query ?? new Dictionary<string, string>())
            {
                address.Append(separator).Append(Uri.EscapeDataString(item.Key)).Append('=').Append(Uri.EscapeDataString(item.Value ?? string.Empty));
                separator = '&';
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address.ToString());
            request.Method = "GET";
            foreach (KeyValuePair<string, string> header in headers ?? new List<KeyValuePair<string, string>>())
            {
                request.Headers.Add(header.Key, header.Value);
            }
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }
    }
}

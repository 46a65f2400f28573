// Stand-in for the maker's utility library (NORVAVAN.Utility): JSON over HTTP GET.
using System;
using System.Collections.Generic;

namespace NORVAVAN.Utility
{
    public static class HttpRequestClient
    {
        public static T JsonGet<T>(string url, Dictionary<string, string> query, List<KeyValuePair<string, string>> headers) => throw new NotImplementedException();
    }
}

/*
 * Sends form posts and page requests to the running program through one shared HttpClient, and
 * fails the calling test on any non-success status code.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace TESTPROJ7.Tests
{
    /// <summary>
    /// Requests to the program that the test command starts (TESTPROJ7_URL, default http://127.0.0.1:8080/).
    /// </summary>
    static class Http
    {
        static readonly HttpClient Client = new HttpClient
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("TESTPROJ7_URL") ?? "http://127.0.0.1:8080/")
        };

        /// <summary>
        /// Takes alternating names and values and blocks on the result; EnsureSuccessStatusCode
        /// throws on a non-2xx reply before any caller reads the body.
        /// </summary>
        public static HttpResponseMessage Post(string path, params string[] nameValuePairs)
        {
            var fields = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < nameValuePairs.Length; i += 2)
                fields.Add(new KeyValuePair<string, string>(nameValuePairs[i], nameValuePairs[i + 1]));
            var response = Client.PostAsync(path, new FormUrlEncodedContent(fields)).Result;
            response.EnsureSuccessStatusCode();
            return response;
        }

        public static string Get(string path)
        {
            var response = Client.GetAsync(path).Result;
            response.EnsureSuccessStatusCode();
            return response.Content.ReadAsStringAsync().Result;
        }
    }
}

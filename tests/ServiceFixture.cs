/*
 * Hosts the service in-process for the "service" test collection and gives tests one way to call
 * it over HTTP. xUnit creates ServiceFixture once for all classes marked with that collection,
 * opening the host before the first test and closing it after the last. It runs those classes one
 * after another. Service sends each request, fails the test on a non-success status and parses the
 * JSON reply.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.ServiceModel.Web;
using Api;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    // Opens the service as Program.cs does, once for all tests; the database and the stand-ins
    // are started by run.sh.
    public class ServiceFixture : IDisposable
    {
        public readonly WebServiceHost Host;

        public ServiceFixture()
        {
            Host = Program.CreateHost();
            Host.Open();
        }

        public void Dispose()
        {
            Host.Close();
        }
    }

    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }

    public static class Service
    {
        /// <summary>
        /// One client is shared, and paths passed to Call are relative to this base address.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { BaseAddress = new Uri("http://localhost:8085/") };

        public static JToken Call(string method, string path, string body = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), path);
            if (method != "GET")
                request.Content = new StringContent(body ?? "{}", System.Text.Encoding.UTF8, "application/json");
            HttpResponseMessage response = client.SendAsync(request).Result;
            string text = response.Content.ReadAsStringAsync().Result;
            // The message carries the method, path, status code and body, so a failing call shows
            // the service's reply.
            Assert.True(response.IsSuccessStatusCode, method + " " + path + ": " + (int)response.StatusCode + " " + text);
            return JToken.Parse(text);
        }

        public static JToken Get(string path)
        {
            return Call("GET", path);
        }

        // The reply of a Wrapped operation, without its "<name>Result" wrapper.
        public static JToken Result(JToken reply)
        {
            // Single throws if the reply object has anything other than exactly one property.
            return ((JObject)reply).Properties().Single().Value;
        }
    }
}

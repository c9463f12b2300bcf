/*
 * Talks to the service as the app does, so tests can set devices before a run and read them after
 * it. Every request carries its account's token as a bearer header on one shared client. Any
 * answer outside 2xx throws, which fails the test.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;

namespace Solnetra.Tests
{
    /// <summary>
    /// The two accounts of stubs/SolnetraApi/accounts.json, and the service's state of their
    /// devices, read and set as the programs do.
    /// </summary>
    public static class SolnetraService
    {
        public const string HomeToken = "home-3f9a2c71";
        public const long HomeLock = 0x1A2B3C4D;
        public const long HomeOpener = 0x2B3C4D5E;
        public const string OfficeToken = "office-8d41b6e0";
        public const long OfficeLock = 0x1C2D3E4F;
        public const long OfficeOpener = 0x2D3E4F50;
        public const long OfficeGarage = 0x4E5F6071;

        /// <summary>
        /// The trailing slash makes relative paths append after the last segment instead of
        /// replacing it.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { BaseAddress = new Uri("https://api.solnetra.io/smartlock/") };

        public static string StateOf(string token, long id)
        {
            // The id goes into the path in decimal, not in the hex form the app stores.
            using var response = client.Send(Request(HttpMethod.Get, token, id.ToString()));
            using var json = JsonDocument.Parse(response.EnsureSuccessStatusCode().Content.ReadAsStream());
            return json.RootElement.GetProperty("state").GetProperty("state").GetString();
        }

        /// <summary>
        /// Posts a command ("lock", "unlock") or, with a number, an opener's action.
        /// </summary>
        public static void Send(string token, long id, string command)
        {
            // A leading digit marks an action. "lock" posts to {id}/action/lock with no body,
            // while "2" posts to {id}/action with action 2 and option 0 in JSON.
            bool action = char.IsDigit(command[0]);
            var request = Request(HttpMethod.Post, token, id + "/action" + (action ? "" : "/" + command));
            if (action)
            {
                request.Content = new StringContent("{\"action\": \"" + command + "\", \"option\": \"0\"}", Encoding.UTF8, "application/json");
            }
            client.Send(request).EnsureSuccessStatusCode();
        }

        private static HttpRequestMessage Request(HttpMethod method, string token, string path)
        {
            var request = new HttpRequestMessage(method, path);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return request;
        }
    }
}

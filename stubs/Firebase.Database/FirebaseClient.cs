// Stand-in for the FirebaseDatabase.net package, which NuGet does not serve here: reads a node
// once over the Realtime Database REST API. FIREBASE_DATABASE_EMULATOR_HOST (host:port) points
// it at a local database server, as Firebase's own SDKs do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Firebase.Database.Query;
using Newtonsoft.Json.Linq;

namespace Firebase.Database
{
    public class FirebaseClient
    {
        static readonly HttpClient http = new HttpClient();
        readonly Uri baseUrl;

        public FirebaseClient(string baseUrl)
        {
            this.baseUrl = new Uri(baseUrl);
        }

        public ChildQuery Child(string name) => new ChildQuery(this, name);

        internal async Task<JToken> GetAsync(string path)
        {
            var emulator = Environment.GetEnvironmentVariable("FIREBASE_DATABASE_EMULATOR_HOST");
            var url = string.IsNullOrEmpty(emulator)
                ? new Uri(baseUrl, path + "/.json")
                : new Uri($"http://{emulator}/{path}/.json?ns={baseUrl.Host.Split('.')[0]}");
            return JToken.Parse(await http.GetStringAsync(url));
        }
    }

    public class FirebaseObject<T>
    {
        internal FirebaseObject(T value)
        {
            Object = value;
        }

        public T Object { get; }
    }
}

namespace Firebase.Database.Query
{
    public class ChildQuery
    {
        readonly FirebaseClient client;
        readonly string path;

        internal ChildQuery(FirebaseClient client, string path)
        {
            this.client = client;
            this.path = path;
        }

        public async Task<IReadOnlyCollection<FirebaseObject<T>>> OnceAsync<T>()
        {
            // The database sends a node whose keys are 0, 1, 2… as an array, and an empty node as null.
            var children = await client.GetAsync(path) switch
            {
                JObject node => node.PropertyValues(),
                JArray list => list.Where(child => child.Type != JTokenType.Null),
                _ => Enumerable.Empty<JToken>()
            };
            return children.Select(child => new FirebaseObject<T>(child.ToObject<T>())).ToList();
        }
    }
}

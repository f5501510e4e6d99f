// Replacement for the framework's Network.HttpWWW: an HTTP GET whose state a coroutine polls.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Network
{
    public class HttpWWW
    {
        static readonly HttpClient client = new HttpClient();
        public volatile bool isDone;
        public string error;
        public byte[] bytes;

        public static HttpWWW CreateWWWMethod(string url)
        {
            HttpWWW w = new HttpWWW();
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = await client.GetAsync(url);
                    w.bytes = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) w.error = ((int)r.StatusCode).ToString();
                }
                catch (Exception e) { w.error = e.Message; }
                w.isDone = true;
            });
            return w;
        }
    }
}

// Stand-in for the Unity engine's web requests: real HTTP through HttpClient.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        static readonly HttpClient client = new HttpClient();
        string url, data, contentType;

        public Result result { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            return new UnityWebRequest { url = uri, data = postData, contentType = contentType };
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            return new UnityWebRequestAsyncOperation(Send());
        }

        async Task Send()
        {
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, new StringContent(data, Encoding.UTF8, contentType));
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)response.StatusCode;
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly Task task;

        internal UnityWebRequestAsyncOperation(Task task) { this.task = task; }

        /// <summary>The host runs frames faster than real time, so each frame that asks gives the
        /// request one frame's worth of real time.</summary>
        public override bool isDone
        {
            get
            {
                // Unlike Unity, whose isDone only reads a flag, this getter blocks the calling
                // thread until the request ends or that much real time passes.
                task.Wait(TimeSpan.FromSeconds(Time.unscaledDeltaTime));
                return task.IsCompleted;
            }
        }
    }
}

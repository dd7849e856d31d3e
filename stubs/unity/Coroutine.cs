// Stand-in for Unity's coroutines and WWW (UnityEngine): not the project's code. WWW posts a real
// HTTP form in the background; a coroutine that yields it resumes on the frame after it is done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        object waitingOn;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void waitFor(object current)
        {
            waitingOn = current;
            if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
        }

        internal bool ready()
        {
            if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
            if (waitingOn is WWW www) return www.isDone;
            if (waitingOn is Coroutine c) return c.done;
            return true;
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        public WWW(string url, WWWForm form)
        {
            request = Task.Run(async () =>
            {
                HttpResponseMessage answer = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                answer.EnsureSuccessStatusCode();
                return await answer.Content.ReadAsStringAsync();
            });
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public string text
        {
            get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; }
        }

        public string error
        {
            get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;
using Zenject;

namespace zaltanix.coreserver.calls
{
    /// <summary>
    /// A call to the game's server: its parameters are posted as form fields to the server's address
    /// plus the command.
    /// </summary>
    public class CallBase
    {
        private static readonly HttpClient _client = new HttpClient();

        [Inject]
        private CoreServerSettings _coreServerSettings;

        private readonly Dictionary<string, string> _parameters = new Dictionary<string, string>();

        /// <summary>
        /// The path on the server, set by each call.
        /// </summary>
        protected string command;

        public void AddParameter(string name, string value)
        {
            _parameters[name] = value;
        }

        /// <summary>
        /// Ends in onSuccess on a 2xx answer, and in onFailure on any other answer or when the server
        /// can't be reached, before it returns.
        /// </summary>
        public void Call(Action<CallBase> onSuccess, Action<CallBase> onFailure)
        {
            bool succeeded;
            try
            {
                var content = new FormUrlEncodedContent(_parameters);
                succeeded = _client.PostAsync(_coreServerSettings.url + command, content).GetAwaiter().GetResult().IsSuccessStatusCode;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                Debug.LogError("#Server# Call " + command + " failed: " + e.Message);
                succeeded = false;
            }

            if (succeeded)
            {
                onSuccess(this);
            }
            else
            {
                onFailure(this);
            }
        }
    }
}

/*
 * Sets up a server call that reports a campaign click, carrying the session and campaign ID as
 * parameters.
 */
using Newtonsoft.Json;
using UnityEngine;
using Zenject;
using zaltanix.coreserver;
using zaltanix.coreserver.calls;

namespace Zaltanix.Zensabex
{
    public class CallZensabexRegisterClick : CallBase
    {
        [Inject]
        public zaltanix.coreserver.CoreServerSettings serverSettings;
        
        [JsonIgnore]
        public string campaignID
        {
            set
            {
                AddParameter("campaignId", value);
            }
        }

        /// <summary>
        /// Zenject calls this after filling serverSettings, so the session is read only once that
        /// field is set.
        /// </summary>
        [Inject]
        public void OnInject()
        {
            AddParameter("session", serverSettings.session);
            
            command = "/Zensabex/RegisterClick";
        }
    }
}

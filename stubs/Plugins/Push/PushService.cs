// Stand-in for the push-notification service behind the game's OnesignalSoccer: registration is accepted
// locally and printed; no notification is ever sent.
using System;
using UnityEngine;

namespace Push
{
    public static class PushService
    {
        /// <summary>
        /// The local device id handed out on registration (null before).
        /// </summary>
        public static string DeviceId { get; private set; }

        public static void Register(string appId, Action<string> onRegistered)
        {
            if (DeviceId == null)
            {
                DeviceId = Guid.NewGuid().ToString("N");
            }
            Debug.Log("Push: registered app " + appId + " as device " + DeviceId);
            if (onRegistered != null)
            {
                onRegistered(DeviceId);
            }
        }
    }
}

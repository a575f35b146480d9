// Stands in for the Facebook SDK: sign-in to the app (init) and posting a text to the player's wall.
// It prints what Facebook would post. The callbacks are the game's own Facebook.Callback delegates
// (src/Facebook), which this assembly cannot name, so they are taken as Delegate.
using System;
using UnityEngine;

namespace Facebook
{
    public static class FacebookShare
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// onInitComplete is a Facebook.Callback; it is called on the next frame.
        /// </summary>
        public static void Init(Delegate onInitComplete)
        {
            Engine.Print("Facebook: init");
            Engine.Later(() =>
            {
                IsInitialized = true;
                onInitComplete.DynamicInvoke();
            });
        }

        /// <summary>
        /// onComplete is a Facebook.Callback&lt;bool&gt;; it is called on the next frame with whether
        /// the post went out (only after Init).
        /// </summary>
        public static void Post(string message, Delegate onComplete)
        {
            bool posted = IsInitialized;
            if (posted)
            {
                Engine.Print("Facebook: post \"" + message + "\"");
            }
            Engine.Later(() => onComplete.DynamicInvoke(posted));
        }
    }
}

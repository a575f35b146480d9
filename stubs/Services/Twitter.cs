// Stands in for the Prime31 Twitter plugin for Android: prints the tweet it would post.
using UnityEngine;

namespace Prime31
{
    public static class TwitterAndroid
    {
        public static void postStatusUpdate(string status)
        {
            Engine.Print("Twitter: tweet posted: " + status);
        }
    }
}

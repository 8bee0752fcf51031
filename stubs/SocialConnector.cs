// Plain stand-in for the SocialConnector share sheet plug-in: prints what would be shared.
using System.IO;
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl) =>
            Debug.Log("[share] " + text + " " + url + " image " + textureUrl + " (" + new FileInfo(textureUrl).Length + " bytes)");
    }
}

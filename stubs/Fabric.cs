// Stand-in for Fabric Answers (an analytics service, not rebuilt): each call logs the event it got.
using UnityEngine;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogLevelStart(string levelName) => Debug.Log("Answers level start: " + levelName);

        public static void LogLevelEnd(string levelName, double score, bool success) =>
            Debug.Log("Answers level end: " + levelName + " score=" + score + " success=" + success);

        public static void LogContentView(string contentName, string contentType, string contentId) =>
            Debug.Log("Answers content view: " + contentName + " " + contentType + " " + contentId);
    }
}

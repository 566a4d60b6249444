// Stand-in for the Java side's com.unity3d.player.UnityPlayer reply channel: UnitySendMessage is
// queued and delivered as GameObject.Find(name).SendMessage(method, message) at the next frame.
namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string gameObjectName, string methodName, string message) =>
            UnityEngine.UnityHost.QueueMessage(gameObjectName, methodName, message);
    }
}

// Stand-in for the ootii Message Dispatcher (com.ootii.Messages): listeners by message type; a message is
// delivered at once, or after its delay on the frame clock by an updater object in the scene.
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Messages
{
    public interface IMessage
    {
        string Type { get; set; }
        object Sender { get; set; }
        object Data { get; set; }
    }

    public delegate void MessageHandler(IMessage rMessage);

    sealed class Message : IMessage
    {
        public string Type { get; set; }
        public object Sender { get; set; }
        public object Data { get; set; }
    }

    public static class MessageDispatcher
    {
        static readonly Dictionary<string, MessageHandler> s_handlers = new Dictionary<string, MessageHandler>();
        static readonly List<(Message message, float at)> s_delayed = new List<(Message, float)>();
        static Updater s_updater;

        public static void AddListener(string rMessageType, MessageHandler rHandler)
        {
            s_handlers.TryGetValue(rMessageType, out var h);
            s_handlers[rMessageType] = h + rHandler;
        }

        public static void RemoveListener(string rMessageType, MessageHandler rHandler)
        {
            if (s_handlers.TryGetValue(rMessageType, out var h)) s_handlers[rMessageType] = h - rHandler;
        }

        /// <summary>A delay above zero (seconds) holds the message until the frame clock reaches it.</summary>
        public static void SendMessage(object rSender, string rType, object rData, float rDelay)
        {
            var message = new Message { Type = rType, Sender = rSender, Data = rData };
            if (rDelay <= 0) { Deliver(message); return; }
            if (!s_updater)
            {
                s_delayed.Clear();   // the engine was reset: messages of the old scene go with their updater
                var go = new GameObject("[MessageDispatcher]");
                s_updater = go.AddComponent<Updater>();
                Object.DontDestroyOnLoad(go);
            }
            s_delayed.Add((message, Time.time + rDelay));
        }

        static void Deliver(IMessage message)
        {
            if (s_handlers.TryGetValue(message.Type, out var h)) h?.Invoke(message);
        }

        internal sealed class Updater : MonoBehaviour
        {
            void Update()
            {
                foreach (var d in s_delayed.ToArray())
                    if (d.at <= Time.time + 1e-5f) { s_delayed.Remove(d); Deliver(d.message); }
            }
        }
    }
}

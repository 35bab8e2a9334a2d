// Stand-in for the Entanglement mod; its Node reads its own broadcast back as a peer would.
using System;

namespace Entanglement.Modularity
{
    public class EntanglementModuleInfo(Type moduleType, string name, string version, string author) : Attribute
    {
        public readonly Type moduleType = moduleType;
        public readonly string name = name;
        public readonly string version = version;
        public readonly string author = author;
    }

    public abstract class EntanglementModule
    {
        public abstract void OnModuleLoaded();
    }
}

namespace Entanglement.Network
{
    public abstract class NetworkMessageData
    {
    }

    public abstract class NetworkMessageHandler
    {
        public abstract byte? MessageIndex { get; }

        public abstract NetworkMessage CreateMessage(NetworkMessageData data);

        public abstract void HandleMessage(NetworkMessage message, long sender);
    }

    public abstract class NetworkMessageHandler<TData> : NetworkMessageHandler where TData : NetworkMessageData
    {
        public abstract NetworkMessage CreateMessage(TData data);

        public override NetworkMessage CreateMessage(NetworkMessageData data)
        {
            return CreateMessage((TData)data);
        }
    }

    public class NetworkMessage
    {
        public static readonly NetworkMessageHandler[] handlers = new NetworkMessageHandler[256];

        public byte messageType;
        public byte[] messageData;

        public static void RegisterHandler<T>() where T : NetworkMessageHandler, new()
        {
            T handler = new T();
            handlers[handler.MessageIndex.Value] = handler;
        }

        public static NetworkMessage CreateMessage(byte type, NetworkMessageData data)
        {
            NetworkMessage message = handlers[type].CreateMessage(data);
            message.messageType = type;
            return message;
        }

        public byte[] GetBytes()
        {
            return [messageType, .. messageData];
        }
    }

    public class Node
    {
        public static Node activeNode = new Node();

        public void BroadcastMessage(byte channel, byte[] data)
        {
            // The channel argument is unused and the sender is always 0 here, whereas the real
            // node sends the data on that channel to connected peers.
            NetworkMessage.handlers[data[0]].HandleMessage(new NetworkMessage { messageType = data[0], messageData = data[1..] }, 0);
        }
    }
}

/*
 * Relays explosions between networked players: when ExplosiveBullets raises its entanglementAction
 * event, OnExplosion packs position, radius, multiplier and direction into a message with index
 * 178 and broadcasts it. The receiving handler unpacks the same eight floats and recreates the
 * explosion locally. Sender and receiver share only this byte layout and the index, so both must
 * change together.
 */
using System;
using Entanglement.Modularity;
using Entanglement.Network;
using ExplosiveBullets;
using Jevil;
using UnityEngine;

namespace EBEntanglementModule
{
    public class ExplosiveBulletsHandler : NetworkMessageHandler<ExplosiveBulletsMessageData>
    {
        /// <summary>
        /// The same 178 is passed to NetworkMessage.CreateMessage in OnExplosion, so the two values
        /// must stay equal.
        /// </summary>
        public override byte? MessageIndex { get; } = 178;

        public override NetworkMessage CreateMessage(ExplosiveBulletsMessageData data)
        {
            NetworkMessage output = new NetworkMessage();

            // This order fixes the layout HandleMessage reads back: position x, y, z at bytes
            // 0-11, radius at 12, multiplier at 16 and direction at 20-31, with radius ahead of
            // multiplier.
            output.messageData = Utilities.Flatten(new[]
            {
                data.position.ToBytes(),
                BitConverter.GetBytes(data.radius),
                BitConverter.GetBytes(data.multiplier),
                data.direction.ToBytes()
            });

            return output;
        }

        public override void HandleMessage(NetworkMessage message, long sender)
        {
            // Eight floats take 32 bytes, so null or shorter payloads are dropped, and any bytes
            // past 32 are ignored.
            if (message.messageData == null || message.messageData.Length < sizeof(float) * 8)
                return;

            // Starting at -4 makes each pre-increment read land on offsets 0, 4, 8, up to 28.
            int idx = -4;

            Vector3 position = new Vector3()
            {
                x = BitConverter.ToSingle(message.messageData, idx += 4),
                y = BitConverter.ToSingle(message.messageData, idx += 4),
                z = BitConverter.ToSingle(message.messageData, idx += 4)
            };

            float radius = BitConverter.ToSingle(message.messageData, idx += 4);
            float multiplier = BitConverter.ToSingle(message.messageData, idx += 4);

            Vector3 direction = new Vector3()
            {
                x = BitConverter.ToSingle(message.messageData, idx += 4),
                y = BitConverter.ToSingle(message.messageData, idx += 4),
                z = BitConverter.ToSingle(message.messageData, idx += 4)
            };

            // Any NaN or infinite component, such as a radius of float.PositiveInfinity, rejects
            // the whole message before an explosion is made.
            if (!IsFinite(position) || !IsFinite(radius) || !IsFinite(multiplier) || !IsFinite(direction))
                return;

            ExplosiveBullets.ExplosiveBullets.CreateExplosion(position, radius, multiplier, direction);
        }

        private static bool IsFinite(float value)
        {
            return !float.IsNaN(value) && !float.IsInfinity(value);
        }

        private static bool IsFinite(Vector3 value)
        {
            return IsFinite(value.x) && IsFinite(value.y) && IsFinite(value.z);
        }
    }

    public class ExplosiveBulletsMessageData : NetworkMessageData
    {
        public Vector3 position;
        public float multiplier;
        public float radius;
        public Vector3 direction;
    }

    public class EBEntanglementModule : EntanglementModule
    {
        public override void OnModuleLoaded()
        {
            NetworkMessage.RegisterHandler<ExplosiveBulletsHandler>();
            ExplosiveBullets.ExplosiveBullets.entanglementAction += OnExplosion;
        }

        public void OnExplosion(Vector3 pos, float radius, float multiplier, Vector3 dir)
        {
            ExplosiveBulletsMessageData data = new ExplosiveBulletsMessageData();

            data.position = pos;
            data.radius = radius;
            data.multiplier = multiplier;
            data.direction = dir;

            // Uses the same index as ExplosiveBulletsHandler.MessageIndex.
            NetworkMessage message = NetworkMessage.CreateMessage(178, data);

            Node.activeNode.BroadcastMessage(0, message.GetBytes());
        }
    }

    public static class BuildInfo
    {
        public const string Name = "EBEntanglementModule";
        public const string Author = "ExampleAuthor";
        public const string Company = null;
        public const string Version = "1.0.0";
        public const string DownloadLink = null;
    }
}

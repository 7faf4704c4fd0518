// Stand-in for XNA's Microsoft.Xna.Framework.Net: a packet writer and reader over memory, and an
// in-process session holding this machine's signed-in gamers only. Nothing leaves the process: a
// packet one local gamer sends is received by every local gamer, the sender too.
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    public class PacketWriter : BinaryWriter
    {
        public PacketWriter()
            : base(new MemoryStream())
        {
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader()
            : base(new MemoryStream())
        {
        }
    }

    public enum NetworkSessionType
    {
        SystemLink
    }

    public enum SendDataOptions
    {
        Reliable
    }

    public class NetworkSession
    {
        public List<LocalNetworkGamer> LocalGamers = new List<LocalNetworkGamer>();

        /// <summary>
        /// Joins the gamers signed in now, up to maxLocalGamers. No other machine ever joins.
        /// </summary>
        public static NetworkSession Create(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers)
        {
            NetworkSession session = new NetworkSession();
            foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                if (session.LocalGamers.Count < maxLocalGamers)
                    session.LocalGamers.Add(new LocalNetworkGamer(session, gamer.Gamertag));
            return session;
        }
    }

    public class NetworkGamer : Gamer
    {
    }

    public class LocalNetworkGamer : NetworkGamer
    {
        NetworkSession session;
        Queue<KeyValuePair<byte[], NetworkGamer>> received = new Queue<KeyValuePair<byte[], NetworkGamer>>();

        internal LocalNetworkGamer(NetworkSession session, string gamertag)
        {
            this.session = session;
            Gamertag = gamertag;
        }

        public bool IsDataAvailable { get { return received.Count > 0; } }

        /// <summary>
        /// Hands a copy of what was written to every gamer in the session and empties the writer.
        /// </summary>
        public void SendData(PacketWriter data, SendDataOptions options)
        {
            MemoryStream stream = (MemoryStream)data.BaseStream;
            byte[] packet = stream.ToArray();
            stream.SetLength(0);
            foreach (LocalNetworkGamer gamer in session.LocalGamers)
                gamer.received.Enqueue(new KeyValuePair<byte[], NetworkGamer>(packet, this));
        }

        /// <summary>
        /// Puts the oldest packet in the reader, from its start, and returns its length.
        /// </summary>
        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            KeyValuePair<byte[], NetworkGamer> packet = received.Dequeue();
            MemoryStream stream = (MemoryStream)data.BaseStream;
            stream.SetLength(0);
            stream.Write(packet.Key, 0, packet.Key.Length);
            stream.Position = 0;
            sender = packet.Value;
            return packet.Key.Length;
        }
    }
}

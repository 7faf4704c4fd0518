/*
 * Holds one highscore entry and converts it to and from two forms: a semicolon-separated text line
 * through Encode and Decode, and a network packet through Write and Read, which both use the field
 * order ticks, gamer, score, message. IsLocal is carried by neither form. CompareTo orders entries
 * so that sorting puts the best first, and decode or packet errors are traced with the host type
 * and returned as false instead of thrown.
 */
using System;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;

namespace Highscores
{
    public class Highscore : IComparable<Highscore>
    {
        public DateTime When;
        public string Gamer;
        public int Score;
        public int Message;
        public bool IsLocal;

        public string Encode()
        {
            return
                string.Format(
                    "{0};{1};{2};{3}",
                    When.Ticks,
                    Gamer,
                    Score,
                    Message);
        }

        /// <summary>
        /// Needs exactly four fields, so a gamer name containing a semicolon makes decoding fail;
        /// fields assigned before a parse error keep their new values.
        /// </summary>
        public bool Decode(string str)
        {
            try {
                if (str == null)
                    return false;
                string[] pieces = str.Split(';');
                if (pieces.Length != 4)
                    return false;
                When = new DateTime(long.Parse(pieces[0]));
                Gamer = pieces[1];
                Score = int.Parse(pieces[2]);
                Message = int.Parse(pieces[3]);
                return true;
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, ex.Message));
                return false;
            }
        }

        public bool Write(PacketWriter wr)
        {
            try {
                // Trims the name to 32 characters on the entry itself, not only in the packet; a
                // null name throws here and is reported as false.
                if (Gamer.Length > 32) Gamer = Gamer.Substring(0, 32);
                wr.Write(When.Ticks);
                wr.Write(Gamer);
                wr.Write(Score);
                wr.Write(Message);
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, ex.Message));
                return false;
            }
            return true;
        }

        public bool Read(PacketReader rd)
        {
            try {
                When = new DateTime(rd.ReadInt64());
                Gamer = rd.ReadString();
                Score = rd.ReadInt32();
                Message = rd.ReadInt32();
            } catch (Exception ex) {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, ex.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Higher scores sort first; for equal scores the later time comes first, then names in
        /// reverse string order, and a null other sorts after this entry.
        /// </summary>
        public int CompareTo(Highscore other)
        {
            if (other == null)
                return -1;

            if (other.Score > Score)
                return 1;
            else if (other.Score < Score)
                return -1;

            if (other.When > When)
                return 1;
            else if (other.When < When)
                return -1;

            return other.Gamer.CompareTo(Gamer);
        }
    }
}

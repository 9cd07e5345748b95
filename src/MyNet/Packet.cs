/*
 * One frame of the wire: a 4-byte big-endian length of what follows, then a type byte
 * (request, response, push, heartbeat), a 4-byte big-endian request id (0 for pushes),
 * a 2-byte big-endian route code (TransferProtocol.EncodeCmd of the route file) and the body.
 */
using System.IO;

namespace MyNet
{
    public class Packet
    {
        public const byte Request = 0;
        public const byte Response = 1;
        public const byte Push = 2;
        public const byte Heartbeat = 3;

        public byte Type;
        public int Id;
        public int Route;
        public byte[] Body;

        public Packet(byte type, int id, int route, byte[] body)
        {
            Type = type;
            Id = id;
            Route = route;
            // A null body (as a heartbeat sends) becomes empty, so Write and Body.Length need no
            // null check.
            Body = body ?? new byte[0];
        }

        public void Write(Stream stream)
        {
            // Length counts type (1), id (4) and route (2) plus the body, not the 4-byte prefix
            // itself: a 10-byte body gives 17 and a 21-byte buffer.
            int len = 7 + Body.Length;
            byte[] buff = new byte[4 + len];
            PutInt(buff, 0, len);
            buff[4] = Type;
            PutInt(buff, 5, Id);
            // Only the low 16 bits of the route go out, high byte first.
            buff[9] = (byte)(Route >> 8);
            buff[10] = (byte)Route;
            Body.CopyTo(buff, 11);
            // The whole frame goes out in one Write call.
            stream.Write(buff, 0, buff.Length);
            stream.Flush();
        }

        // null at the end of the stream
        public static Packet Read(Stream stream)
        {
            byte[] head = ReadAll(stream, 4);
            if (head == null)
            {
                return null;
            }
            int len = GetInt(head, 0);
            // GetInt reads a set top bit as negative, so huge lengths fail here too; ReceiveLoop
            // catches the IOException.
            if (len < 7)
            {
                throw new IOException("bad frame length " + len);
            }
            byte[] rest = ReadAll(stream, len);
            // A stream that ends mid-frame also yields null, just like a clean end.
            if (rest == null)
            {
                return null;
            }
            byte[] body = new byte[len - 7];
            System.Array.Copy(rest, 7, body, 0, body.Length);
            // Offsets count from after the length prefix: type at 0, id at 1..4, route at 5..6.
            return new Packet(rest[0], GetInt(rest, 1), (rest[5] << 8) | rest[6], body);
        }

        static byte[] ReadAll(Stream stream, int count)
        {
            byte[] buff = new byte[count];
            int got = 0;
            while (got < count)
            {
                // Read may return fewer bytes than asked, so this loops until count is reached; 0
                // means the stream ended.
                int n = stream.Read(buff, got, count - got);
                if (n <= 0)
                {
                    return null;
                }
                got += n;
            }
            return buff;
        }

        static void PutInt(byte[] buff, int at, int value)
        {
            buff[at] = (byte)(value >> 24);
            buff[at + 1] = (byte)(value >> 16);
            buff[at + 2] = (byte)(value >> 8);
            buff[at + 3] = (byte)value;
        }

        static int GetInt(byte[] buff, int at)
        {
            return (buff[at] << 24) | (buff[at + 1] << 16) | (buff[at + 2] << 8) | buff[at + 3];
        }
    }
}

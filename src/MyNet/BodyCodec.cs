/*
 * Message bodies: encoded through TransferProtocol where the route file holds a schema for the
 * route ("request" for client to server, "response" for replies and pushes), else plain JSON text.
 * Received bodies become SimpleJSON nodes, as the handlers read them.
 */
using System.Text;
using ConchScript;

namespace MyNet
{
    public static class BodyCodec
    {
        public static int RouteCode(string route)
        {
            return TransferProtocol.Instance.EncodeCmd(route);
        }

        public static string RouteName(int route)
        {
            return TransferProtocol.Instance.DecodeCmd(route);
        }

        public static bool HasSchema(int route, bool request)
        {
            TransferProtocol tp = TransferProtocol.Instance;
            return request ? tp.SetRequestRoute(route) : tp.SetResponseRoute(route);
        }

        public static byte[] Encode(int route, JSONObject body, bool request)
        {
            if (HasSchema(route, request))
            {
                return TransferProtocol.Instance.Encode(body);
            }
            if (body == null)
            {
                return new byte[0];
            }
            return Encoding.UTF8.GetBytes(body.ToString());
        }

        public static SimpleJSON.JSONNode Decode(int route, byte[] body, bool request)
        {
            if (body.Length > 0 && HasSchema(route, request))
            {
                return TransferProtocol.Instance.Decode(body);
            }
            return Parse(Encoding.UTF8.GetString(body));
        }

        public static SimpleJSON.JSONNode Parse(string text)
        {
            if (text.Trim().Length == 0)
            {
                return new SimpleJSON.JSONNode();
            }
            return SimpleJSON.JSONNode.Parse(text);
        }
    }
}

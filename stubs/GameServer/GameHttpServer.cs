// Stand-in for the game's server that Race.GameHttp talks to: an HTTP server on 127.0.0.1 at a
// free port, started by the test or run that needs it; Lua sets a request's domain to its Url.
// It keeps no game data: each answer is computed from the request. It reads the packet of
// GameHttpRequest.getPostData and answers in the layout GameHttpResponse.refreshWithData reads:
// its clock as the server time; result state 0 "ok" when the packet holds as many body bytes as
// its dataLength says, else 1 and what is wrong; its clock again as the new sync time; the
// refresh flag as refresh type for a refresh request, else 0; then the body it was sent. A GET
// carries no packet and gets the same fields with no body.
using System;
using System.IO;
using System.Net;
using Renvonor;

namespace GameServer
{
    public class GameHttpServer : LoopbackHttp
    {
        protected override void Handle(HttpListenerContext ctx)
        {
            MemoryStream packet = new MemoryStream();
            ctx.Request.InputStream.CopyTo(packet);
            byte[] answer = Answer(packet.ToArray());
            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
        }

        private static byte[] Answer(byte[] packet)
        {
            int state = 0;
            string desc = "ok";
            bool isRefresh = false;
            int refreshFlag = 0;
            byte[] body = new byte[0];
            if (packet.Length > 0)
            {
                SReader reader = SReader.Create(packet);
                reader.ReadByteArray();
                // message id, client version, chanal, last sync time
                reader.SkipBytes(4 + 4 + 4 + 8);
                isRefresh = reader.ReadBoolean();
                refreshFlag = reader.ReadInt();
                reader.SkipString();
                int dataLength = reader.ReadInt();
                body = reader.ReadBytes(reader.length - reader.index);
                if (body.Length != dataLength)
                {
                    state = 1;
                    desc = "dataLength " + dataLength + " but " + body.Length + " body bytes";
                }
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            SWriter writer = SWriter.Create();
            writer.WriteLong(now);
            writer.WriteInt(state);
            writer.WriteString(desc);
            writer.WriteLong(now);
            writer.WriteInt(isRefresh ? refreshFlag : 0);
            writer.WriteBytes(body);
            return writer.GetData();
        }
    }
}

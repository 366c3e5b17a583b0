// Replacement for ConvenientLib's named pipe server. Start returns at once; a background thread
// serves the pipe, one client after another, each connection with its own clientId. Each request
// is one JSON text on a line; the handler runs on the thread that called Start, through the
// SynchronizationContext current there, and its result goes back as one JSON line.
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Web.Script.Serialization;

namespace ConvenientLib.Pipes
{
    public class NamedPipeServer<TRequest, TResponse>
    {
        readonly JavaScriptSerializer serializer = new JavaScriptSerializer();

        public void Start(string pipeName, Func<int, TRequest, TResponse> handler)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            new Thread(() => Serve(pipeName, handler, context)) { IsBackground = true }.Start();
        }

        void Serve(string pipeName, Func<int, TRequest, TResponse> handler, SynchronizationContext context)
        {
            using (var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut))
            {
                for (int clientId = 1; ; clientId++)
                {
                    pipe.WaitForConnection();
                    var reader = new StreamReader(pipe);
                    var writer = new StreamWriter(pipe) { AutoFlush = true };
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        TRequest request = serializer.Deserialize<TRequest>(line);
                        // The reply is written before the handler's thread goes on, so it still
                        // goes out when the handler closes the program.
                        context.Send(_ => writer.WriteLine(serializer.Serialize(handler(clientId, request))), null);
                    }
                    pipe.Disconnect();
                }
            }
        }
    }
}

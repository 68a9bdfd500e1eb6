/*
 * Runs the search server script as a child process on a free local port and waits until it accepts
 * connections. It then sets http_proxy for this process so the program's web requests go to that
 * server. Dispose kills the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Keyword_Research.Tests
{
    // Starts the stand-in search server (stubs/search_server.py) on a free port and points the
    // program's WebRequest at it through http_proxy, as the README's start command does.
    public class SearchServer : IDisposable
    {
        private Process server;

        public SearchServer()
        {
            // Binding to port 0 makes the OS pick a free port, which is read and then released for
            // the server.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The path climbs four levels from the test output folder to reach the script.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/search_server.py"));
            server = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + port) { UseShellExecute = false });
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException)
                {
                    // Gives up after 101 failed connection attempts, about ten seconds, or at once
                    // if the server process has already exited.
                    if (tries == 100 || server.HasExited) throw;
                    Thread.Sleep(100);
                }
            }
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            server.Kill();
        }
    }
}

/*
 * Field initialisers pick the three ports before the constructor body runs, so the copied CDN
 * files can already name their port. The constructor copies and starts the CDN, makes the
 * certificate, installs the trust callback and then starts both Guardians. Start returns only once
 * its port accepts a TCP connection. Dispose kills the processes, deletes the temp files and
 * resets the process-wide callback.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Xunit;

namespace BrideVan.Tests.SolutionCenter
{
    /// <summary>
    /// Starts the Solution Center stand-ins on free 127.0.0.1 ports: the CDN (python3 -m http.server over a copy of
    /// stubs/solutioncenter whose links name that port) and Guardian (stubs/guardian/guardian.py, over HTTPS with a
    /// certificate made for the run, which this process trusts besides the machine's roots, and once more over plain HTTP);
    /// stops them at the end.
    /// </summary>
    public sealed class SolutionCenterStandIns : IDisposable
    {
        public readonly int CdnPort = FreePort();
        public readonly int GuardianPort = FreePort();
        public readonly int PlainGuardianPort = FreePort();
        readonly string cdnFolder = Path.Combine(Path.GetTempPath(), "solutioncenter-" + Guid.NewGuid().ToString("N"));
        readonly string[] guardianCertificate;
        readonly Process cdn;
        readonly Process guardian;
        readonly Process plainGuardian;

        public SolutionCenterStandIns()
        {
            // Walks up from the test assembly's folder until BrideVan.sln is found; the stubs are
            // located relative to that folder.
            var root = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(SolutionCenterStandIns).Assembly.CodeBase).LocalPath));
            while (!File.Exists(Path.Combine(root.FullName, "BrideVan.sln"))) root = root.Parent;
            var source = Path.Combine(root.FullName, "stubs", "solutioncenter");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var target = cdnFolder + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (file.EndsWith(".png")) File.Copy(file, target);
                else File.WriteAllText(target, File.ReadAllText(file).Replace("127.0.0.1:8000", "127.0.0.1:" + CdnPort));
            }
            cdn = Start("-m http.server " + CdnPort + " --bind 127.0.0.1 --directory \"" + cdnFolder + "\"", CdnPort);
            // The certificate and key sit beside cdnFolder, not inside it, so Dispose deletes them
            // separately.
            guardianCertificate = new[] { cdnFolder + "-guardian.pem", cdnFolder + "-guardian.key" };
            using (var openssl = Process.Start(new ProcessStartInfo("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -out \"" + guardianCertificate[0] + "\" -keyout \"" + guardianCertificate[1] + "\"") { UseShellExecute = false, RedirectStandardError = true }))
            {
                // Standard error is read to the end before WaitForExit, so a full pipe cannot
                // stall openssl.
                openssl.StandardError.ReadToEnd();
                openssl.WaitForExit();
            }
            var trusted = new X509Certificate2(guardianCertificate[0]).GetCertHashString();
            // Accepts a certificate when normal validation passed or when its hash equals the one
            // just generated.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None || certificate.GetCertHashString() == trusted;
            guardian = Start("\"" + Path.Combine(root.FullName, "stubs", "guardian", "guardian.py") + "\" " + GuardianPort + " \"" + string.Join("\" \"", guardianCertificate) + "\"", GuardianPort);
            plainGuardian = Start("\"" + Path.Combine(root.FullName, "stubs", "guardian", "guardian.py") + "\" " + PlainGuardianPort, PlainGuardianPort);
        }

        public static string GuardianAddress(int port)
        {
            // Called with GuardianPort, this gives the address of the HTTPS Guardian.
            return "https://127.0.0.1:" + port + "/BrideVanSolutionCenter/Guardian";
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back before the listener is
            // stopped.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static Process Start(string arguments, int port)
        {
            var process = Process.Start(new ProcessStartInfo("python3", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Empty handlers together with asynchronous reads keep the redirected pipes drained,
            // so the Python servers never block on their output.
            process.OutputDataReceived += delegate { };
            process.ErrorDataReceived += delegate { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Up to 100 attempts 100 ms apart, about ten seconds, waiting for the port to accept a
            // connection.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return process;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("The stand-in did not start: python3 " + arguments);
        }

        public void Dispose()
        {
            foreach (var process in new[] { cdn, guardian, plainGuardian })
            {
                // A process that has already exited is only disposed.
                if (!process.HasExited) process.Kill();
                process.Dispose();
            }
            Directory.Delete(cdnFolder, true);
            // Resets the process-wide validation callback that the constructor installed.
            ServicePointManager.ServerCertificateValidationCallback = null;
            foreach (var file in guardianCertificate) File.Delete(file);
        }
    }

    /// <summary>Tests that set the library's static locations share the stand-ins and run one after another.</summary>
    [CollectionDefinition("SolutionCenter")]
    public class SolutionCenterCollection : ICollectionFixture<SolutionCenterStandIns>
    {
    }
}

// Stand-in for the maker's licence service, which can't be had here; it is not the product.
// Users live in memory for as long as it runs. Every sign-in or sign-up it accepts answers the
// licence type "Trial": it never grants "Commercial".
// Start: LicenseService.exe PORT LATEST_VERSION (listens on http://127.0.0.1:PORT/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using alravio.service.Entities;
using Newtonsoft.Json;

namespace Alravio.Stubs
{
    public class LicenseServiceStub
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
        private readonly string _latestVersion;

        public LicenseServiceStub(int port, string latestVersion)
        {
            _latestVersion = latestVersion;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            new LicenseServiceStub(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Licence service stand-in on http://127.0.0.1:" + args[0] + "/, latest version " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens, and answers one request at a time on a background thread.
        /// </summary>
        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Answer(_listener.GetContext());
                }
            }) { IsBackground = true }.Start();
        }

        private void Answer(HttpListenerContext context)
        {
            var body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var route = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
            var answer = "";
            if (route == "POST /authenticate")
            {
                answer = JsonConvert.SerializeObject(Authenticate(JsonConvert.DeserializeObject<AuthenticateUserRequest>(body)));
            }
            else if (route == "GET /version")
            {
                answer = _latestVersion;
            }
            else if (route == "GET /download")
            {
                answer = "<html><body>Alravio " + _latestVersion + " is the latest version.</body></html>";
            }
            else if (route == "POST /mp/collect")
            {
                Console.WriteLine(body);
            }
            else
            {
                context.Response.StatusCode = 404;
            }
            var bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private AuthenticateUserResponse Authenticate(AuthenticateUserRequest request)
        {
            if (request.IsSignUp)
            {
                if (_passwords.ContainsKey(request.Email))
                {
                    return new AuthenticateUserResponse { Message = "Email already registered" };
                }
                _passwords[request.Email] = request.Password;
            }
            else if (!_passwords.ContainsKey(request.Email))
            {
                return new AuthenticateUserResponse { Message = "Unknown email" };
            }
            else if (_passwords[request.Email] != request.Password)
            {
                return new AuthenticateUserResponse { Message = "Wrong password" };
            }
            return new AuthenticateUserResponse { Message = "Signed in", AccessToken = Guid.NewGuid().ToString("N"), LicenseType = "Trial" };
        }
    }
}

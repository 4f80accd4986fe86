namespace ValsaVik.RestApi
{
    using Nancy;
    using Nancy.Hosting.Self;
    using Nancy.TinyIoc;
    using ValsaVik.Classes;
    using ValsaVik.Common.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Self-hosts the REST modules (EventModule, SharigModule, SurveyModule, TokenModule) for the
    /// kiosk and phone clients, and caches the tokens that BaseModule has already checked.
    /// </summary>
    public class RestApiServer
    {
        private static RestApiServer instance;

        /// <summary>
        /// How long a token issued by POST /tokens stays valid.
        /// </summary>
        public static readonly TimeSpan TokenLifetime = TimeSpan.FromDays(7);

        private readonly object syncRoot = new object();
        private readonly Dictionary<string, Token> tokens = new Dictionary<string, Token>();
        private NancyHost host;
        private string machineID;

        private RestApiServer()
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static RestApiServer Instance
        {
            get
            {
                if (instance == null)
                    instance = new RestApiServer();

                return instance;
            }
        }

        /// <summary>
        /// The machine fingerprint written into every token this server issues.
        /// </summary>
        public string MachineID
        {
            get
            {
                lock (syncRoot)
                {
                    if (machineID == null)
                        machineID = Hash.GetMachineId();
                    return machineID;
                }
            }
        }

        public bool IsRunning
        {
            get { return host != null; }
        }

        /// <summary>
        /// The port the server listens on; ReceiveBroadcast announces it to searching clients.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Starts listening on http://host:port/. A running server is stopped first.
        /// </summary>
        public void Start(int port, string hostName = "127.0.0.1")
        {
            lock (syncRoot)
            {
                Stop();

                var configuration = new HostConfiguration();
                configuration.UrlReservations.CreateAutomatically = false;
                configuration.UnhandledExceptionCallback = ex => Logger.Error(ex, "REST Service: Host error");

                var newHost = new NancyHost(new Bootstrapper(), configuration, new Uri(string.Format("http://{0}:{1}/", hostName, port)));
                newHost.Start();

                host = newHost;
                Port = port;
                Logger.Info("REST Service: Listening on {0}:{1}", hostName, port);
            }
        }

        public void Stop()
        {
            lock (syncRoot)
            {
                if (host != null)
                {
                    host.Stop();
                    host.Dispose();
                    host = null;
                    tokens.Clear();
                }
            }
        }

        /// <summary>
        /// True when the token was checked before and has not expired since.
        /// </summary>
        public bool ContainsToken(string token)
        {
            lock (syncRoot)
            {
                Token cached;
                return tokens.TryGetValue(token, out cached) && cached.ExpiresAt >= DateTime.UtcNow;
            }
        }

        public void AddToken(string tokenString, Token token)
        {
            lock (syncRoot)
            {
                tokens[tokenString] = token;
            }
        }
    
        /// <summary>
        /// Nancy's default auto-registration loads every type of every assembly in the process,
        /// WPF ones included, which fails where WPF is missing (Mono); the modules need nothing
        /// from the container, so it is left out.
        /// </summary>
        private class Bootstrapper : DefaultNancyBootstrapper
        {
            protected override void ConfigureApplicationContainer(TinyIoCContainer container)
            {
            }
        }
    }
}

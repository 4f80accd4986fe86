/*
 * Receives incoming webhook HTTP requests and judges them. createTask wraps HttpListener's
 * begin/end accept pair into an async whose outcome is either an optional context or a caught
 * exception. handler turns that outcome into parsed event data, an error message, or nothing to
 * report. On the way it checks the key, answers validator requests, rejects non-POST methods and
 * sets the status code before closing the response.
 */
using System;
using System.Net;
using MailChimp.Types;
using MailChimp.Types.Webhooks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace MailChimp
{
    internal static partial class WebhooksHelper
    {
        //constant value string which used to accept validation request from mailchimp webhook server
        internal const string ExpectedUserAgent = "mailchimp.com webhook validator";

        //initiate a new task which starts listening for an incoming connection
        internal static FSharpAsync<FSharpChoice<Opt<HttpListenerContext>, Exception>> createTask(FSharpFunc<Unit, bool> canceled, HttpListener hl)
        {
            //exceptions are caught and returned as the second choice
            return FSharpAsync.Catch<Opt<HttpListenerContext>>(FSharpAsync.FromBeginEnd<Opt<HttpListenerContext>>(new BeginGetContextFunc(hl), new EndGetContextFunc(canceled, hl), null));
        }

        /// <summary>
        /// With no key configured every request passes. Otherwise the "key" query parameter must
        /// match exactly and case-sensitively, and a request without it fails because Get returns
        /// null.
        /// </summary>
        internal static bool checkKey(string key, HttpListenerRequest req)
        {
            if (string.IsNullOrEmpty(key))
            {
                return true;
            }
            return string.Equals(req.QueryString.Get("key"), key); //MailChimp applies key method to authenticate fires.
        }

        //check the event type and parse it to enum
        internal static Opt<WebhookType> parseType(string x)
        {
            Opt<WebhookType> obj;
            try
            {
                // Matching ignores case. Any failure, such as an unknown name or null input,
                // becomes a null result meaning none.
                obj = new Opt<WebhookType>((WebhookType)Enum.Parse(typeof(WebhookType), x, true));
            }
            catch (Exception)
            {
                obj = null;
            }
            return obj;
        }

        //event handling method
        internal static FSharpChoice<WebhooksEventArgs, string, Unit> handler(string key, FSharpChoice<Opt<HttpListenerContext>, Exception> x)
        {
            // The success case holds a context, or null when EndGetContextFunc saw a cancellation.
            FSharpChoice<Opt<HttpListenerContext>, Exception>.Choice1Of2 choice1Of2 = x as FSharpChoice<Opt<HttpListenerContext>, Exception>.Choice1Of2;
            if (choice1Of2 != null)
            {
                Opt<HttpListenerContext> item = choice1Of2.Item;
                if (item != null)
                {
                    //the http request has been sent through the channel succcessfully
                    HttpListenerContext context = item.item;
                    HttpListenerRequest request = context.Request;
                    HttpListenerResponse response = context.Response;
                    FSharpChoice<WebhooksEventArgs, string, Unit> result;
                    // The key check comes first, so a wrong key is rejected even on a validator
                    // request.
                    if (!checkKey(key, request))
                    {
                        response.StatusCode = 500;
                        result = FSharpChoice<WebhooksEventArgs, string, Unit>.NewChoice2Of3("Invalid secret key.");
                    }
                    else
                    {
                        string userAgent = request.UserAgent;
                        string agent = !string.Equals(userAgent, null) ? userAgent : "";
                        // The agent is lowercased first, so "MailChimp.com Webhook Validator"
                        // matches too. This test precedes the method check, so a validator request
                        // gets 200 whatever its method.
                        if (string.Equals(agent.ToLower(), ExpectedUserAgent))
                        {
                            //when users trigger the flags in MailChimp list webhook settings
                            // accept validation request from webhook server
                            response.StatusCode = 200;
                            result = FSharpChoice<WebhooksEventArgs, string, Unit>.NewChoice3Of3(null);
                        }
                        else if (!string.Equals(request.HttpMethod, "POST"))
                        {
                            //only the POST request method is served
                            response.StatusCode = 500;
                            result = FSharpChoice<WebhooksEventArgs, string, Unit>.NewChoice2Of3("Invalid request method.");
                        }
                        else
                        {
                            // get content from requests
                            Opt<WebhooksEventArgs> parsed = parseData(request);
                            // A null from parseData is answered with 500 and reported as an
                            // invalid data type.
                            if (parsed != null)
                            {
                                WebhooksEventArgs data = parsed.item;
                                response.StatusCode = 200;
                                result = FSharpChoice<WebhooksEventArgs, string, Unit>.NewChoice1Of3(data);
                            }
                            else
                            {
                                response.StatusCode = 500;
                                result = FSharpChoice<WebhooksEventArgs, string, Unit>.NewChoice2Of3("Invalid data type.");
                            }
                        }
                    }
                    // Closing the output stream sends the status chosen above. Every path that had
                    // a context passes through here.
                    response.OutputStream.Close(); //send response back to the inbound connection
                    return result;
                }
                // Cancelled receive: there is no response to answer and no event to raise.
                return FSharpChoice<WebhooksEventArgs, string, Unit>.NewChoice3Of3(null);
            }
            // The union has two cases, so anything that is not Choice1Of2 is the caught exception.
            FSharpChoice<Opt<HttpListenerContext>, Exception>.Choice2Of2 choice2Of2 = (FSharpChoice<Opt<HttpListenerContext>, Exception>.Choice2Of2)x;
            Exception error = choice2Of2.Item;
            // Receive failures use the same error path as rejected requests and carry only the
            // exception's message.
            return FSharpChoice<WebhooksEventArgs, string, Unit>.NewChoice2Of3(error.Message);
        }

        /// <summary>
        /// Begin half of FromBeginEnd. It forwards the callback and state supplied by the async
        /// machinery to BeginGetContext.
        /// </summary>
        [Serializable]
        internal class BeginGetContextFunc : FSharpFunc<Tuple<AsyncCallback, object>, IAsyncResult>
        {
            public HttpListener Listener;
            internal BeginGetContextFunc(HttpListener hl)
            {
                this.Listener = hl;
            }
            //accept incoming connection
            public override IAsyncResult Invoke(Tuple<AsyncCallback, object> tupledArg)
            {
                AsyncCallback callback = tupledArg.Item1;
                object state = tupledArg.Item2;
                return Listener.BeginGetContext(callback, state);
            }
        }

        [Serializable]
        internal class EndGetContextFunc : FSharpFunc<IAsyncResult, Opt<HttpListenerContext>>
        {
            public FSharpFunc<Unit, bool> canceled;
            public HttpListener Listener;
            internal EndGetContextFunc(FSharpFunc<Unit, bool> canceled, HttpListener hl)
            {
                this.canceled = canceled;
                this.Listener = hl;
            }
            public override Opt<HttpListenerContext> Invoke(IAsyncResult ar)
            {
                // Cancellation is checked before EndGetContext. When it is set, null is returned
                // and handler yields Choice3Of3 instead of a context.
                if (canceled.Invoke(null))
                {
                    return null; //cancellation request
                }
                return new Opt<HttpListenerContext>(Listener.EndGetContext(ar));
            }
        }
    }
}

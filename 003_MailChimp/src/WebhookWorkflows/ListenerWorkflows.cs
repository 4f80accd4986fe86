/*
 * Builds the listener's receive loop out of F# function objects. ListenLoop repeats AwaitRequest
 * forever. Each pass runs the shared receive task and binds its result to StartProcessing.
 * StartProcessing launches DispatchResult as a separate async and returns at once, so the loop
 * goes back to accepting while the request is handled. DispatchResult asks WebhooksHelper.handler
 * to classify the request and raises the listener's ev or er event. Every object holds the same
 * WebhooksListener, whose key, cts and events are read when invoked, not when built.
 */
using System;
using System.Diagnostics;
using System.Net;
using MailChimp;
using MailChimp.Types;
using MailChimp.Types.Webhooks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace WebhookWorkflows
{
    internal static class ListenerWorkflows
    {
        /// <summary>
        /// Unit-to-bool predicate that reads cts on every call, so a cancellation requested after
        /// construction is still seen.
        /// </summary>
        [Serializable]
        internal class CancellationCheck : FSharpFunc<Unit, bool>
        {
            public WebhooksListener Listener;
            internal CancellationCheck(WebhooksListener x)
            {
                this.Listener = x;
            }
            public override bool Invoke(Unit @unit)
            {
                return Listener.cts.IsCancellationRequested;
            }
        }

        /// <summary>
        /// Loop condition for ListenLoop. It never returns false, so the While loop has no exit of
        /// its own.
        /// </summary>
        [Serializable]
        internal class AlwaysTrue : FSharpFunc<Unit, bool>
        {
            internal AlwaysTrue() { }
            public override bool Invoke(Unit @unit)
            {
                return true;
            }
        }

        [Serializable]
        internal class DispatchResult : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WebhooksListener Listener;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<Opt<HttpListenerContext>, Exception> received;
            internal DispatchResult(WebhooksListener x, FSharpChoice<Opt<HttpListenerContext>, Exception> received)
            {
                this.Listener = x;
                this.received = received;
            }
            public override FSharpAsync<Unit> Invoke(Unit @unit)
            {
                // handler has already set the HTTP status and closed the response, so only raising
                // events is left here. Choice1Of3 carries parsed event data, and Choice2Of3
                // carries an error message.
                FSharpChoice<WebhooksEventArgs, string, Unit> result = WebhooksHelper.handler(Listener.key, received);
                FSharpChoice<WebhooksEventArgs, string, Unit>.Choice1Of3 choice1Of3 = result as FSharpChoice<WebhooksEventArgs, string, Unit>.Choice1Of3;
                if (choice1Of3 != null)
                {
                    Listener.ev.Trigger(Listener, choice1Of3.Item);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                FSharpChoice<WebhooksEventArgs, string, Unit>.Choice2Of3 choice2Of3 = result as FSharpChoice<WebhooksEventArgs, string, Unit>.Choice2Of3;
                if (choice2Of3 != null)
                {
                    Listener.er.Trigger(Listener, choice2Of3.Item);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // Choice3Of3, a validator request or a cancelled receive, raises neither event.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal class StartProcessing : FSharpFunc<FSharpChoice<Opt<HttpListenerContext>, Exception>, FSharpAsync<Unit>>
        {
            public WebhooksListener Listener;
            internal StartProcessing(WebhooksListener x)
            {
                this.Listener = x;
            }
            public override FSharpAsync<Unit> Invoke(FSharpChoice<Opt<HttpListenerContext>, Exception> received)
            {
                // With a null token the dispatch starts on the thread pool and is not awaited. A
                // slow event handler therefore does not delay the next accept, but dispatches may
                // run at the same time.
                FSharpAsync.Start(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DispatchResult(Listener, received)), null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal class AwaitRequest : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WebhooksListener Listener;
            public FSharpAsync<FSharpChoice<Opt<HttpListenerContext>, Exception>> task;
            internal AwaitRequest(WebhooksListener x, FSharpAsync<FSharpChoice<Opt<HttpListenerContext>, Exception>> task)
            {
                this.Listener = x;
                this.task = task;
            }
            public override FSharpAsync<Unit> Invoke(Unit @unit)
            {
                // Binding the stored async reruns it on each pass, so every iteration begins a
                // fresh receive rather than reusing an earlier result.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(task, new StartProcessing(Listener));
            }
        }

        [Serializable]
        internal class ListenLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WebhooksListener Listener;
            public FSharpAsync<FSharpChoice<Opt<HttpListenerContext>, Exception>> task;
            internal ListenLoop(WebhooksListener x, FSharpAsync<FSharpChoice<Opt<HttpListenerContext>, Exception>> task)
            {
                this.Listener = x;
                this.task = task;
            }
            public override FSharpAsync<Unit> Invoke(Unit @unit)
            {
                // Delay makes the loop body build its bind anew on each pass instead of once.
                FSharpAsync<Unit> result = ExtraTopLevelOperators.DefaultAsyncBuilder.While(new AlwaysTrue(), ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AwaitRequest(Listener, task)));
                return result;
            }
        }
    }
}

using System;
using System.Net;
using System.Threading;
using MailChimp.Types;
using MailChimp.Types.Webhooks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using WebhookWorkflows;

namespace MailChimp
{
  /// <summary>
  /// Listens on an HttpListener prefix for MailChimp webhook POSTs. A POST carrying the right
  /// "key" query value raises Received with its data; a refused or failed request raises Error
  /// with the reason. The validator's GET (User-Agent "MailChimp.com WebHook Validator") gets 200
  /// and raises nothing.
  /// </summary>
  public class WebhooksListener
  {
    internal readonly CancellationTokenSource cts = new CancellationTokenSource();
    internal readonly string key;
    internal readonly FSharpEvent<EventHandler<WebhooksEventArgs>, WebhooksEventArgs> ev = new FSharpEvent<EventHandler<WebhooksEventArgs>, WebhooksEventArgs>();
    internal readonly FSharpEvent<EventHandler<string>, string> er = new FSharpEvent<EventHandler<string>, string>();
    readonly HttpListener listener = new HttpListener();

    /// <summary>
    /// prefix is an HttpListener prefix such as "http://127.0.0.1:8080/"; an empty or null key
    /// accepts requests without a key.
    /// </summary>
    public WebhooksListener(string prefix, string key)
    {
      this.key = key;
      listener.Prefixes.Add(prefix);
    }

    public event EventHandler<WebhooksEventArgs> Received
    {
      add { ev.Publish.AddHandler(value); }
      remove { ev.Publish.RemoveHandler(value); }
    }

    public event EventHandler<string> Error
    {
      add { er.Publish.AddHandler(value); }
      remove { er.Publish.RemoveHandler(value); }
    }

    /// <summary>
    /// Starts listening and runs the accept loop in the background until Stop.
    /// </summary>
    public void Start()
    {
      listener.Start();
      var task = WebhooksHelper.createTask(new ListenerWorkflows.CancellationCheck(this), listener);
      FSharpAsync.Start(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ListenerWorkflows.ListenLoop(this, task)), FSharpOption<CancellationToken>.Some(cts.Token));
    }

    /// <summary>
    /// Cancels the loop first, so a pending accept ends without an event, then closes the
    /// listener.
    /// </summary>
    public void Stop()
    {
      cts.Cancel();
      listener.Close();
    }
  }
}

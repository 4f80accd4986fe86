// Stand-in for LinqToTwitter (the library is not served): TwitterContext with the two queries
// ValsaVik makes, RawQuery (any REST path and query string) and Help (rate limits). A query is
// written as in LinqToTwitter, Where(x => x.Field == value); Where sends the request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;

namespace LinqToTwitter
{
    public enum HelpType
    {
        RateLimits
    }

    /// <summary>
    /// One raw request: QueryString is the path and query after the API address, Response the
    /// JSON answer.
    /// </summary>
    public class Raw
    {
        public string QueryString { get; set; }

        public string Response { get; set; }
    }

    public class RateLimits
    {
        public string Resource { get; set; }

        public int Limit { get; set; }

        public int Remaining { get; set; }

        /// <summary>
        /// When the window resets, in Unix seconds.
        /// </summary>
        public ulong Reset { get; set; }
    }

    public class Help
    {
        public HelpType Type { get; set; }

        /// <summary>
        /// The limits by resource family (for example "search"), one entry per resource.
        /// </summary>
        public Dictionary<string, List<RateLimits>> RateLimits { get; set; }
    }

    /// <summary>
    /// A query over T; Where takes a single equality on one field and runs the request.
    /// </summary>
    public class TwitterQuery<T>
    {
        private readonly Func<object, T> run;

        internal TwitterQuery(Func<object, T> run)
        {
            this.run = run;
        }

        public IEnumerable<T> Where(Expression<Func<T, bool>> predicate)
        {
            var equal = predicate.Body as BinaryExpression;
            if (equal == null || equal.NodeType != ExpressionType.Equal)
                throw new NotSupportedException("Only a single equality is supported: " + predicate);

            // The side that does not read the parameter is the value asked for.
            Expression value = ReadsParameter(equal.Left) ? equal.Right : equal.Left;
            object result = Expression.Lambda(value).Compile().DynamicInvoke();
            return new List<T> { run(result) };
        }

        private static bool ReadsParameter(Expression expression)
        {
            while (expression is UnaryExpression)
                expression = ((UnaryExpression)expression).Operand;
            var member = expression as MemberExpression;
            return member != null && member.Expression is ParameterExpression;
        }
    }

    public class TwitterContext
    {
        private readonly ApplicationOnlyAuthorizer authorizer;

        public TwitterContext(ApplicationOnlyAuthorizer authorizer)
        {
            this.authorizer = authorizer;
            RawQuery = new TwitterQuery<Raw>(q => new Raw { QueryString = (string)q, Response = Get((string)q) });
            Help = new TwitterQuery<Help>(q => GetRateLimits());
        }

        public TwitterQuery<Raw> RawQuery { get; private set; }

        public TwitterQuery<Help> Help { get; private set; }

        private Help GetRateLimits()
        {
            var result = new Help { Type = HelpType.RateLimits, RateLimits = new Dictionary<string, List<RateLimits>>() };
            JObject resources = (JObject)JObject.Parse(Get("application/rate_limit_status.json"))["resources"];
            foreach (JProperty family in resources.Properties())
            {
                result.RateLimits[family.Name] = ((JObject)family.Value).Properties().Select(p => new RateLimits
                {
                    Resource = p.Name,
                    Limit = (int)p.Value["limit"],
                    Remaining = (int)p.Value["remaining"],
                    Reset = (ulong)p.Value["reset"]
                }).ToList();
            }

            return result;
        }

        private string Get(string queryString)
        {
            if (authorizer == null || string.IsNullOrEmpty(authorizer.BearerToken))
                throw new InvalidOperationException("The context is not authorized.");

            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Properties.Settings.Default.TwitterApiUrl), queryString)))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authorizer.BearerToken);
                using (HttpResponseMessage response = client.SendAsync(request).Result)
                {
                    string body = response.Content.ReadAsStringAsync().Result;
                    if (!response.IsSuccessStatusCode)
                        throw new HttpRequestException(string.Format("Twitter query '{0}' has failed ({1}): {2}", queryString, (int)response.StatusCode, body));
                    return body;
                }
            }
        }
    }
}
